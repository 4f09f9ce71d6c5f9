using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Brief spark flash, left along the path of a FlareEffect.
    /// </summary>
    public class FlashA : SPPSpriteEffect
    {
        public FlashA(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/superFX");
            spriteWidth = 16;
            spriteHeight = 16;
            spriteOrigin.X = 8;
            spriteOrigin.Y = 8;
            isAnimated = true;

            layer = 0.09f;

            // Frame 5 lies between the block-destroy frames (0-4) and the skull shot frames (6-9).
            AddAnimation("flash", 80, new[] { 5, 5 });
            currentAnim = "flash";
        }
    }
}
