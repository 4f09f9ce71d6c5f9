/*
 * Draws a mid-depth foreground image and pulses its tint during waves 1 and 5. Heartbeat advances
 * a sine phase only in those waves and resets it otherwise. Draw turns the positive half of the
 * wave into more red and less blue.
 */
using System;
using System.Linq;

using Microsoft.Xna;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class MidForeground : Thing
    {
        private float wave;
        private float sinWave;
        private bool wavein;

        /// <summary>
        /// Base tint values passed to DrawSprite after the layer; G is twice 0.0078.
        /// </summary>
        float R = .0588f;
        float G = .0078f + .0078f;
        float B = .0627f;

        public MidForeground(string midForegroundImage = "MidForeground_01", int xOffset = 0, bool scroll = false)
            : base()
        {
            layer = .191f;
            sprite = Main.content.Load<Texture2D>(midForegroundImage);
            position.X = Main.gameWidth / 4 - sprite.Width / 2 + xOffset;
            position.Y = Main.gameHeight / 4 - 100 - 64;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.CURRENT_WAVE == 1 || Global.CURRENT_WAVE == 5)
            {
                // wave is in degrees, so sinWave swings between -0.1 and 0.1. The phase advances
                // 200 degrees per second on the positive half and 450 on the negative half, so
                // each cycle spends 0.9 s tinted and 0.4 s at the base tint.
                sinWave = (float)Math.Sin((double)wave * Math.PI / 180) / 10;
                if (sinWave > 0)
                {
                    this.wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 200;
                }
                else
                {
                    this.wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 450;
                }
            }
            else
            {
                sinWave = 0;
                wave = 0;
                wavein = false;
            }       
        }

        public override void Draw()
        {
            // Max and Min ignore negative sinWave values. At sinWave 0.1, red becomes 0.1588 and
            // blue 0.0377.
            if (visible)
                DrawSprite(sprite, (int)x, (int)y, 1, 0, scale, layer, Math.Max(R + sinWave, R), G, Math.Min(B - sinWave / 4, B));
        }
    }
}
