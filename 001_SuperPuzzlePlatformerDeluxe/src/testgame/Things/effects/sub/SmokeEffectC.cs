using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Small smoke puff left behind a flying rocket. It shows one random smoke frame, grows while
    /// it rises slowly, fades out and then removes itself.
    /// </summary>
    public class SmokeEffectC : SPPSpriteEffect
    {
        private float alphaFade = 2.5f;

        public SmokeEffectC(float _x, float _y, int _direction = 0, Animation _animation = Animation.none, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/Smoke");
            spriteWidth = 16;
            spriteHeight = 16;
            spriteOrigin.X = 8;
            spriteOrigin.Y = 8;

            // Drawn behind the rocket (0.091) and its trail.
            layer = 0.095f;

            AddAnimation("puff", 0, new[] { AC.ChooseInt(new[] { 0, 1, 2, 3 }) });
            currentAnim = "puff";

            // The caller gives the puff's top-left corner; the origin puts the centre there + 8.
            x += 8;
            y += 8;

            scale = AC.ChooseInt(new[] { 2, 3 }) * 0.1f;
            spriteAlpha = 0.8f;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            // Fixed 60 Hz steps: the puff grows 0.02 and rises 0.2 px a step, and at 2.5 alpha a
            // second it is gone in about a third of a second.
            scale += 0.02f;
            y -= 0.2f;
            spriteAlpha -= alphaFade / 60f;

            if (spriteAlpha <= 0)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
