/*
 * Shows floating "+message" text. Draw places each letter separately with a small sine wobble and
 * a ring of backdrop-font copies around it. An ACTimer blinks the letters between two fonts for a
 * few ticks. Heartbeat advances the wobble phase and a growing rise speed, and squashes the text
 * vertically until its Y scale reaches 0, then kills it. Draw and BlinkUpdate only read the state
 * that Heartbeat and the timer change.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class ScoreEffect : Thing
	{
        private SpriteFont font;
        private SpriteFont fontWhite;
        private SpriteFont fontNormal;
        private SpriteFont fontBackdrop;

        /// <summary>
        /// Starts at 0 and, in Heartbeat, grows by (0.01 + speed) × seconds × 4 each frame, so it
        /// accelerates. At 60 fps the first frame gives 0.01/15 ≈ 0.00067.
        /// </summary>
        private double speed;
        private string text = "";
        private Color backdropColor = new Color(37, 41, 91, 255);
        /// <summary>
        /// A phase in degrees. Heartbeat adds 8 per frame at 60 fps, and Draw offsets it by 80 per
        /// letter.
        /// </summary>
        private float wave = 90;
        /// <summary>
        /// Extra pixels added after every letter, equal to sizeMod.
        /// </summary>
        private float scaleMultiplier;
        private float counter;
        private ACTimer blinkTimer = new ACTimer();
        private int blinked;
        /// <summary>
        /// Number of timer ticks that toggle the font before it settles back to normal.
        /// </summary>
        private int blinkMax = 5;
        private int sizeMod;

        public ScoreEffect(float _x, float _y, string message, int _sizeMod)
            : base(0, 0, null, 0, 0)
        {
            fontWhite = Main.content.Load<SpriteFont>("font_Score_small_map_white");
            // Characters missing from a font are drawn as '[' instead of making SpriteFont throw.
            fontWhite.DefaultCharacter = '[';
            fontNormal = Main.content.Load<SpriteFont>("font_Score_small_map_b");
            fontNormal.DefaultCharacter = '[';
            fontBackdrop = Main.content.Load<SpriteFont>("font_Score_small_map_back");
            fontBackdrop.DefaultCharacter = '[';

            font = fontNormal;
            position.X = _x;
            position.Y = _y;
            text = "+" + message;
            sizeMod = _sizeMod;
            scaleMultiplier = sizeMod;
            // sizeMod 1 gives scale 1.0, and sizeMod 3 gives 1.2.
            scale = 0.9f + sizeMod * 0.1f;
            spriteOrigin = new Vector2(4, 15);
            // Moves the text left by half its estimated width (8 px per character) minus 12. For
            // "+50" at scale 1 this is −12 + 3 × 8 × 0.5 = 0, so X is unchanged.
            position.X -= (-12 + text.Length * 8 * scale * 0.5f);
            layer = 0.04f;
            blinkTimer.Interval = 96;
            blinkTimer.Enabled = true;
            blinkTimer.Elapsed += new TickEventHandler(BlinkUpdate);
        }


		public override void Draw() {
            // Replaces the constructor's layer each frame with one that grows with Y (Y = 100
            // gives 0.01001), so depth follows the text's height on screen.
            layer = 0.00001f + 0.0001f * position.Y;

            var chars = text.ToCharArray();
            float widthSofar = 0;
            for (int i = 0; i < chars.Length; i += 1) {
                string str = chars[i].ToString();
                // Multiplying by 0.01745… converts degrees to radians. The result moves each
                // letter up to 1 px up or down, with each letter 80 degrees ahead of the one
                // before.
                float adjustedWave = (float)Math.Sin((wave + (i + 1) * 80) * 0.017453292519943295);

                SPPGraphics.DrawString(font, str, new Vector2(position.X + widthSofar, position.Y + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer);
                // Seven backdrop copies, offset by about 1 to 2 scaled pixels around the letter,
                // form an outline. Their layer is 0.00001 above the main glyph's so they sort
                // separately from it.
                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + widthSofar, position.Y + 1 * scale + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);
                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + widthSofar, position.Y + -1 * scale + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);

                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + widthSofar + 2, position.Y + 1 * scale + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);
                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + widthSofar + 2, position.Y + -1 * scale + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);

                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + 1 * scale + widthSofar, position.Y + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);
                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X - 1 * scale + widthSofar, position.Y + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);
                SPPGraphics.DrawString(fontBackdrop, str, new Vector2(position.X + 2 * scale + widthSofar, position.Y + adjustedWave), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.00001f);

                // Advances by the letter's width in the current font, so the spacing follows
                // whichever font the blink has selected.
                widthSofar += font.MeasureString(str).X + scaleMultiplier;
            }
        }


        private void BlinkUpdate(object sender, EventArgs e)
        {
            // Ticks 1 to 5 alternate white, normal, white, normal, white. Tick 6 sets the normal
            // font and stops the timer.
            blinked += 1;
            if (blinked <= blinkMax)
            {
                if (font == fontWhite)
                {
                    font = fontNormal;
                }
                else
                {
                    font = fontWhite;
                }
            }
            else
            {
                font = fontNormal;
                blinkTimer.Stop();
            }
        }


        //############################################################
        // Heartbeat function
        //############################################################
        public override void Heartbeat(GameTime gameTime)
        {
            wave += 8 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            // move upwards
            if (scaleXY.Y > 0)
            {
                position.Y -= (float)speed * (float)gameTime.ElapsedGameTime.TotalSeconds * 60; ;
                scaleXY.Y -= (float)(speed - 1) * 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

                if (scaleXY.Y > 1)
                {
                    scaleXY.Y = 1;
                }

                if (scaleXY.Y < 0)
                {
                    scaleXY.Y = 0;
                }
            }
            else
            {
                //-------------------------------
                //destroy
                Kill();
            }

            // Updated after the move, so each frame's rise uses the speed from the previous frame.
            speed += (0.01f + speed) * gameTime.ElapsedGameTime.TotalSeconds * 4f;

            //--------------------------------------------------------
            // always call the base Heartbeat function AFTER inserting your code
            base.Heartbeat(gameTime);
        }
    }
}
