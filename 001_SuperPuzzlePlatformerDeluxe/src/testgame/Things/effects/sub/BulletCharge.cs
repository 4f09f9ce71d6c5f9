#define two

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BulletCharge : SPPSpriteEffect
    {
        public BulletCharge(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot,
            AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none,
            Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("RedBullets");
            spriteWidth = 16; spriteHeight = 16;
            isAnimated = true;
            layer = 0.09f;
            AddAnimation("animation", 80, 10, 11, 12);
            currentAnim = "animation";
        }

        protected override void animationComplete()
        {
            base.animationComplete();
        }
    }
}
