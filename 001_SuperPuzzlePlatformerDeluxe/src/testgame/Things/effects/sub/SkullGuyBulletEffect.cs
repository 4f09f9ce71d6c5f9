/*
 * A sprite effect that plays frames 6 to 9 of the shared superFX sheet as 16 px frames under the
 * name Pwr1, drawn at layer 0.019. Position, direction and the animation, curve and effect options
 * go unchanged to SPPSpriteEffect. With the defaults, that base plays the animation as a oneshot.
 */
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    [Serializable]
    public class SkullGuyBulletEffect : SPPSpriteEffect
    {
        public SkullGuyBulletEffect(float _x, float _y, int _direction = 0, SPPSpriteEffect.Animation _animation = SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none,
        SPPSpriteEffect.Effects _effect = SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Effects/superFX");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;
            layer = 0.019f;
            AddAnimation("Pwr1", 60, new int[] { 6, 7, 8, 9 });
            currentAnim = "Pwr1";


        }
    }
}
