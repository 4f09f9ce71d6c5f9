/*
 * Runs the challenge-select menu: it slides a list of regular or special challenges onto the
 * screen, moves a pointing hand through the entries, and loads the chosen challenge level.
 * Heartbeat eases the panel toward its on-screen or off-screen spot and reads input only once the
 * main menu's messages are closed. FixedUpdate turns the small wobble of the title, and Draw lays
 * the entries out in two columns from the shared position, selection and row-spacing state. The
 * entry index 99 stands for the bottom row that flips between the two pages: the panel slides out,
 * switches page, and slides back in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu
{
    class ChallengesMenu : Thing
    {
        private SpriteFont font, fontLarge, fontLargeBack;
        private int currentSelection;
        /// <summary>
        /// Hand cursor drawn to the left of the selected entry.
        /// </summary>
        private Texture2D handSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");
        /// <summary>
        /// On-screen resting spot; the panel counts as settled once y is within 8 px of
        /// destination.Y.
        /// </summary>
        private Vector2 destination;
        private Vector2 startPos;
        /// <summary>
        /// wave is an angle in degrees that keeps growing; sinWave is the hand's left-right bob in
        /// pixels derived from it.
        /// </summary>
        private float wave;
        private float sinWave;
        /// <summary>
        /// Set after a level is confirmed so that further presses do nothing while the transition
        /// runs.
        /// </summary>
        private bool go;
        private SoundEffect blip;
        /// <summary>
        /// 0 shows Challenges and 1 shows SpecialChallenges; it also picks which arrays the
        /// selection bounds and unlocks come from.
        /// </summary>
        public int page;
        /// <summary>
        /// When true, sliding fully out turns the page and brings the panel back in rather than
        /// leaving it out.
        /// </summary>
        private bool flipPage;

        /// <summary>
        /// Recomputed every Heartbeat: true if any special challenge is unlocked, which adds the
        /// page-switch entry (index 99).
        /// </summary>
        private bool hasSpecial;

        /// <summary>
        /// Angle in radians for the title's wobble, advanced in FixedUpdate.
        /// </summary>
        private float rotation;

        /// <summary>
        /// How far below its destination the panel starts, and so where it hides when "OUT".
        /// </summary>
        private float outOffset = 210f;
        /// <summary>
        /// Ease rate; multiplied by frame seconds as a Lerp fraction, so at 60 fps each frame
        /// closes 6/60 = 10% of the remaining gap.
        /// </summary>
        private int moveSpeed = 6;
        /// <summary>
        /// Vertical spacing between entries; it eases to 12 when shown and back to 100 when hidden,
        /// so the list gathers in as it arrives.
        /// </summary>
        private float yDistance = 100f;

        public string state = "OUT";
        /// <summary>
        /// Shown in place of any challenge that is still locked.
        /// </summary>
        private string unknown = "?????";
        public ChallengesMenu()
        {
            // Setting DefaultCharacter makes the fonts draw '[' for any character they lack,
            // rather than throwing.
            blip = Main.content.Load<SoundEffect>("audio/menu_move");
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';
            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';
            camera = Global.CAMERAMENU;

            // x/y hold the resting spot, while position starts outOffset lower and is eased from
            // there; startPos keeps that lowered spot as the "OUT" target.
            x = Main.gameWidth / 4 - 69;
            y = Main.gameHeight / 4 + 16;
            destination = new Vector2(x, y);
            position.X = x;
            position.Y = y + outOffset;
            startPos = position;
        }

        public override void Init()
        {
            base.Init();
            go = false;
        }

        private void makeSelections()
        {
            // Backing out works only when settled; it hands control back by setting the main
            // menu's play menu and title to "IN", and clears flipPage so the slide-out ends on
            // page 0.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                if (System.Math.Abs(y - destination.Y) < 8)
                {
                    flipPage = false;
                    blip.Play(Global.sfxVolume, -0.5f, 0);
                    state = "OUT";

                    MainMenu.MainMenuScreen.playMenu.state = "IN";
                    MainMenu.MainMenuScreen.title.state = "IN";

                    go = false;
                }
                
            }

            // Kept so that wrapping runs only when this frame's keys actually moved the cursor.
            int lastSpot = currentSelection;

            #region Selections
            if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
            {
                blip.Play(Global.sfxVolume, -0.25f, 0);
                currentSelection--;
            }
            if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
            {
                blip.Play(Global.sfxVolume, -0.25f, 0);
                currentSelection++;
            }
            if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
            {
                blip.Play(Global.sfxVolume, -0.25f, 0);
                // Right and Left jump by 9 because entries 9 and up are drawn as a second column
                // beside entries 0–8.
                currentSelection += 9;

            }
            if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
            {
                blip.Play(Global.sfxVolume, -0.25f, 0);
                currentSelection -= 9;
            }

            if (lastSpot != currentSelection)
            {
                // Leaving the page-switch entry: Up (98) or Left (90) stay at or below 99 and wrap
                // to the last entry, while Down (100) or Right (108) wrap to entry 0.
                if (lastSpot == 99)
                {
                    currentSelection = (currentSelection <= 99) ? (page == 0 ? Challenges.challenges.Length - 1 : SpecialChallenges.challenges.Length - 1) : currentSelection = 0;

                }
                else if (currentSelection > (page == 0 ? Challenges.challenges.Length - 1 : SpecialChallenges.challenges.Length - 1))
                {
                    if (hasSpecial)
                    {
                        currentSelection = 99; 
                    }
                    else
                    {
                        currentSelection = 0;
                    }
                }
                // Going below 0 mirrors this: to the page-switch entry if it exists, otherwise to
                // the last entry.
                if (currentSelection < 0)
                {
                    if (hasSpecial)
                    {
                        currentSelection = 99;
                    }
                    else
                    {
                        currentSelection = (page == 0 ? Challenges.challenges.Length - 1 : SpecialChallenges.challenges.Length - 1);
                    }
                }
            }
            #endregion

            if (state == "IN" && go == false)
            {
                if (System.Math.Abs(y - destination.Y) < 8)
                {
                    if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
                    {
                        // Confirming the page-switch entry slides the panel out with flipPage set;
                        // Heartbeat then turns the page and slides it back in.
                        if (currentSelection == 99)
                        {
                            blip.Play(Global.sfxVolume, 0.25f, 0);
                            state = "OUT";
                            flipPage = true;
                            return;
                        }
                        // Locked entries ignore Confirm; only an unlocked challenge starts a
                        // level.
                        if ((page == 0 ? Challenges.challengesUnlocks[currentSelection] : SpecialChallenges.challengesUnlocks[currentSelection]))
                        {
                            blip.Play(Global.sfxVolume, 0.25f, 0);

                            Main.musicManager.fadeMusic();
                            // Regular challenge n becomes level 101 + n and special challenge n
                            // becomes level 200 + n; the index is also stored on the matching
                            // challenge class.
                            if (page == 0)
                            {
                                Global.currentLevel = 101 + currentSelection;
                                Challenges.currentChallenge = currentSelection;
                            }
                            else
                            {
                                Global.currentLevel = 200 + currentSelection;
                                SpecialChallenges.currentChallenge = currentSelection;
                            }
                            Main.level.addThing(new Transition(Global.loadCurrentLevel(), Transition.TransitionType.boxesFromTop));
                            // Latches input off so the transition is added only once.
                            go = true;
                        }
                    }
                }
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Recomputed each tick so that an unlock made elsewhere appears without rebuilding the
            // menu.
            hasSpecial = false;
            foreach (bool b in SpecialChallenges.challengesUnlocks)
            {
                if (b)
                {
                    hasSpecial = true;
                    break;
                }
            }

            if (state == "IN")
            {
                visible = true;
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Input is ignored while either main-menu message box is showing.
                if (MainMenuScreen.unlockMessage.state == "OUT" && MainMenuScreen.message.state == "OUT")
                {
                    makeSelections();
                }
                // The +120° phase offset shifts the hand's ±4 px bob; wave advances 8° per 1/60 s,
                // which is 480° per second.
                sinWave = (float)System.Math.Sin((wave + 120) * Utils.ToRad) * 4;
                wave += 8 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

                yDistance = MathHelper.Lerp(yDistance, 12, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            else if (state == "OUT")
            {
                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Row spacing spreads back out at half the arrival rate (3 × frame seconds).
                yDistance = MathHelper.Lerp(yDistance, 100, (moveSpeed / 2) * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Once the panel is far enough down, a pending page flip toggles the page and sets
                // "IN" again; otherwise the page resets to 0 for the next visit.
                if (position.Y > Main.GameHeight * 1.4)
                {
                    if (flipPage)
                    {
                        state = "IN";
                        if (page == 0)
                        {
                            page = 1;
                        }
                        else
                        {
                            page = 0;
                        }
                    }
                    else
                    {
                        page = 0;
                    }
                }
                // Hides the panel once its X matches the start X within 0.1 px.
                if (System.Math.Abs(position.X - startPos.X) < 0.1f)
                {
                    visible = false;
                }
            }
        }

        Vector2 positionB, positionC;
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (state == "IN")
            {
                // positionB and positionC sit 1 px from position on opposite sides of a circle
                // that turns 0.09 rad per fixed step, so the two title layers circle around each
                // other.
                positionB = position + Vector2.Transform(new Vector2(0, 1), Matrix.CreateRotationZ(rotation));
                positionC = position + Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(rotation));
                rotation += 0.09f;
            }
        }

        public override void Draw()
        {
            base.Draw();

            // The title appears only while the panel is settled; the two fonts are drawn at
            // slightly different layer depths so one layers over the other.
            if (System.Math.Abs(this.y - destination.Y) < 8)
            {
                SPPGraphics.DrawString
                    (
                        fontLarge,
                        "CHALLENGES",
                        new Vector2(positionB.X, -96 + positionB.Y),
                        Color.White, 0, Vector2.Zero, scale, 0, layer + 0.0001f
                    );

                SPPGraphics.DrawString
                    (
                        fontLargeBack,
                        "CHALLENGES",
                        new Vector2(positionC.X, -96 + positionC.Y),
                        Color.White, 0, Vector2.Zero, scale, 0, layer + 0.001f
                    );
            }


            float x;
            float y;

            if (page == 0)
            {
                int i = 0;
                foreach (string s in Challenges.challenges)
                {
                    if (Challenges.challengesUnlocks[i])
                    {
                        var color = Challenges.challengesCleared[i] ? Color.Yellow : Color.White;

                        var newS = s.ToUpperInvariant();

                        // Each entry is centred on the panel's x (truncated to whole pixels), and
                        // row i sits yDistance × i below a point 64 px above y.
                        x = ((int)this.x) - font.MeasureString(newS).X / 2;
                        y = ((int)this.y - 64) + (yDistance * i);

                        // Entries after index 8 move 128 px right and 108 px up; with the spacing
                        // settled at 12, entry 9 lands at 9 × 12 − 108 = 0, beside entry 0.
                        x += (i <= 8) ? 0 : 128;
                        y += (i <= 8) ? 0 : -108;

                        SPPGraphics.DrawString
                        (
                            font,
                            newS,
                            new Vector2(x, y),
                            color * spriteAlpha,
                            0,
                            spriteOrigin,
                            new Vector2(1, 1),
                            spriteEffect,
                            0.045f
                        );
                        // The hand is shown only once the panel has settled, 19 px left of the
                        // text and bobbing by sinWave.
                        if (currentSelection == i)
                        {
                            if (System.Math.Abs(this.y - destination.Y) < 8)
                            {
                                DrawSprite(
                                    handSprite,
                                    (int)x - 19 - (int)sinWave,
                                    (int)y - 4,
                                    1f, 0, 1, 0.2f, 1, 1, 1);
                            }
                        }
                    }
                    else
                    {
                        // A locked entry keeps its slot and layout but shows "?????" in white, and
                        // it can still be selected.
                        x = ((int)this.x) - font.MeasureString(unknown).X / 2;
                        y = ((int)this.y - 64) + (yDistance * i);

                        x += (i <= 8) ? 0 : 128;
                        y += (i <= 8) ? 0 : -108;

                        SPPGraphics.DrawString
                        (
                            font,
                            unknown,
                            new Vector2(x, y),
                            Color.White * spriteAlpha,
                            0,
                            spriteOrigin,
                            new Vector2(1, 1),
                            spriteEffect,
                            0.045f
                        );
                        if (currentSelection == i)
                        {
                            if (System.Math.Abs(this.y - destination.Y) < 8)
                            {
                                DrawSprite(
                                    handSprite,
                                    (int)x - 19 - (int)sinWave,
                                    (int)y - 4,
                                    1f, 0, 1, 0.2f, 1, 1, 1);
                            }
                        }
                    }
                    i++;
                }
                // The page-switch row sits in row 10, below the first column's rows 0–8; with
                // spacing 12 that is 120 − 64 = 56 px below the panel's y.
                if (hasSpecial) 
                {
                    y = ((int)this.y - 64) + (yDistance * 10);
                    Main.DrawFormattedText(font, "CHALLENGE HERO", new Vector2(Main.PercentW(50), y), Color.White * spriteAlpha, Align.Center);
                    if (currentSelection == 99)
                    {
                        if (System.Math.Abs(this.y - destination.Y) < 8)
                        {
                            DrawSprite(
                                handSprite,
                                Main.PercentW(22) + 1 - (int)sinWave,
                                (int)y - 10,
                                1f, 0, 1, 0.2f, 1, 1, 1);
                        }
                    }
                }
            }
            else
            {
                int i = 0;
                foreach (string s in SpecialChallenges.challenges)
                {
                    if (SpecialChallenges.challengesUnlocks[i])
                    {
                        var color = SpecialChallenges.challengesCleared[i] ? Color.Yellow : Color.White;

                        var newS = s.ToUpperInvariant();

                        x = ((int)this.x) - font.MeasureString(newS).X / 2;
                        y = ((int)this.y - 64) + (yDistance * i);

                        // The special page shifts every entry 67 px right, and entries after index
                        // 8 also move up 108 px with no column shift.
                        x += 67;
                        y += (i <= 8) ? 0 : -108;

                        SPPGraphics.DrawString
                        (
                            font,
                            newS,
                            new Vector2(x, y),
                            color * spriteAlpha,
                            0,
                            spriteOrigin,
                            new Vector2(1, 1),
                            spriteEffect,
                            0.045f
                        );
                        if (currentSelection == i)
                        {
                            if (System.Math.Abs(this.y - destination.Y) < 8)
                            {
                                DrawSprite(
                                    handSprite,
                                    (int)x - 19 - (int)sinWave,
                                    (int)y - 4,
                                    1f, 0, 1, 0.2f, 1, 1, 1);
                            }
                        }
                    }
                    else
                    {
                        x = ((int)this.x) - font.MeasureString(unknown).X / 2;
                        y = ((int)this.y - 64) + (yDistance * i);

                        x += 67;
                        y += (i <= 8) ? 0 : -108;

                        SPPGraphics.DrawString
                        (
                            font,
                            unknown,
                            new Vector2(x, y),
                            Color.White * spriteAlpha,
                            0,
                            spriteOrigin,
                            new Vector2(1, 1),
                            spriteEffect,
                            0.045f
                        );
                        if (currentSelection == i)
                        {
                            if (System.Math.Abs(this.y - destination.Y) < 8)
                            {
                                DrawSprite(
                                    handSprite,
                                    (int)x - 19 - (int)sinWave,
                                    (int)y - 4,
                                    1f, 0, 1, 0.2f, 1, 1, 1);
                            }
                        }
                    }
                    i++;
                }
                // On the special page the return row is always drawn, labelled for the regular
                // list, with the hand placed at 30% of the screen width rather than 22%.
                y = ((int)this.y - 64) + (yDistance * 10);
                Main.DrawFormattedText(font, "CHALLENGES", new Vector2(Main.PercentW(50), y), Color.White * spriteAlpha, Align.Center);
                if (currentSelection == 99)
                {
                    if (System.Math.Abs(this.y - destination.Y) < 8)
                    {
                        DrawSprite(
                            handSprite,
                            Main.PercentW(30) + 3 - (int)sinWave,
                            ((int)y) - 10,
                            1f, 0, 1, 0.2f, 1, 1, 1);
                    }
                }
            }
        }
    }
}
