#define two

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class LandDustEffect : SPPSpriteEffect
    {
        public LandDustEffect(float _x, float _y, int _direction,Animation _animation = Animation.oneshot,
           AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none,
           Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Effects/LandDust");
            spriteWidth = 16; spriteHeight = 16;
            isAnimated = true;
            layer = 0.1f;
            AddAnimation("animation", 60, 0, 1, 2, 3);
            currentAnim = "animation";
        }
    }
}
