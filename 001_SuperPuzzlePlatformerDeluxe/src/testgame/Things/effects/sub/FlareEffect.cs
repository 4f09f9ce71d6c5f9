/*
 * A spark that moves on fixed updates from a start point, slowing and turning as it goes. It drops
 * a flash every sixth step and removes itself when its kill timer runs out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    class FlareEffect : Thing
    {



        protected float angle;
        protected float killTimer;
        protected float speed;
        float wave;

        int counter;

        bool spin;

        public FlareEffect(int _x, int _y, int _angle = 0, float _speed = 3.2f, float _killtime = 7.25f, bool _spin = true)
            : base(0, 0, null)
        {
            x = _x;
            y = _y;
            spin = _spin;
            speed = _speed;
            killTimer = _killtime;
            // Degrees to radians, since 0.017453 is about pi/180.
            angle = (_angle) * 0.017453f;
        }

        private void updateMovement(GameTime gameTime)
        {
            // Using sin for X and cos for Y means an angle of 0 moves along +Y and 90 degrees
            // moves along +X.
            x += (float)Math.Sin(angle) * (speed);
            y += (float)Math.Cos(angle) * (speed);
            if (speed > 0) spriteRotation = -angle;
            counter++;
            if (counter % 6 == 0)
            {
                Main.level.addThing(new FlashA(x, y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
            }
            // Spinning turns the heading 0.18 radians a step; otherwise it wobbles by up to 1/8
            // radian a step on a sine of wave, which advances 8 degrees a step, so one cycle takes
            // 45 steps.
            if (spin)
            {
                angle += 0.18f;
            }
            else
            {
                angle += (float)Math.Sin(wave * Math.PI / 180) / 8f;
                wave += 8f;
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // The timer drops by 1/6 a step, so the default 7.25 lasts 44 steps, while speed loses
            // 2.5 percent each step.
            killTimer -= 1.0f / 6.0f;
            if (killTimer <= 0)
            {
                Main.level.removeThing(this);
            }
            speed = speed * 0.975f;
            updateMovement(gameTime);
        }
    }
}
