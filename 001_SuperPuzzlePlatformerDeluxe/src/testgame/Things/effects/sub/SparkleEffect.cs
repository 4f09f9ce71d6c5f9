/*
 * A sprite effect that plays frames 0 to 4 of the 16 by 16 Star sheet once, through the oneshot
 * default it hands to the base class, drawn at layer 0.09.
 */
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Twinkle played once where a coin or a star reaches the combo meter.
    /// </summary>
    public class SparkleEffect : SPPSpriteEffect
    {
        public SparkleEffect(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Star");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.09f;

            // 80 is the speed that SparkleEffectBig overwrites with 60 to play the same frames
            // slower.
            AddAnimation("sparkle", 80, new[] { 0, 1, 2, 3, 4 });
            currentAnim = "sparkle";
        }
    }
}
