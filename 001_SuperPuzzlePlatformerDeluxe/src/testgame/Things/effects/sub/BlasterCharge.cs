/*
 * A small effect from the bullet sheet whose animation is chosen by a power level from 1 to 4 and
 * placed through the shared sprite-effect base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BlasterCharge : SPPSpriteEffect
    {

        public BlasterCharge(float _x, float _y, int power, int _direction = 0, SPPSpriteEffect.Animation _animation = SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects _effect = SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Bullet");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.09f;


            // Pwr1 is always registered, and each other animation is added only for its own power;
            // a power outside 1 to 4 sets no animation here, leaving currentAnim as the base
            // constructor left it.
            AddAnimation("Pwr1", 80, new int[] { 57, 59 });
            if (power == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (power == 2)
            {
                AddAnimation("Pwr2", 80, new int[] { 62, 63 });
                currentAnim = "Pwr2";
            }
            else if (power == 3)
            {
                AddAnimation("Pwr3", 80, new int[] { 56, 62, 58 });
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 80, new int[] { 60, 56, 61 });
                currentAnim = "Pwr4";
            }
        }
        /// <summary>
        /// Adds nothing to the base handling of a finished animation.
        /// </summary>
        protected override void animationComplete()
        {
            base.animationComplete();
        }
    }
}
