using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Cannon ball fired sideways by a CanonBlock or ShootBlock: the straight-flying sibling of
    /// SinCanonBall. It kills a live player on contact and bursts at an invisible wall.
    /// </summary>
    class CanonBall : EnemyShot
    {
        private int dir;
        /// <summary>
        /// Units per second; LEFT makes it negative.
        /// </summary>
        private float velocity = 30;

        public CanonBall(int _x, int _y, int _dir)
            : base(_x, _y, "fireball", 0, 1)
        {
            dir = _dir;
            if (dir == Global.LEFT)
            {
                velocity *= -1F;
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Strike())
            {
                return;
            }

            if (Global.PLAYERSTATE == "ALIVE" && Global.GAMESTATE == "PLAY")
            {
                position.X += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }
}
