/*
 * Shows a rocket exhaust sprite whose animation depends on the power passed in. Power p plays
 * frames 4(p−1)+2, 4(p−1)+1 and 4(p−1) in that order, with frame times of 100, 90, 90 and 80 for
 * powers 1 to 4.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class RocketTrail : SPPSpriteEffect
    {
        #region Fields

        /// <summary>
        /// Kept from the constructor argument; it selects the animation only at construction time.
        /// </summary>
        private int power;

        #endregion Fields

        #region Constructors

        public RocketTrail(float _x, float _y, int _direction,int _power, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            power = _power;
            sprite = Main.content.Load<Texture2D>("Rockets");
            spriteWidth = 16;
            spriteHeight = 16;

            isAnimated = true;
            layer = 0.090f; //on top of everything

            // Pwr1 is always registered, while the other animations are registered only when their
            // power is selected. A power outside 1 to 4 leaves currentAnim unset here.
            AddAnimation("Pwr1", 100, new int[] {2, 1, 0});

            if (power == 1)
                currentAnim = "Pwr1";
            else if (power == 2)
            {
                AddAnimation("Pwr2", 90, new int[] { 6, 5, 4 });
                currentAnim = "Pwr2";
            }                       
            else if (power == 3)
            {
                // Example for power 3: frames 10, 9, 8, so the index runs backward through that
                // group.
                AddAnimation("Pwr3", 90, new int[] { 10, 9, 8 });
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 80, new int[] { 14, 13, 12 });
                currentAnim = "Pwr4";
            }
            
          
        }
        #endregion Constructors

        
    }
}
