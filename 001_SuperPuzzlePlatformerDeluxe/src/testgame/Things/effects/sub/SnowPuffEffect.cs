/*
 * A snow puff: an SPPSpriteEffect that defaults to oneshot, so it kills itself after its
 * four-frame animation plays. Besides that it only sets its sprite sheet, 16 px frame size, layer
 * and animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class SnowPuffEffect : SPPSpriteEffect
    {
        public SnowPuffEffect
            (
            float _x,
            float _y,
            int _direction,
            Animation _animation = Animation.oneshot,
            AnimationCurve _animationCurve = AnimationCurve.none,
            AnimationEffect _animationEffect = AnimationEffect.none,
            Effects _effect = Effects.none
            ) : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/SnowPuff");

            spriteWidth = 16;
            spriteHeight = 16;

            isAnimated = true;

            layer = 0.1f;

            // Selecting the animation here lets the puff animate as soon as it is created, with no
            // further setup.
            AddAnimation("animation", 60, 0, 1, 2, 3);
            currentAnim = "animation";
        }
    }
}
