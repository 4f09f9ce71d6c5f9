using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// One flame spark of a jet (the JetPack, the pre-level ship). It shoots straight down at the
    /// given speed in px per 60 Hz step, slowing, shrinking and cooling from yellow to red until it
    /// is gone.
    /// </summary>
    public class JetEffect : SPPSpriteEffect
    {
        private float speed;

        public JetEffect(float _x, float _y, float _speed, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/Particles");
            spriteWidth = 3;
            spriteHeight = 3;
            spriteOrigin.X = 1;
            spriteOrigin.Y = 1;

            // Behind the jetpack (0.04) and the player.
            layer = 0.05f;

            speed = _speed;
            scale = 2.5f;
            r = 255;
            g = 230;
            b = 80;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            y += speed;
            speed *= 0.9f;
            scale -= 0.15f;
            // Green drops faster than red, so the spark turns orange and then red.
            g = (int)MathHelper.Max(g - 18, 40);
            b = (int)MathHelper.Max(b - 10, 0);

            if (scale <= 0.3f)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
