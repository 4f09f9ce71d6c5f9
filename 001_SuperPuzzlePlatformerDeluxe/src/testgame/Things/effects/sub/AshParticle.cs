using System;
using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Grey ash flake of a burning player: a Particle that passes through blocks, sways sideways by
    /// up to sway px a 60 Hz frame and fades over its whole life. The angle works as in Particle, so
    /// 0 falls.
    /// </summary>
    class AshParticle : Particle
    {
        /// <summary>
        /// Degrees the sway's phase moves a 60 Hz frame.
        /// </summary>
        protected float swayStep = 6;
        private float sway;
        private float startKillTimer;
        private float phase;

        public AshParticle(float _x, float _y, float _angle, int _killTimer, int _frame, float _speed, float _sway)
            : base(_x, _y, _angle, _killTimer, _frame, false)
        {
            speed = _speed;
            sway = _sway;
            startKillTimer = _killTimer;
            phase = global::zaltazo.AC.RandomInt(360);

            r = 90;
            g = 90;
            b = 90;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            phase += swayStep * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            x += (float)Math.Sin(MathHelper.ToRadians(phase)) * sway * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            spriteAlpha = killTimer / startKillTimer;
        }
    }
}
