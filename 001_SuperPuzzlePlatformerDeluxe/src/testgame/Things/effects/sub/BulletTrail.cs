/*
 * A bullet trail effect whose animation is picked from the power level given at creation.
 */
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BulletTrail : SPPSpriteEffect
    {
        int power;

        public BulletTrail(float _x, float _y, int _direction, int _power, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            // Identity
            type = "effect";
            power = _power;
            sprite = Main.content.Load<Texture2D>("Bullet");

            // Sprite dimensions
            spriteWidth = 16;
            spriteHeight = 16;

            // Properties
            isAnimated = true;
            layer = .15f;

            // Animation
            AddAnimation("Pwr1", 140, new int[] { 2, 1, 0 });
            // Pwr1 is always added but selected only for power 1, while powers 2 to 4 add and
            // select their own animation. Any other power selects no animation here.
            if (power == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (power == 2)
            {
                // Each level plays three frames from its own block of four (2,1,0 / 6,5,4 / 10,9,8
                // / 14,13,12), from the highest index down.
                AddAnimation("Pwr2", 110, new int[] { 6, 5, 4 });
                currentAnim = "Pwr2";
            }
            else if (power == 3)
            {
                AddAnimation("Pwr3", 120, new int[] { 10, 9, 8 });
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 90, new int[] { 14, 13, 12 });
                currentAnim = "Pwr4";
            }
        }
    }
}
