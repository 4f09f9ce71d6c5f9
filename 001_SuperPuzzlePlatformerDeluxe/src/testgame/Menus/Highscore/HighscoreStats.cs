/*
 * Shows the run's end statistics on a panel that slides in from the left of the menu camera, and
 * records new personal bests. Init compares this run's coins, jewels, stars, blocks, play time and
 * largest combo with the best values held in Global, raises any that were beaten, and sets a
 * matching flag for each except stars. Heartbeat eases the panel toward its on-screen or hidden X
 * depending on state. Draw writes five rows, each a label, a dot leader and a right-aligned value
 * read from Global on every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    class HighscoreStats : Thing
    {
        /// <summary>
        /// Uses the same border, fonts, resting spot and 650-unit leftward start as
        /// GlobalHighscoreDisplay; DefaultCharacter '[' stands in for glyphs the fonts lack.
        /// </summary>
        public HighscoreStats()
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/HighScore/Boarder");
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            fontShadow = Main.content.Load<SpriteFont>("font_SuperNewShadow");
            fontShadow.DefaultCharacter = '[';

            position.X = Main.gameWidth / 4 - 100;
            position.Y = Main.gameHeight / 4 - 80;

            spriteOffset.X -= 80;
            spriteOffset.Y -= 40;

            // startPos is the X the panel returns to while "IN"; it must be taken before the shift
            // below moves the panel to the left.
            startPos = position;

            camera = Global.CAMERAMENU;

            layer = 0.05f;

            position.X -= 650;

        }

        /// <summary>
        /// Set from outside; any value other than "IN" sends the panel toward outPos.
        /// </summary>
        public string state = "OUT";

        public int outPos = -550;

        /// <summary>
        /// Reads the run's totals as they are when called and writes any beaten best straight back
        /// into Global. A run that only ties a best changes nothing, because every test is strictly
        /// greater.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (Global.coinsThisRun > Global.bestCoinsEver)
            {
                Global.bestCoinsEver = Global.coinsThisRun;
                coinHighscore = true;
            }

            // Jewel bests are kept per level at index currentLevel - 1, except level 7, which uses
            // bestMoonJewels, and level 8, which records no jewel best.
            if (Global.currentLevel != 7 && Global.currentLevel != 8)
            {
                if (Global.jewelsThisRun > Global.bestJewelsEver[Global.currentLevel - 1])
                {
                    Global.bestJewelsEver[Global.currentLevel - 1] = Global.jewelsThisRun;
                    jewelsHighscore = true;
                }
            }
            else
            {
                if (Global.currentLevel == 7)
                {
                    if (Global.jewelsThisRun > Global.bestMoonJewels)
                    {
                        Global.bestMoonJewels = Global.jewelsThisRun;
                        jewelsHighscore = true;
                    }
                }
            }

            //STARS____
            if (Global.starsThisRun > Global.bestStarsEver)
            {
                // Stars raise the stored best, cast to int, without setting any flag.
                Global.bestStarsEver = (int)Global.starsThisRun;
            }

            //BLOCKS_____
            if (Global.blocksThisRun > Global.bestBlocksEver)
            {
                Global.bestBlocksEver = Global.blocksThisRun;
                blocksHighscore = true;
            }

            //TIME_______
            if (Global.currentPlayTime > Global.bestPlaytimeEver)
            {
                // A play time longer than the stored one replaces it and sets timeHighscore.
                Global.bestPlaytimeEver = Global.currentPlayTime;
                timeHighscore = true;
            }

            //COMBO______
            if (Global.largestCombo > Global.bestComboEver)
            {
                Global.bestComboEver = Global.largestCombo;
                comboHighscore = true;
            }

        }

        /// <summary>
        /// Each row has an uppercased label whose length drives Draw's dot count, a colour for its
        /// label and value, and a flag Init sets on a new best.
        /// </summary>
        string blocksDestroyedText = "Blocks Destroyed ".ToUpperInvariant();
        Color blocksDestroyedColor = Color.White;
        bool blocksHighscore = false;

        //COIN EARNING_____
        string coinsCollectedText = "Coins Collected ".ToUpperInvariant();
        Color coinsColor = Color.White;
        bool coinHighscore = false;

        //JEWEL COLLECTING_____
        string jewelsCollectedText = "Jewels Collected ".ToUpperInvariant();
        Color jewelsColor = Color.White;
        bool jewelsHighscore = false;

        //LARGEST Combo_____
        string largetsComboText = "Largest Combo ".ToUpperInvariant();
        Color comboColor = Color.White;
        bool comboHighscore = false;

        //TIME TAKEN _____
        string timeTakenText = "Time ".ToUpperInvariant();
        Color timeColor = Color.White;
        bool timeHighscore = false;

        SpriteFont font;
        SpriteFont fontShadow;

        Vector2 startPos;

        /// <summary>
        /// Eases X toward startPos.X while "IN" and toward outPos otherwise, closing about a sixth
        /// of the gap per frame at 60 frames per second. Hides the panel when the menu camera's Y
        /// scale is below 0.05.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (state == "IN")
                position.X = MathHelper.Lerp(position.X, startPos.X, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);
            else
                position.X = MathHelper.Lerp(position.X, outPos, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);

            if (Main.cameraMenu.ScaleY < 0.05f)
                visible = false;
            else
                visible = true;
        }

        public override void Draw()
        {
            base.Draw();

            if (visible)
            {
                // The dot leader fills the gap between label and number. The loop runs from the
                // label length up to a per-row limit minus the value's digit count, inclusive.
                // With 42 blocks and the 17-character label, i runs from 17 to 27 - 2 = 25, giving
                // 9 dots. A value long enough to push the limit below the label length gives no
                // dots.
                string dots = "";

                for (int i = blocksDestroyedText.Length; i <= 27 - Global.blocksThisRun.ToString().Length; i++)
                {
                    dots += ".";
                }

                // Rows sit 24 pixels apart (41, 65, 89, 113, 137) and all rise by 12 * ScaleY. The
                // label starts at X + 10, and the dots sit one pixel up and left of its end, in
                // fixed blue with the plain font. The value is right-aligned at X + 196 by the
                // plain font's measured width.
                SPPGraphics.DrawString(fontShadow, blocksDestroyedText, new Vector2(position.X + 10, position.Y + 41 - 12 * Main.cameraMenu.ScaleY), blocksDestroyedColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, dots, new Vector2(position.X + 9 + font.MeasureString(blocksDestroyedText).X, position.Y + 40 - 12 * Main.cameraMenu.ScaleY), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.01f);
                SPPGraphics.DrawString(fontShadow, Global.blocksThisRun.ToString(), new Vector2(position.X + 196 - font.MeasureString(Global.blocksThisRun.ToString()).X, position.Y + 41 - 12 * Main.cameraMenu.ScaleY), blocksDestroyedColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                //Coins
                dots = "";
                // Coins use a limit of 28 with a 16-character label, so 150 coins gives i from 16
                // to 25, which is 10 dots.
                for (int i = coinsCollectedText.Length; i <= 28 - Global.coinsThisRun.ToString().Length; i++)
                {
                    dots += ".";
                }

                SPPGraphics.DrawString(fontShadow, coinsCollectedText, new Vector2(position.X + 10, position.Y + 65 - 12 * Main.cameraMenu.ScaleY), coinsColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, dots, new Vector2(position.X + 9 + font.MeasureString(coinsCollectedText).X, position.Y + 64 - 12 * Main.cameraMenu.ScaleY), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.01f);
                SPPGraphics.DrawString(fontShadow, Global.coinsThisRun.ToString(), new Vector2(position.X + 196 - font.MeasureString(Global.coinsThisRun.ToString()).X, position.Y + 65 - 12 * Main.cameraMenu.ScaleY), coinsColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                //jewel
                dots = "";
                // Jewels share the blocks row's limit of 27 and its 17-character label length.
                for (int i = jewelsCollectedText.Length; i <= 27 - Global.jewelsThisRun.ToString().Length; i++)
                {
                    dots += ".";
                }

                SPPGraphics.DrawString(fontShadow, jewelsCollectedText, new Vector2(position.X + 10, position.Y + 89 - 12 * Main.cameraMenu.ScaleY), jewelsColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, dots, new Vector2(position.X + 9 + font.MeasureString(jewelsCollectedText).X, position.Y + 88 - 12 * Main.cameraMenu.ScaleY), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.01f);
                SPPGraphics.DrawString(fontShadow, Global.jewelsThisRun.ToString(), new Vector2(position.X + 196 - font.MeasureString(Global.jewelsThisRun.ToString()).X, position.Y + 89 - 12 * Main.cameraMenu.ScaleY), jewelsColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                //Combo
                dots = "";
                // The 14-character combo label pairs with a limit of 29, so a two-digit combo gets
                // 14 dots.
                for (int i = largetsComboText.Length; i <= 29 - Global.largestCombo.ToString().Length; i++)
                {
                    dots += ".";
                }

                SPPGraphics.DrawString(fontShadow, largetsComboText, new Vector2(position.X + 10, position.Y + 113 - 12 * Main.cameraMenu.ScaleY), comboColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, dots, new Vector2(position.X + 9 + font.MeasureString(largetsComboText).X, position.Y + 112 - 12 * Main.cameraMenu.ScaleY), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.01f);
                SPPGraphics.DrawString(fontShadow, Global.largestCombo.ToString(), new Vector2(position.X + 196 - font.MeasureString(Global.largestCombo.ToString()).X, position.Y + 113 - 12 * Main.cameraMenu.ScaleY), comboColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                //Time
                dots = "";
                // The time dot count uses the length of Global.currentPlayTime.ToString() against
                // a limit of 32 and a 5-character label. It does not use the length of the
                // formatted time drawn at the row's end.
                for (int i = timeTakenText.Length; i <= 32 - Global.currentPlayTime.ToString().Length; i++)
                {
                    dots += ".";
                }

                SPPGraphics.DrawString(fontShadow, timeTakenText, new Vector2(position.X + 10, position.Y + 137 - 12 * Main.cameraMenu.ScaleY), timeColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, dots, new Vector2(position.X + 9 + font.MeasureString(timeTakenText).X, position.Y + 136 - 12 * Main.cameraMenu.ScaleY), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.01f);
                // TimeFormat.formatTime is called twice with the same arguments: once for the text
                // and once to measure it for right alignment.
                SPPGraphics.DrawString(fontShadow, TimeFormat.formatTime(Global.currentPlayTime, 2), new Vector2(position.X + 196 - font.MeasureString(TimeFormat.formatTime(Global.currentPlayTime, 2)).X, position.Y + 137 - 12 * Main.cameraMenu.ScaleY), timeColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
            }

        }

    }
}
