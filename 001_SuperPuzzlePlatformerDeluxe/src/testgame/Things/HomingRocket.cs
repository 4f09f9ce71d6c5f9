using System;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// Enemy rocket fired by a RocketLauncherBlock. It leaves along its start angle, then turns a
    /// few degrees per step toward the player who owns the play area, kills that player on contact
    /// and explodes on touching a block or after four seconds. It looks and explodes like a player
    /// Rocket, but its type is not "Bullet", so blocks do not take it as a player's shot.
    /// </summary>
    public class HomingRocket : Rocket
    {
        /// <summary>
        /// Heading in degrees: 0 is right and 90 is down on screen, so 270 flies straight up.
        /// </summary>
        private float angle;
        private float flySpeed = 1.25f;
        private float turnRate = 3f;
        private float launchTime = 0.35f;
        private float lifeTime = 4f;
        private int smokeCounter;
        private Player target;

        public HomingRocket(int x, int y, int _angle, int ownerID)
            : base(x, y, _angle, ownerID)
        {
            type = "HomingRocket";
            angle = _angle;

            // The owner picks whose play area the launcher is in, and so whom to chase.
            if (ownerID == 0) target = Level.player;
            if (ownerID == 1) target = Level.playerOne;
            if (ownerID == 2) target = Level.playerTwo;
        }

        public override void Init()
        {
            base.Init();
            // A small square box centred on the position, as the rocket points any way, and the
            // 16 px frame drawn and turned about its middle.
            width = 8;
            height = 8;
            spriteOrigin = new Vector2(4, 4);
            origin = new Vector2(4, 4);
            spriteRotation = MathHelper.ToRadians(angle);
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            if (Global.GAMESTATE != "PLAY" || dead)
            {
                return;
            }

            counter += 1f / 60f;

            // Straight flight for the launch, then a limited turn toward the target each step.
            if (counter > launchTime && target != null)
            {
                float wanted = MathHelper.ToDegrees((float)Math.Atan2(target.y - y, target.x - x));
                float turn = MathHelper.WrapAngle(MathHelper.ToRadians(wanted - angle));
                angle += MathHelper.Clamp(MathHelper.ToDegrees(turn), -turnRate, turnRate);
            }

            x += (float)Math.Cos(MathHelper.ToRadians(angle)) * flySpeed;
            y += (float)Math.Sin(MathHelper.ToRadians(angle)) * flySpeed;
            spriteRotation = MathHelper.ToRadians(angle);

            smokeCounter++;
            if (smokeCounter > 3)
            {
                Main.level.addThing(new SmokeEffectC(x - 8, y - 8, 0));
                smokeCounter = 0;
            }

            if (counter > lifeTime)
            {
                dead = true;
                Kill();
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE != "PLAY" || dead)
            {
                return;
            }

            Player p = checkCollisionPlayer(position.X, position.Y);
            if (p != null && p.playerState == "ALIVE")
            {
                p.Dying();
                dead = true;
                Kill();
            }
            else if (checkBlocks(position.X, position.Y) != null || checkCollision("InvisibleWall", position.X, position.Y) != null)
            {
                dead = true;
                Kill();
            }
        }
    }
}
