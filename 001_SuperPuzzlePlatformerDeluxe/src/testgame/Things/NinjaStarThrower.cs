using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The Ninja's weapon. It has no sprite of its own (the throw shows in the player's attack
    /// animation) and throws a spinning star while a shoot key is held, one per cooldown.
    /// </summary>
    class NinjaStarThrower : Thing
    {
        protected int dir;
        protected Player player;
        protected bool canShoot = true;
        protected float shootDelay = 0;
        protected int power;

        private SoundEffect shoot;

        public NinjaStarThrower(int id)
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
            shoot = Main.content.Load<SoundEffect>("audio/ninja_p4");
        }

        private void updatePosition()
        {
            position.X = player.position.X;
            position.Y = player.position.Y - 2;
            dir = player.direction;
        }

        protected void Shoot()
        {
            canShoot = false;

            NinjaStar star = new NinjaStar(position.X, position.Y, player.direction, player.id);
            player.isAttacking = true;

            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            if (dir == Global.LEFT)
            {
                star.position.X -= 2;
                Main.level.addThing(star);
            }
            else if (dir == Global.RIGHT)
            {
                star.position.X += 2;
                Main.level.addThing(star);
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                // Like every weapon, the thrower copies the combo multiplier into the bullet power
                // each beat, so stars hit harder as the combo grows.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;

                switch (player.id)
                {
                    case 0: power = Global.BULLET_POWER; break;
                    case 1: power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER; break;
                    case 2: power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER; break;
                }

                if (SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, player.inputProfile))
                {
                    if (canShoot && player.playerState == "ALIVE")
                    {
                        Shoot();
                    }
                }

                // Same cooldown as the Gun: 0.15 s plus 0.03 s per power step.
                if (!canShoot)
                {
                    if (shootDelay < 0.15f + (power * 0.03f))
                    {
                        shootDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }

                updatePosition();
            }
        }

        /// <summary>
        /// A thrown star: a Bullet (so blocks take its hit the usual way) drawn from the NinjaStars
        /// sheet and spinning as it flies.
        /// </summary>
        class NinjaStar : Bullet
        {
            public NinjaStar(float x, float y, int direction, int playerId)
                : base(x, y, direction, playerId)
            {
                sprite = Main.content.Load<Texture2D>("NinjaStars");
                ClearAnimations();
                AddAnimation("spin", 120, 0, 1, 2, 3);
            }
        }
    }
}
