/*
 * A sprite effect that plays a six-frame animation from a 2x16 strip, drawn at layer 0 with the
 * menu camera. It is stretched 600 times horizontally, so the 2 px-wide frame spans 1200 px.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BlinkEffect01 : SPPSpriteEffect {
        public BlinkEffect01(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {

            // Marks the object as an effect through the base type field.
            this.type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/BlinkEffect01");
            spriteWidth = 2;
            spriteHeight = 16;
            isAnimated = true;
            layer = 0;

            AddAnimation("Pwr1", 45, new[] { 0, 1, 2, 3, 4, 5});

            currentAnim = "Pwr1";

            // Drawn with the menu camera rather than the camera set by the base constructor.
            camera = Global.CAMERAMENU;
            scaleXY.X = 600;
        }
    }
}
