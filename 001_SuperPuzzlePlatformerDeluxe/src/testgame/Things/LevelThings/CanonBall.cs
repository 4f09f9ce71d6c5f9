using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Cannon ball fired sideways by a CanonBlock or ShootBlock: the straight-flying sibling of
    /// SinCanonBall. It kills a live player on contact and bursts at an invisible wall.
    /// </summary>
    class CanonBall : Thing
    {
        private int dir;
        private Thing col;
        /// <summary>
        /// Units per second; LEFT makes it negative.
        /// </summary>
        private float velocity = 30;

        public CanonBall(int _x, int _y, int _dir) : base()
        {
            sprite = Main.content.Load<Texture2D>("RedBullets");

            layer = 0.1991F;

            position.X = _x;
            position.Y = _y;

            spriteWidth = 16;
            spriteHeight = 16;

            height = 6;
            width = 6;

            origin = new Vector2(5, 5);
            spriteOrigin = new Vector2(-5, -5);

            AddAnimation("fireball", 30, new int[] { 0, 1 });
            currentAnim = "fireball";

            dir = _dir;
            if (dir == Global.LEFT)
            {
                velocity *= -1F;
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (Global.GAMESTATE == "PLAY")
            {
                Main.level.addThing(new fxBlur(this, 0.09F, position.X - origin.X,
                                                position.Y - origin.Y, 1F,
                                                0.20F));
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            Player test = checkCollisionPlayer(position.X, position.Y);

            if (test != null)
            {
                if (test.playerState == "ALIVE")
                {
                    test.Dying();
                }
            }

            col = checkCollision("InvisibleWall", x, y);

            if (col != null)
            {
                Main.level.removeThing(this);
                Main.level.addThing(new BulletCharge(x, y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
                return;
            }

            if (Global.PLAYERSTATE == "ALIVE" && Global.GAMESTATE == "PLAY")
            {
                position.X += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }
}
