/*
 * Shows the player's statistics on two pages, "OVERALL" totals and "BEST" records, all read from
 * Global. The screen slides up from below while state is "IN" and back down while it is "OUT".
 * Heartbeat does the time-scaled easing of the position, row spacing and page offsets, and it
 * handles paging and Cancel. Cancel hands control back by setting this screen to "OUT" and the
 * main menu and title to "IN". FixedUpdate turns a small rotation that makes the title's two
 * layered copies circle each other, and Draw lays out labels and right-aligned values from the
 * positions the updates computed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.AlbumScreen
{
    class AlbumScreen : Thing
    {
        /// <summary>
        /// Row labels for page one. Draw places label i at y + i * verticalSpacing and draws the
        /// eight values at rows 0 to 7 in this same order, so reordering here means reordering the
        /// value draws too.
        /// </summary>
        public static string[] statTitles    = new string[] { "BLOCKS DESTROYED", "COINS COLLECTED", "JEWELS COLLECTED", "STARS COLLECTED", "DEATHS", "TIME PLAYED", "PERCENTAGE UNLOCKED","PERCENTAGE COMPLETE" };
        /// <summary>
        /// Row labels for page two; its six entries line up with the six values Draw writes at rows
        /// 0 to 5.
        /// </summary>
        public static string[] bestStatTitles = new string[] { "BLOCKS DESTROYED", "COINS COLLECTED", "JEWELS COLLECTED", "STARS COLLECTED", "LARGEST COMBO",    "TIME PLAYED" };
        /// <summary>
        /// Heartbeat only animates for "IN" or "OUT"; any other value leaves the screen where it
        /// is. Starting at "OUT" keeps the screen parked below until something sets it to "IN".
        /// </summary>
        public string state = "OUT";
        private SpriteFont font;
        private int currentSelection;
        /// <summary>
        /// Pixels below the destination where the screen starts and where it retreats to.
        /// </summary>
        float outOffset = 210;
        /// <summary>
        /// Lerp factor per second. At 60 fps, 6 * (1/60) = 0.1, so each frame closes 10% of the
        /// remaining gap.
        /// </summary>
        int moveSpeed = 6;
        Texture2D handSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");
        Texture2D leftArrow = Main.content.Load<Texture2D>("Menus/LeftArrow");
        Texture2D rightArrow = Main.content.Load<Texture2D>("Menus/RightArrow");
        int currentPage = 1;
        /// <summary>
        /// Page target offsets: 0 is on screen and ±500 is off to one side. Page two starts with a
        /// target of 500, so it sits off to the right while page one shows.
        /// </summary>
        float page2Offset = 500;
        Vector2 destination;
        Vector2 startPos;
        /// <summary>
        /// Gap between rows. It eases toward 16 while the screen is in and back to 100 while it
        /// leaves, so the rows fold together or spread apart.
        /// </summary>
        float verticalSpacing = 100;
        /// <summary>
        /// Values are right-aligned so they end at x + 256.
        /// </summary>
        int horizontalSpacing = 256;
        float wave;
        float sinWave;
        SpriteFont fontLarge;
        SpriteFont fontLargeBack;
        SpriteFont fontShadow;
        float wave2 = 0;
        float sin = 0;
        float page1Offset = 0;
        /// <summary>
        /// The tween fields are the drawn offsets, eased toward page1Offset and page2Offset each
        /// Heartbeat.
        /// </summary>
        float page1OffsetTween = 0;
        float page2OffsetTween = 0;
        float rotation = 0;
        Vector2 positionB;
        Vector2 positionC;
        int counter = 0;

        public AlbumScreen()
            : base(0, 0, null)
        {
            // Setting DefaultCharacter makes characters missing from a SpriteFont draw as '['
            // instead of making MeasureString and DrawString throw.
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';
            fontShadow = Main.content.Load<SpriteFont>("font_SuperNewShadow");
            fontShadow.DefaultCharacter = '[';
            camera = Global.CAMERAMENU;
            // Resting spot in game coordinates. For example, a gameWidth of 640 gives x = 640 / 4
            // - 128 = 32.
            x = Main.gameWidth / 4 - 128;
            y = Main.gameHeight / 4 - 56 ;
            destination = new Vector2(x, y);
            position.X = x;
            position.Y = y + outOffset;
            // Remembers the off-screen start so the "OUT" state can ease back to it.
            startPos = position;
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';
            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';
        }

        void CheckInput()
        {
            // Cancel is honoured only when y is within 8 of destination.Y. It then flips three
            // states in the same frame, so this screen and the main menu animate at once.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                if (Math.Abs(y - destination.Y) < 8)
                {
                    state = "OUT";
                    MainMenu.MainMenuScreen.mainMenu.state = "IN";
                    MainMenu.MainMenuScreen.title.state = "IN";
                }
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (state == "IN")
            {
                visible = true;
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Converts degrees to radians (π/180) with a 120° phase shift and an amplitude of
                // 4.
                sinWave = (float)Math.Sin((wave + 120f) * 0.017453292519943295) * 4;
                CheckInput();
                verticalSpacing = MathHelper.Lerp(verticalSpacing, 16, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // 8 * 60 * dt works out to 8 units per frame at 60 fps, or 480 per second.
                wave += 8f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                // Arrow bob of ±3 px, with a phase that advances at 10 radians per second.
                sin = (float)Math.Sin(wave2) * 3;
                wave2 += (float)gameTime.ElapsedGameTime.TotalSeconds * 10f;

                // Paging from page 1 to the right sets page one's target to 500 and snaps page
                // two's tween to -500 with a target of 0, so page two slides in from the left
                // while page one exits right. The else-if means only one direction counts per
                // frame.
                if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                {
                    if (currentPage == 1)
                    {
                        currentPage = 2;
                        page1Offset = 500;
                        page2Offset = 0;
                        page2OffsetTween = -500;
                    }
                    else if (currentPage == 2)
                    {
                        currentPage = 1;
                        page1Offset = 0;
                        page2Offset = 500;
                        page1OffsetTween = -500;
                    }
                }
                else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
                {
                    // Mirror of the Right case: the new page enters from the right (+500) and the
                    // old one leaves to the left (-500).
                    if (currentPage == 1)
                    {
                        currentPage = 2;
                        page1Offset = -500;
                        page2Offset = 0;
                        page2OffsetTween = 500;
                    }
                    else if (currentPage == 2)
                    {
                        currentPage = 1;
                        page1Offset = 0;
                        page2Offset = -500;
                        page1OffsetTween = 500;
                    }
                }

                // Factor 14 per second, about 0.23 of the gap per frame at 60 fps, so pages snap
                // faster than the screen slides.
                page1OffsetTween = MathHelper.Lerp(page1OffsetTween, page1Offset, 14 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                page2OffsetTween = MathHelper.Lerp(page2OffsetTween, page2Offset, 14 * (float)gameTime.ElapsedGameTime.TotalSeconds);


            }
            else if (state == "OUT")
            {
                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // moveSpeed / 2 is integer division (6 / 2 = 3), so the rows spread out at half
                // the rate they folded in.
                verticalSpacing = MathHelper.Lerp(verticalSpacing, 100, moveSpeed / 2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Set it to invisible only as soon as it's got into a sufficiently close location to the
                // start position.
                if (Math.Abs(position.Y - (startPos.Y)) < 0.1f)
                {
                    visible = false;
                }
            }
        }

        /// <summary>
        /// While "IN", each fixed step turns rotation by 0.09 rad. positionB and positionC are the
        /// points one unit from position in opposite directions, so the title's two layers orbit
        /// each other by a pixel.
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (state == "IN")
            {
                counter++;
                rotation += 0.09f;
                positionB = position + Vector2.Transform(new Vector2(0, 1), Matrix.CreateRotationZ(rotation));
                positionC = position + Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(rotation));
            }
        }

        public override void Draw()
        {
            base.Draw();
            // The two "@" markers sit at 5% and 95% of the width, and adding or subtracting sin
            // moves them in opposite directions so they pulse toward and away from the centre.
            Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(5) + sin, y + 57), Color.White, Align.Center, SPPKeys.Left, SPPInputProfiles.SinglePlayer);
            Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(95) - sin, y + 57), Color.White, Align.Center, SPPKeys.Right, SPPInputProfiles.SinglePlayer);
            int i = 0;
            string title = currentPage == 1 ? "OVERALL" : "BEST";
            // The title only appears once the screen is within 16 px of its resting height, so it
            // does not show while sliding.
            if (Math.Abs(position.Y - destination.Y) < 16)
            {
                // Both copies are centred on x + 128 using fontLarge's width, so the front and
                // back fonts line up. Their layer depths differ (+0.0001 and +0.0010) to keep a
                // fixed stacking order.
                SPPGraphics.DrawString(fontLarge, title, new Vector2(positionB.X + 128 - fontLarge.MeasureString(title).X / 2, positionB.Y - 30), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                SPPGraphics.DrawString(fontLargeBack, title, new Vector2(positionC.X + 128 - fontLarge.MeasureString(title).X / 2, positionC.Y - 30), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0010f);
            }
            
            foreach (string s in statTitles)
            {

                s.ToUpperInvariant();

                // Each label is drawn twice: white at depth 0.045, and a blue copy offset 1 px
                // right and down at depth 0.05.
                SPPGraphics.DrawString(font, s, new Vector2(page1OffsetTween + x, y + i * verticalSpacing), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, 0.045f);
                SPPGraphics.DrawString(font, s, new Vector2(page1OffsetTween + x + 1, y + 1 + i * verticalSpacing), new Color(64, 138, 208) * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.05f));
                i++;
            }

            // The fractions are scaled to whole percents by truncation, so 0.756 shows as 75.
            int percentageDone = (int)(Global.PercentageUnlocked * 100);
            int percentageTotal = (int)(Global.PercentageCompleted * 100);

            // Right-aligns the value. A value 40 px wide starts at x + 216 and ends at x + 256,
            // the same edge for every row.
            SPPGraphics.DrawString(font, Global.totalBlocksDestroyed.ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(Global.totalBlocksDestroyed.ToString()).X, y), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.totalCoinsCollected.ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(Global.totalCoinsCollected.ToString()).X, y + verticalSpacing), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.totalJewlsCollected.ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(Global.totalJewlsCollected.ToString()).X, y + verticalSpacing * 2), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.totalStarsCollected.ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(Global.totalStarsCollected.ToString()).X, y + verticalSpacing * 3), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.totalDeaths.ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(Global.totalDeaths.ToString()).X, y + verticalSpacing * 4), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, TimeFormat.formatTime((float)Global.totalTimePlayed).ToString(),
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(TimeFormat.formatTime((float)Global.totalTimePlayed)).X, y + verticalSpacing * 5), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, percentageDone.ToString() +"%",
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(percentageDone.ToString() + "%").X, y + verticalSpacing * 6), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, percentageTotal.ToString() + "%",
                new Vector2(page1OffsetTween + x + horizontalSpacing - font.MeasureString(percentageTotal.ToString() + "%").X, y + verticalSpacing * 7), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));

            // Resets the row counter so page two's labels start again at y.
            i = 0;
            foreach (string s in bestStatTitles)
            {
                s.ToUpperInvariant();
                SPPGraphics.DrawString(fontShadow, s, new Vector2(page2OffsetTween + x + 1, y + 1 + i * verticalSpacing), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.05f));
                i++;
            }


            // Largest entry in Global.bestJewelsEver. Starting from 0 means an empty collection,
            // or one with only non-positive entries, shows 0. It fills the third row on page two.
            int biggestJewelCombo = 0;
            foreach (int level in Global.bestJewelsEver)
            {
                if (level > biggestJewelCombo)
                    biggestJewelCombo = level;
            }
            SPPGraphics.DrawString(font, Global.bestBlocksEver.ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(Global.bestBlocksEver.ToString()).X, y), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.bestCoinsEver.ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(Global.bestCoinsEver.ToString()).X, y + verticalSpacing), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, biggestJewelCombo.ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(biggestJewelCombo.ToString()).X, y + verticalSpacing * 2), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, Global.bestStarsEver.ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(Global.bestStarsEver.ToString()).X, y + verticalSpacing * 3), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            // Global.bestComboEver fills row four, labelled "LARGEST COMBO".
            SPPGraphics.DrawString(font, Global.bestComboEver.ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(Global.bestComboEver.ToString()).X, y + verticalSpacing * 4), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
            SPPGraphics.DrawString(font, TimeFormat.formatTime(Global.bestPlaytimeEver).ToString(),
                new Vector2(page2OffsetTween + x + horizontalSpacing - font.MeasureString(TimeFormat.formatTime(Global.bestPlaytimeEver)).X, y + verticalSpacing * 5), Color.White * spriteAlpha, 0f, spriteOrigin, new Vector2(1f, 1f), spriteEffect, (0.045f));
        }
    }
}
