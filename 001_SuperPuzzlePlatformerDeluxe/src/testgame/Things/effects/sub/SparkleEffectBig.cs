using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// The sparkle at twice the size and a little slower, played once on the main menu title when
    /// it starts to shine.
    /// </summary>
    public class SparkleEffectBig : SparkleEffect
    {
        public SparkleEffectBig(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            scale = 2;
            // The title is drawn with the menu camera, and so is its sparkle.
            camera = Global.CAMERAMENU;
            layer = 0.0001f;

            // Speed 60 instead of 80; setting the animation again reloads its speed.
            AnimationSpeeds["sparkle"] = 60;
            currentAnim = "sparkle";
        }
    }
}
