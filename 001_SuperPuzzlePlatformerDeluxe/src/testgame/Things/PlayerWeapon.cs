using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// What the sprite-less weapons (the Ninja's, Red's, the Rocketeer's and the Fighter's) share.
    /// None has a sprite of its own (the attack is the player's attack animation); each follows
    /// its player and, while a shoot key is held, fires once per cooldown. A subclass says what a
    /// shot does (Shoot) and, if it is not the Gun's, how long the cooldown is (Cooldown).
    /// </summary>
    abstract class PlayerWeapon : Thing
    {
        protected int dir;
        protected Player player;
        protected bool canShoot = true;
        protected float shootDelay = 0;
        protected int power;

        /// <summary>
        /// Takes the player's position and facing before firing instead of after the cooldown, so
        /// the shot lands on the side the player faces this frame.
        /// </summary>
        protected bool aimFirst;

        protected SoundEffect shoot;

        /// <summary>
        /// id 0 is the single player, 1 and 2 the multiplayer players; sound is the content name
        /// of the sound a shot plays.
        /// </summary>
        protected PlayerWeapon(int id, string sound)
            : base(0, 0, null, 0, 0)
        {
            type = "Gun";
            width = 6;
            height = 6;
            visible = false;

            switch (id)
            {
                case 0: player = Level.player; break;
                case 1: player = Level.playerOne; break;
                case 2: player = Level.playerTwo; break;
            }

            layer = 0.1f;
            shoot = Main.content.Load<SoundEffect>(sound);
        }

        private void updatePosition()
        {
            position.X = player.position.X;
            position.Y = player.position.Y - 2;
            dir = player.direction;
        }

        /// <summary>
        /// One shot; canShoot is already false when it is called.
        /// </summary>
        protected abstract void Shoot();

        /// <summary>
        /// Seconds between shots: the Gun's 0.15 s plus 0.03 s per power step.
        /// </summary>
        protected virtual float Cooldown()
        {
            return 0.15f + (power * 0.03f);
        }

        /// <summary>
        /// Throws shot ahead of the player, 2 px out on the side it faced, with the shot sound at
        /// the given volume and a random pitch.
        /// </summary>
        protected void Throw(Thing shot, float volume)
        {
            player.isAttacking = true;

            shoot.Play(Global.sfxVolume * volume, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            if (dir == Global.LEFT)
            {
                shot.position.X -= 2;
                Main.level.addThing(shot);
            }
            else if (dir == Global.RIGHT)
            {
                shot.position.X += 2;
                Main.level.addThing(shot);
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                // Like every weapon, this one copies the combo multiplier into the bullet power
                // each beat, so shots (and the punch's damage zone) hit harder as the combo grows.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;

                switch (player.id)
                {
                    case 0: power = Global.BULLET_POWER; break;
                    case 1: power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER; break;
                    case 2: power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER; break;
                }

                if (aimFirst)
                {
                    updatePosition();
                }

                if (SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, player.inputProfile))
                {
                    if (canShoot && player.playerState == "ALIVE")
                    {
                        canShoot = false;
                        Shoot();
                    }
                }

                if (!canShoot)
                {
                    if (shootDelay < Cooldown())
                    {
                        shootDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }

                if (!aimFirst)
                {
                    updatePosition();
                }
            }
        }
    }
}
