/*
 * Draws a "New" label that follows another Thing at a fixed offset and ripples up and down. Each
 * Heartbeat advances a shared phase and moves the label to the owner's current position plus the
 * offset, so owner must be set before the first update. Draw cuts the texture into 3-pixel-wide
 * slices and lifts each slice by a sine of that phase, which makes the letters wave.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    class NewIndicator : Thing
    {
        private Texture2D newText = Main.content.Load<Texture2D>("Menus/New");
        private float amplitute;

        public Thing owner;

        private int xOffset;
        private int yOffset;
        private float wave;

        public NewIndicator(int _x, int _y, Thing _owner)
        {
            xOffset = _x;
            yOffset = _y;

            camera = Global.CAMERAMENU;

            owner = _owner;

            layer = 0.12f;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // The phase grows 8 units per 1/60 s, about 480 a second, so the ripple speed does not
            // depend on frame rate.
            wave += 8f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            x = xOffset + owner.x;
            y = yOffset + owner.y;
        }

        public override void Draw()
        {
            base.Draw();

            if (visible)
            {
                int sliceWidth = 3; //Width of 1 letter draw

                // 17 slices of 3 pixels cover 51 pixels of the texture.
                for (int i = 0; i <= 16; i += 1)
                {
                    // The phase is in degrees and is turned into radians. Each slice is offset by
                    // 120 degrees, so slices 0, 3, 6 and so on move together. The swing is ±0.5
                    // pixel.
                    float amp = (float)Math.Sin((wave + (i + 1) * 120) * 0.017453292519943295) * 0.5f;
                    int slicesPerRow = newText.Width / sliceWidth;
                    // Slices wrap into rows when the texture is narrower than 17 slices; the row
                    // steps by sliceWidth even though each slice is 16 pixels high.
                    int row = i/slicesPerRow;
                    int col = i - row*slicesPerRow;

                    spriteBox = new Rectangle(col * sliceWidth, row * sliceWidth, sliceWidth, 16);
                    SPPGraphics.Draw(newText, new Vector2((int)position.X + sliceWidth * i, (int)position.Y + (int)spriteOffset.Y + amp), spriteBox, new Color(r, g, b), spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X, scaleXY.Y), spriteEffect, layer - 0.001f);
                }
            }
        }
    }
}
