using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Shown when a combo multiplier drops: the level-down sign starts on its player and drifts
    /// away to the given point (the middle of the play area) while it grows and fades out, then
    /// removes itself. The mirror of LevelUp, which flies the other way.
    /// </summary>
    class LevelDown : Thing
    {
        private Vector2 target;
        private float lifeTime = 0.6f;
        private float timer;

        public LevelDown(int _x, int _y, Player _owner)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/LevelDown");
            spriteOrigin = new Vector2(sprite.Width / 2, sprite.Height / 2);

            // In front of the player (0.02).
            layer = 0.015f;

            x = _owner.x;
            y = _owner.y;
            target = new Vector2(_x, _y);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            timer += dt;

            x = MathHelper.Lerp(x, target.X, 4 * dt);
            y = MathHelper.Lerp(y, target.Y, 4 * dt);

            scale = 1 + timer / lifeTime;
            spriteAlpha = 1 - timer / lifeTime;

            if (timer >= lifeTime)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
