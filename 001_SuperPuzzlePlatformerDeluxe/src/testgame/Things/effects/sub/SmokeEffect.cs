/*
 * A puff of smoke that grows, then shrinks and drifts sideways until it is small enough to be
 * removed. FixedUpdate advances a fixed 1/60 per call. While killTime is positive, the puff scales
 * up; after that, it scales down and drifts in a random direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class SmokeEffect : SPPSpriteEffect
    {
        public float killTime;

        private int dir;
        private float horSpeed;
        private float verSpeed;

        public SmokeEffect(float _x, float _y, int _direction = 0,
                           Animation _animation = SPPSpriteEffect.Animation.oneshot,
                           AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none,
                           AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none,
                           Effects _effect = SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/Smoke");

            spriteWidth = 16;
            spriteHeight = 16;
            spriteOrigin.X = 8;
            spriteOrigin.Y = 8;
            spriteAlpha = 1;
            isAnimated = true;
            
            layer = 0.23f;
            
            // One random frame from 0 to 3 is held as a still image.
            AddAnimation("animation", 0, new[] { AC.ChooseInt(new[] { 0, 1, 2, 3 })});
            currentAnim = "animation";

            killTime = 0.26f;
            dir = AC.ChooseInt(new[] { -1, 1 });
            horSpeed = 0;
            horSpeed = 0;
            
            // Starting scale is 0.11 or 0.165; 2 appears twice in the choices.
            scale = AC.ChooseInt(new[] { 2, 3, 2 }) * 0.055f;
            verSpeed = 0;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            killTime -= 1.0f / 60;

            // With killTime at 0.26, the growing phase lasts 15 calls and takes a scale of 0.11 up
            // to 0.62. Shrinking by 0.02 per call then takes about 26 more calls before the scale
            // drops below 0.1.
            if (killTime > 0)
            {
                scale += 0.034f;
                this.position.Y -= verSpeed;
                this.position.X += horSpeed;
                // horSpeed is held at a floor of 0.1, so starting from 0 it becomes 0.1 on the
                // first call.
                if (horSpeed > 0.1f) horSpeed -= 0.01f; else horSpeed = 0.1f;
            }
            else
            {
                scale -= 0.02f;
                this.position.Y -= verSpeed;
                this.position.X += horSpeed * dir;
                if (horSpeed > 0.1f) horSpeed -= 0.03f; else horSpeed = 0.1f;
            }

            if (scale < 0.1) Main.level.removeThing(this);

            base.Heartbeat(gameTime);
        }
    }
}
