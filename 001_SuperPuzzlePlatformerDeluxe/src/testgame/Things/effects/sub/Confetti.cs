using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// A 32 px wide column of confetti falling from above the screen on the menu camera. Speed
    /// scales the fall, and direction (0 or 1) sets which way the pieces start to sway. It removes
    /// itself once every piece is below the screen.
    /// </summary>
    public class Confetti : SPPSpriteEffect
    {
        private Vector2[] pieces = new Vector2[8];
        private Color[] colors = new Color[8];
        private float[] phases = new float[8];
        private float speed;
        private int sway;

        public Confetti(int _x, int _y, int _direction = 0, float _speed = 1f, Animation _animation = Animation.none, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/Particles");
            camera = Global.CAMERAMENU;
            layer = 0.00001f;

            speed = _speed;
            sway = (_direction == 0 ? 1 : -1);

            Color[] palette = { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Magenta, Color.Orange };
            for (int i = 0; i < pieces.Length; i++)
            {
                // Spread across the column and up to 48 px above the start, so they do not fall
                // in a line.
                pieces[i] = new Vector2(_x + AC.RandomInt(32), _y - AC.RandomInt(48));
                colors[i] = palette[AC.RandomInt(palette.Length)];
                phases[i] = AC.RandomInt(360);
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            bool onScreen = false;
            for (int i = 0; i < pieces.Length; i++)
            {
                // Falls about 0.8 px a 60 Hz step at speed 1 and sways 0.5 px either side.
                phases[i] += 6;
                pieces[i].Y += 0.8f * speed;
                pieces[i].X += (float)Math.Sin(MathHelper.ToRadians(phases[i])) * 0.5f * sway;
                if (pieces[i].Y < Main.gameHeight / 2 + 8)
                {
                    onScreen = true;
                }
            }

            if (!onScreen)
            {
                Main.level.removeThing(this);
            }
        }

        public override void Draw()
        {
            for (int i = 0; i < pieces.Length; i++)
            {
                // Each piece flutters by squashing its width with its phase.
                float flutter = Math.Abs((float)Math.Cos(MathHelper.ToRadians(phases[i])));
                SPPGraphics.Draw(sprite, new Vector2((int)pieces[i].X, (int)pieces[i].Y), new Rectangle(0, 0, 2, 2), colors[i], 0,
                                 Vector2.Zero, new Vector2(1.5f * flutter + 0.5f, 1.5f), SpriteEffects.None, layer);
            }
        }
    }
}
