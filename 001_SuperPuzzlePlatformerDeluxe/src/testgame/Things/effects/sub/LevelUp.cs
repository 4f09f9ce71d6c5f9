using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Shown when a combo multiplier goes up: a beam of light that starts at the given point (the
    /// middle of the play area), flies onto its player and stretches up from there while it fades
    /// out, then removes itself.
    /// </summary>
    class LevelUp : Thing
    {
        private Player owner;
        private float lifeTime = 0.6f;
        private float timer;

        public LevelUp(int _x, int _y, Player _owner)
            : base(_x, _y, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/LevelUpBeam");

            // Anchored at the middle of its bottom edge, so it stands on the player.
            spriteOrigin = new Vector2(sprite.Width / 2, sprite.Height);
            scaleXY = new Vector2(1.5f, 1f);

            // In front of the player (0.02).
            layer = 0.015f;

            owner = _owner;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            timer += dt;

            x = MathHelper.Lerp(x, owner.x, 12 * dt);
            y = MathHelper.Lerp(y, owner.y + owner.height / 2, 12 * dt);

            // Grows to four times its height and thins out as it fades.
            scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 4f, 6 * dt);
            scaleXY.X = 1.5f * (1 - timer / lifeTime);
            spriteAlpha = 1 - timer / lifeTime;

            if (timer >= lifeTime)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
