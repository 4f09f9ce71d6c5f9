using System;
using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Flame particle of a burning player or of lava: a Particle that passes through blocks,
    /// sways sideways by up to sway px a 60 Hz frame, cools from yellow to red and fades over its
    /// whole life. The angle works as in Particle, so 180 rises.
    /// </summary>
    class FireParticle : Particle
    {
        private float sway;
        private float startKillTimer;
        private float phase;

        public FireParticle(float _x, float _y, float _angle, int _killTimer, int _frame, float _speed, float _sway)
            : base(_x, _y, _angle, _killTimer, _frame, false)
        {
            speed = _speed;
            sway = _sway;
            startKillTimer = _killTimer;
            phase = global::zaltazo.AC.RandomInt(360);

            r = 255;
            g = 220;
            b = 60;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            phase += 12 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            x += (float)Math.Sin(MathHelper.ToRadians(phase)) * sway * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            // Alpha follows the time left instead of Particle's fixed fade.
            spriteAlpha = killTimer / startKillTimer;
            g = (int)(60 + 160 * spriteAlpha);
            b = (int)(60 * spriteAlpha);
        }
    }
}
