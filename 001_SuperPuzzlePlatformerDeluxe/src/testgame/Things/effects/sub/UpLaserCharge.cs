using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Charge spark of an UpLaserBlock, spawned over the block in the last 0.75 s before it fires:
    /// it appears at a random spot across the block's 32 px width and sinks into the block while
    /// it plays once.
    /// </summary>
    public class UpLaserCharge : SPPSpriteEffect
    {
        public UpLaserCharge(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("RedBullets");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.09f;

            // The same charge frames as BulletCharge.
            AddAnimation("charge", 80, new[] { 10, 11, 12 });
            currentAnim = "charge";

            x += AC.RandomInt(17);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Sinks 24 px a second toward the block's top.
            y += 24 * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}
