using System;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Shot fired along a straight line by a TurretBlock when it is hit, and thrown out four ways
    /// by an exploding Robot. It kills a live player on contact, bursts on an invisible wall and
    /// is dropped off screen. Blocks do not stop it.
    /// </summary>
    class TurretShot : EnemyShot
    {
        /// <summary>
        /// Degrees: 0 is right and 90 is down on screen, as for BossShot.
        /// </summary>
        private float angle;
        /// <summary>
        /// Pixels per 60 Hz step.
        /// </summary>
        private float speed = 1.5f;

        public TurretShot(int _x, int _y, float _angle)
            : base(_x, _y, "shot", 2, 3)
        {
            angle = _angle;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            // The blur trail is left where the shot was before this step.
            base.FixedUpdate(gameTime);

            if (Global.GAMESTATE == "PLAY")
            {
                x += (float)Math.Cos(MathHelper.ToRadians(angle)) * speed;
                y += (float)Math.Sin(MathHelper.ToRadians(angle)) * speed;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // The arena walls stand only at the sides, so a shot going up or down is dropped once
            // it is off the screen.
            if (!Strike() && (y < -64 || y > Main.gameHeight / 2 + 64))
            {
                Main.level.removeThing(this);
            }
        }
    }
}
