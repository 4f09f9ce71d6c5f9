/*
 * Base class for short-lived sprite effects. It stores a position, a facing direction and the
 * animation options that subclasses pass in. The direction becomes a sprite flip at construction
 * and again on every Heartbeat, so changing direction later still updates the flip. Of the stored
 * options, only animation is acted on here: a oneshot effect kills itself when its animation
 * completes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    public class SPPSpriteEffect : Thing
    {
        /// <summary>
        /// 0 flips horizontally, 1 flips vertically, and 2 and 3 draw unflipped. Any other value
        /// leaves spriteEffect unchanged.
        /// </summary>
        protected int direction;

        protected Animation animation;
        /// <summary>
        /// Lifetime mode: oneshot ends the effect through animationComplete, and the other values
        /// keep it running.
        /// </summary>
        public enum Animation
        {
            none,
            oneshot,
            continuous,
        }

        /// <summary>
        /// Curve, fade and visual effect choices are kept in protected fields so subclasses can
        /// read them.
        /// </summary>
        protected AnimationCurve animationCurve;
        public enum AnimationCurve
        {
            none,
            flat,
            exponential,
            reverse,
            reversExponential,
        }

        protected AnimationEffect animationEffect;
        public enum AnimationEffect
        {
            none,
            fadeOut,
            fadeIn,
        }

        protected Effects effect;
        public enum Effects
        {
            none,
            glow,
            motionBlur,
        }

        public SPPSpriteEffect(float _x, float _y, int _direction = 0, Animation _animation = Animation.none, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none) : base()
        {
            direction = _direction;

            animation = _animation;
            animationCurve = _animationCurve;
            animationEffect = _animationEffect;

            effect = _effect;

            position.X = _x;
            position.Y = _y;

            switch (direction)
            {
                case 0:
                    spriteEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 1:
                    spriteEffect = SpriteEffects.FlipVertically;
                    break;
                case 2:
                    spriteEffect = SpriteEffects.None;
                    break;
                case 3:
                    spriteEffect = SpriteEffects.None;
                    break;
            }
        }

        /// <summary>
        /// Hook called when an animation finishes. Only oneshot effects call Kill here; none and
        /// continuous effects keep running.
        /// </summary>
        protected override void animationComplete()
        {
            if (animation == Animation.oneshot)
            {
                Kill();
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Applied again every frame; see direction for the mapping.
            switch (direction)
            {
                case 0:
                    spriteEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 1:
                    spriteEffect = SpriteEffects.FlipVertically;
                    break;
                case 2:
                    spriteEffect = SpriteEffects.None;
                    break;
                case 3:
                    spriteEffect = SpriteEffects.None;
                    break;
            }

            switch (effect)
            {
                case Effects.glow:
                    break;
                case Effects.motionBlur:
                    break;
                default:
                    break;
            }

            switch (animation)
            {
                case Animation.none:
                    break;
                case Animation.oneshot:
                    break;
                case Animation.continuous:
                    break;
            }


            switch (animationCurve)
            {
                case AnimationCurve.flat:
                    break;
                case AnimationCurve.exponential:
                    break;
                case AnimationCurve.reverse:
                    break;
                case AnimationCurve.reversExponential:
                    break;
                default:
                    break;
            }

            switch (animationEffect)
            {
                case AnimationEffect.none:
                    break;
                case AnimationEffect.fadeOut:
                    break;
                case AnimationEffect.fadeIn:
                    break;
                default:
                    break;
            }
        }
    }
}
