/*
 * A sprite effect from the Bullet sheet whose animation is chosen once, at construction, from the
 * global bullet power level. Levels 3 and 4 also switch to 32×32 frames with the sprite origin at
 * (8, 8).
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SuperPuzzlePlatformerDeluxe.zaltazo;

using zaltazo = SuperPuzzlePlatformerDeluxe.zaltazo;
using effects = SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BulletCreateEffect : effects.SPPSpriteEffect
    {
        /// <summary>
        /// The defaults give one-shot playback with no curve or extra effect and pass unchanged to
        /// the base.
        /// </summary>
        public BulletCreateEffect(float _x, float _y, int _direction = 0,
            effects.SPPSpriteEffect.Animation _animation = effects.SPPSpriteEffect.Animation.oneshot,
            effects.SPPSpriteEffect.AnimationCurve _animationCurve = effects.SPPSpriteEffect.AnimationCurve.none,
            effects.SPPSpriteEffect.AnimationEffect _animationEffect = effects.SPPSpriteEffect.AnimationEffect.none,
            effects.SPPSpriteEffect.Effects _effect = effects.SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Bullet");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.019f;

            // All four animations are registered, but only the one matching BULLET_POWER is
            // selected.
            AddAnimation("Pwr1", 60, 54, 55, 18);
            AddAnimation("Pwr2", 60, 51, 50, 18);
            AddAnimation("Pwr3", 60, 10, 12);
            AddAnimation("Pwr4", 60, 7, 11);

            // BULLET_POWER is read only here, so changing it later does not affect an effect
            // already made. A value outside 1–4 selects no animation, leaving currentAnim as the
            // base set it.
            if (Global.BULLET_POWER == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (Global.BULLET_POWER == 2)
            {
                currentAnim = "Pwr2";
            }
            else if (Global.BULLET_POWER == 3)
            {
                currentAnim = "Pwr3";
                spriteWidth = 32;
                spriteHeight = 32;
                this.spriteOrigin = new Vector2(8, 8);
            }
            else if (Global.BULLET_POWER == 4)
            {
                currentAnim = "Pwr4";
                spriteWidth = 32;
                spriteHeight = 32;
                this.spriteOrigin = new Vector2(8, 8);
            }
        }
    }
}
