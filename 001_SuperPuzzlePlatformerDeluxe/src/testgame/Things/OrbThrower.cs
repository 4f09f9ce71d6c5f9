using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// Red's weapon. It has no sprite of its own (the throw is the player's attack animation) and,
    /// while a shoot key is held, throws a slow orb: a ball-shaped BulletDir flying straight ahead.
    /// </summary>
    class OrbThrower : Thing
    {
        protected int dir;
        protected Player player;
        protected bool canShoot = true;
        protected float shootDelay = 0;
        protected int power;

        private SoundEffect shoot;

        public OrbThrower(int id)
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
            shoot = Main.content.Load<SoundEffect>("audio/shoot_p4");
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

            // Angle 0 is straight ahead on the side given by the direction.
            BulletDir orb = new BulletDir(position.X, position.Y, player.direction, 0, player.id, true);
            player.isAttacking = true;

            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            if (dir == Global.LEFT)
            {
                orb.position.X -= 2;
                Main.level.addThing(orb);
            }
            else if (dir == Global.RIGHT)
            {
                orb.position.X += 2;
                Main.level.addThing(orb);
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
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
    }
}
