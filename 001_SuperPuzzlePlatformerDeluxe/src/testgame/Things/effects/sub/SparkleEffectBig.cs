using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// The sparkle at twice the size, played once on the main menu title when it starts to shine.
    /// </summary>
    public class SparkleEffectBig : SPPSpriteEffect
    {
        public SparkleEffectBig(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Star");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            scale = 2;
            // The title is drawn with the menu camera, and so is its sparkle.
            camera = Global.CAMERAMENU;
            layer = 0.0001f;

            AddAnimation("sparkle", 60, new[] { 0, 1, 2, 3, 4 });
            currentAnim = "sparkle";
        }
    }
}
