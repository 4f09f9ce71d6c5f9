using System;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// A FlareEffect thrown out by an explosion that falls under gravity and bounces off blocks
    /// and the play-area floor, leaving a flash every sixth step until its timer runs out. The
    /// angle works as in FlareEffect, so 180 heads up.
    /// </summary>
    class FlareEffectBounce : FlareEffect
    {
        private Vector2 velocity;
        private int counter;

        public FlareEffectBounce(int _x, int _y, int _angle = 0, float _speed = 3.2f, float _killtime = 7.25f)
            : base(_x, _y, _angle, _speed, _killtime, false)
        {
            velocity = new Vector2((float)Math.Sin(angle) * speed, (float)Math.Cos(angle) * speed);
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // The same 1/6 per step timer as FlareEffect.
            killTimer -= 1.0f / 6.0f;
            if (killTimer <= 0)
            {
                Main.level.removeThing(this);
            }

            velocity.Y += 0.15f;
            velocity.X *= 0.99f;

            x += velocity.X;
            if (checkBlocks(x, y) != null)
            {
                // Back out and reverse on a side hit.
                x -= velocity.X;
                velocity.X *= -0.6f;
            }

            y += velocity.Y;
            float floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT;
            if (checkBlocks(x, y) != null || y >= floor)
            {
                // Each bounce keeps half the vertical speed.
                y -= velocity.Y;
                velocity.Y *= -0.5f;
            }

            counter++;
            if (counter % 6 == 0)
            {
                Main.level.addThing(new FlashA(x, y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
            }
        }
    }
}
