/*
 * Spawns a small coin fragment effect that flies off in a given direction and slows to a stop. It
 * shows a random one of four coin frames, with a brief flash of frame 4.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub {
    class HitCoinEffect : SPPSpriteEffect {

        /// <summary>
        /// Treated as radians because Sin and Cos take it directly.
        /// </summary>
        protected float angle = 0;

        private float speed = 3f;

        public HitCoinEffect(float _x, float _y, int _angle, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none) : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {

            type = "effect";

            sprite = Main.content.Load<Texture2D>("Collectable");

            layer = 0.09f;

            position.X = _x;
            position.Y = _y;

            width = 6;
            height = 6;

            spriteWidth = 6;
            spriteHeight = 6;

            isAnimated = true;

            int rnd = AC.ChooseInt(new int[] { 0, 1, 2, 3 });

            // The chosen frame appears five times out of six, so frame 4 shows once per loop.
            AddAnimation("normal", 60, new int[6] { rnd, rnd, rnd, 4, rnd, rnd });

            spriteAlpha = 0.85f;

            angle = _angle;

        }


        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Sine drives x and cosine drives y, so angle 0 moves straight down. Scaling by
            // elapsed seconds times 60 keeps the step at 3 pixels per 1/60 s at any frame rate.
            x = x + (float)System.Math.Sin(angle) * speed * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
            y = y + (float)System.Math.Cos(angle) * speed * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
            // Speed decays by a factor of 0.9 per sixtieth of a second. After one second, 3 ×
            // 0.9^60 leaves about 0.005 pixels per step.
            speed *= (float)System.Math.Pow(0.9f, (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);

        }

    }
}
