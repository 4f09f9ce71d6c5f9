using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Mode-7 floor of its own texture, built like Mode7 from _nbScans one-pixel scan lines: line i
    /// lies i pixels from the horizon line hy (below it, or above it when direction is -1), shows
    /// the texture row at depth skewing / (i + viewAngle) and is scaled by breadth * (i + viewAngle)
    /// * focalLength around x. scrollSpeed moves the texture along the depth. The far lines fade in
    /// over farClipPlane lines and are tinted towards fog; the horizon image covers the far edge.
    /// </summary>
    class Mode7b : Thing
    {
        public string texture;
        public float _nbScans = 118f;
        /// <summary>
        /// Horizontal stretching factor.
        /// </summary>
        public float breadth = 1f;
        /// <summary>
        /// Distance between the camera position in (X,Z) and the viewing angle.
        /// </summary>
        public float focalLength;
        public int skewing;
        public float scrollSpeed;
        /// <summary>
        /// Vertical position of the horizon line.
        /// </summary>
        public float hy;
        public float yOffset;
        public int direction = 1;
        /// <summary>
        /// Depth added to every line; the larger it is, the steeper the view looks down and the
        /// less the far lines shrink.
        /// </summary>
        public float viewAngle = 1f;
        public int farClipPlane = 12;
        public Vector3 fog = new Vector3(0.85f, 0.85f, 0.65f);
        public int fogRollOff = 3;
        /// <summary>
        /// Ripples the line widths by this fraction, waveFreq degrees of phase per line.
        /// </summary>
        public float waveAmplitude;
        public int waveFreq = 4;
        public Texture2D horizon;
        public int horizonOffsetY;
        public float horizonLayerOffset;
        /// <summary>
        /// Texture columns left out at each side of every line.
        /// </summary>
        public int cutOffLeft;
        public int cutOffRight;

        private List<ScanLine> scanList = new List<ScanLine>();
        private float deltaZ;
        private float wave;

        public Mode7b(string _texture = "Env/Checker", int _x = 200, float _scrollSpeed = 0.3f, int _skewing = 32, float _focalLength = 0.045f)
            : base(0, 0, null, 0, 0)
        {
            type = "mode7";
            texture = _texture;
            sprite = Main.content.Load<Texture2D>(texture);
            horizon = Main.content.Load<Texture2D>("Env/bg/Horizon_01");
            x = _x;
            scrollSpeed = _scrollSpeed;
            skewing = _skewing;
            focalLength = _focalLength;
            hy = 200 * 0.4f;
            layer = 0.4f;
            camera = Global.CAMERABACKGROUND;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            int rows = sprite.Height;

            // As in Mode7, where every line moved the texture on by scrollSpeed a second.
            deltaZ = (deltaZ + scrollSpeed * _nbScans * seconds) % rows;
            wave += 90f * seconds;

            scanList.Clear();
            for (int i = 0; i < _nbScans; i++)
            {
                float depth = i + viewAngle;

                int row = (int)(rows * skewing / depth + deltaZ) % rows;
                if (row < 0)
                {
                    row += rows;
                }

                float ripple = 1 + waveAmplitude * (float)Math.Sin(MathHelper.ToRadians(wave + i * waveFreq));
                float fadeIn = Math.Min(1f, i / (float)farClipPlane);
                Vector3 tint = Vector3.Lerp(fog, Vector3.One, Math.Min(1f, i * fogRollOff / _nbScans));

                scanList.Add(new ScanLine
                {
                    y = hy + yOffset + direction * i,
                    row = row,
                    scale = breadth * depth * focalLength * ripple,
                    color = new Color(tint) * fadeIn
                });
            }

            base.Heartbeat(gameTime);
        }

        /// <summary>
        /// A floor faded out to nothing (the menu's cross-fade takes alpha below 0) draws nothing.
        /// </summary>
        public override void Draw()
        {
            if (visible && spriteAlpha > 0)
            {
                int width = sprite.Width - cutOffLeft - cutOffRight;

                foreach (ScanLine line in scanList)
                {
                    SPPGraphics.Draw(sprite, new Vector2(x - (sprite.Width / 2f - cutOffLeft) * line.scale, line.y), new Rectangle(cutOffLeft, line.row, width, 1),
                        line.color * spriteAlpha, 0, Vector2.Zero, new Vector2(line.scale, 1), SpriteEffects.None, layer);
                }

                if (horizon != null)
                {
                    // The horizon stands on the far side of the line, reaching horizonOffsetY
                    // pixels into the floor.
                    SPPGraphics.Draw(horizon, new Vector2(x, hy + yOffset + direction * horizonOffsetY), null, Color.White * spriteAlpha, 0,
                        new Vector2(horizon.Width / 2f, direction < 0 ? 0 : horizon.Height), Vector2.One,
                        direction < 0 ? SpriteEffects.FlipVertically : SpriteEffects.None, layer + horizonLayerOffset);
                }
            }
        }
    }
}
