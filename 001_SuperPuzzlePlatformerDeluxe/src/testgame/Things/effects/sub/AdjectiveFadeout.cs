/*
 * A fading ghost copy of another Thing. At creation it takes the parent's sprite, frame, size,
 * camera and position, then stretches, fades and sinks until nearly invisible and removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    class AdjectiveFadeout : Thing
    {
        public AdjectiveFadeout(Thing _parent) : base(0,0)
        {
            sprite = _parent.sprite;
            spriteWidth = _parent.spriteWidth;
            spriteHeight = _parent.spriteHeight;
            width = _parent.width;
            height = _parent.height;
            spriteOrigin.X = _parent.spriteOrigin.X;
            spriteOrigin.Y = _parent.spriteOrigin.Y;
            spriteIndex = _parent.spriteIndex;
            isAnimated = _parent.isAnimated;
            // The ghost is drawn 0.00001 off the parent's layer, 0.2 less opaque and 1 unit lower.
            layer = _parent.layer + 0.00001f;
            spriteAlpha = _parent.spriteAlpha - 0.2f;
            position.X = _parent.position.X;
            position.Y = _parent.position.Y + 1;
            camera = _parent.camera;

        }

        /// <summary>
        /// Replaces Animate without calling the base. For example, from a parent alpha of 1 it
        /// starts at 0.8 and, losing 4 per second, is removed once alpha reaches 0.1, after about
        /// 0.175 s.
        /// </summary>
        public override void Animate(GameTime gameTime)
        {
            scaleXY.X += 1f * (float) gameTime.ElapsedGameTime.TotalSeconds * 1.2f;
            spriteAlpha -= 1f * (float) gameTime.ElapsedGameTime.TotalSeconds * 4f;
            position.Y += 1f * (float) gameTime.ElapsedGameTime.TotalSeconds * 6f;
            if (spriteAlpha <= 0.1f)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
