using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// The title card's blink: BlinkEffect01's screen-wide flash band at three times the height,
    /// played once on the menu camera when the card comes to rest.
    /// </summary>
    public class BlinkEffect02 : SPPSpriteEffect
    {
        public BlinkEffect02(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/BlinkEffect01");
            spriteWidth = 2;
            spriteHeight = 16;
            isAnimated = true;
            layer = 0;

            AddAnimation("Pwr1", 45, new[] { 0, 1, 2, 3, 4, 5 });
            currentAnim = "Pwr1";

            camera = Global.CAMERAMENU;
            scaleXY.X = 600;
            scaleXY.Y = 3;
            // Centred on the given height, so the taller band covers the card.
            spriteOrigin.Y = spriteHeight / 2;
        }
    }
}
