/*
 * A sprite effect from the superFX sheet that plays its Pwr1 animation and, once it is older than
 * 0.1 s, drifts upward.
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using zaltazo = SuperPuzzlePlatformerDeluxe.zaltazo;
using effects = SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BlockDestroyEffect : SPPSpriteEffect
    {
        /// <summary>
        /// Seconds since creation, summed from frame times.
        /// </summary>
        private float counter = 0;

        /// <summary>
        /// Only the position is required. The other parameters pass straight to SPPSpriteEffect,
        /// defaulting to one-shot playback with no curve or extra effect.
        /// </summary>
        public BlockDestroyEffect(float _x, float _y, int _direction = 0, 
            SPPSpriteEffect.Animation _animation = SPPSpriteEffect.Animation.oneshot,
            SPPSpriteEffect.AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none, 
            SPPSpriteEffect.AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none, 
            SPPSpriteEffect.Effects _effect = SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Effects/superFX");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;
            layer = 0.09f;

            AddAnimation("Pwr1", 50, 0, 0, 1, 2, 3, 4);

            currentAnim = "Pwr1";
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            counter += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // After the first 0.1 s the effect rises 20 px per second, so by the time it is 0.5 s
            // old it has climbed about 8 px.
            if (counter > 0.1f)
            {
                y -= 20 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }

}
