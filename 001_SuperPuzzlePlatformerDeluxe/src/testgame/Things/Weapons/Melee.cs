using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons
{
    /// <summary>
    /// The Fighter's fists. It has no sprite of its own (the punch is the player's attack
    /// animation) and, while a shoot key is held, punches once per cooldown by placing a one-frame
    /// MeleeDamage zone just in front of the player.
    /// </summary>
    class Melee : Thing
    {
        protected int dir;
        protected Player player;
        protected bool canShoot = true;
        protected float shootDelay = 0;

        /// <summary>
        /// Distance from the player's centre to the punch zone.
        /// </summary>
        private int reach = 8;

        private SoundEffect punch;

        public Melee(int id)
            : base(0, 0, null, 0, 0)
        {
            type = "Gun";
            width = 6;
            height = 6;
            visible = false;

            // id 0 is the single player, 1 and 2 the multiplayer players.
            switch (id)
            {
                case 0: player = Level.player; break;
                case 1: player = Level.playerOne; break;
                case 2: player = Level.playerTwo; break;
            }

            layer = 0.1f;
            punch = Main.content.Load<SoundEffect>("audio/shoot_p3");
        }

        private void updatePosition()
        {
            position.X = player.position.X;
            position.Y = player.position.Y - 2;
            dir = player.direction;
        }

        protected void Punch()
        {
            canShoot = false;
            player.isAttacking = true;

            punch.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(-0.4f, -0.6f), 0);

            // The zone takes its power from the player's id, like the bomb's blast zone.
            if (dir == Global.LEFT)
            {
                Main.level.addThing(new MeleeDamage(position.X - reach, position.Y, dir, player.id));
            }
            else if (dir == Global.RIGHT)
            {
                Main.level.addThing(new MeleeDamage(position.X + reach, position.Y, dir, player.id));
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                // The damage zone reads the bullet power, so it is refreshed from the combo
                // multiplier here as the guns do.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;

                // Position and facing are taken before punching, so the zone lands on the side the
                // player faces this frame.
                updatePosition();

                if (SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, player.inputProfile))
                {
                    if (canShoot && player.playerState == "ALIVE")
                    {
                        Punch();
                    }
                }

                // 0.25 s between punches whatever the power; power only changes the damage.
                if (!canShoot)
                {
                    if (shootDelay < 0.25f)
                    {
                        shootDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }
            }
        }
    }
}
