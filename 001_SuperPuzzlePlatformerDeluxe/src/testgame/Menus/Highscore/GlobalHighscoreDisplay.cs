/*
 * Shows a ten-row page of a leaderboard for the current level, fetched through SteamAPICLI, on a
 * panel that slides in from the left of the menu camera. The constructor requests the first page,
 * and Init settles the score to submit from the level's stored best. Heartbeat polls the download,
 * uploads that score once per panel, and copies the ten entries into parallel arrays. It then
 * waits for the upload to report completion before Draw shows any rows. While state is "IN", input
 * switches between the global and friends boards and pages through them; each change clears the
 * arrays and restarts the load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    class GlobalHighscoreDisplay : Thing
    {

        /// <summary>
        /// Setting DefaultCharacter to '[' makes both fonts draw that glyph for characters they
        /// lack, so a player name with unsupported letters doesn't make drawing throw.
        /// </summary>
        public GlobalHighscoreDisplay()
            : base(0, 0, null, 0, 0)
        {
            // Starts loading the first ten global entries as soon as the panel is built. If this
            // request fails, loadRequested stays false and Draw shows the failure message.
            loadRequested = SteamAPICLI.LoadLeaderboard(Highscores.levels[Global.currentLevel - 1], _type, 0, 10); //load global leaderboard for current Level

            sprite = Main.content.Load<Texture2D>("Menus/HighScore/Boarder");
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            fontShadow = Main.content.Load<SpriteFont>("font_SuperNewShadow");
            fontShadow.DefaultCharacter = '[';

            position.X = Main.gameWidth / 4 - 100;
            position.Y = Main.gameHeight / 4 - 80;

            spriteOffset.X -= 80;
            spriteOffset.Y -= 40;

            // startPos records the resting spot, for example X = 1280 / 4 - 100 = 220 for a
            // 1280-wide game. It must be taken before the 650 shift below, which makes the first
            // "IN" slide enter from the left.
            startPos = position;

            camera = Global.CAMERAMENU;

            layer = 0.05f;

            position.X -= 650;
        }

        /// <summary>
        /// Row layout in pixels: rows start scoresOffsetY below the panel top and sit
        /// verticalSpacing apart, scaled in Draw by the cube of the menu camera's Y scale.
        /// </summary>
        int verticalSpacing = 13;
        int scoresOffsetY = 18;

        /// <summary>
        /// Set from outside to "IN" or "OUT"; any value other than "IN" sends the panel toward
        /// outPos.
        /// </summary>
        public string state = "OUT";

        public int outPos = -550;

        /// <summary>
        /// loadStage steps through 0 (waiting for the download), 1 (entries read, waiting for the
        /// upload to finish) and 2 (rows can be drawn).
        /// </summary>
        bool loadRequested = false;
        int loadStage = 0;

        /// <summary>
        /// Parallel arrays indexed by row 0–9 of the current page; Draw shows an empty name as
        /// EMPTY and a score of -1 as blank.
        /// </summary>
        string[] names = new string[10] { "", "", "", "", "", "", "", "", "", "" };
        int[] scores = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        int[] outfits = new int[10] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

        int yourRank = -1;

        /// <summary>
        /// Board kind passed to LoadLeaderboard, toggled between "global" and "friends" by the
        /// Special key.
        /// </summary>
        string _type = "global";

        SpriteFont font;
        SpriteFont fontShadow;

        Vector2 startPos;

        /// <summary>
        /// Picks the score to upload. For levels 1 to 8, the stored best in column 0 of that
        /// level's row of localGlobalHighscores is raised to Global.SCORE if the run beat it, and
        /// score takes that best. For example, a stored 900 and a run of 750 leaves 900 and uploads
        /// 900. For any other level, score keeps its default of 0.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (Global.currentLevel == 1)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[0, 0])
                {
                    Highscores.localGlobalHighscores[0, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[0, 0];
            }

            if (Global.currentLevel == 2)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[1, 0])
                {
                    Highscores.localGlobalHighscores[1, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[1, 0];
            }

            if (Global.currentLevel == 3)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[2, 0])
                {
                    Highscores.localGlobalHighscores[2, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[2, 0];
            }

            if (Global.currentLevel == 4)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[3, 0])
                {
                    Highscores.localGlobalHighscores[3, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[3, 0];
            }

            if (Global.currentLevel == 5)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[4, 0])
                {
                    Highscores.localGlobalHighscores[4, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[4, 0];
            }

            if (Global.currentLevel == 6)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[5, 0])
                {
                    Highscores.localGlobalHighscores[5, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[5, 0];
            }

            if (Global.currentLevel == 7)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[6, 0])
                {
                    Highscores.localGlobalHighscores[6, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[6, 0];
            }

            if (Global.currentLevel == 8)
            {
                if (Global.SCORE > Highscores.localGlobalHighscores[7, 0])
                {
                    Highscores.localGlobalHighscores[7, 0] = Global.SCORE;
                }

                score = Highscores.localGlobalHighscores[7, 0];
            }
        }

        /// <summary>
        /// uploaded turns true after the first UploadScore call that returns true, so later page or
        /// board reloads fetch entries without submitting again.
        /// </summary>
        bool uploaded = false;
        int score;
        /// <summary>
        /// Clears the rows and drops back to loadStage 0 so Heartbeat polls again, then requests
        /// page listOffset. The range starts at p + listOffset * 10 and ends ten higher, where p is
        /// 1 on every page after the first: page 0 asks for 0 to 10, and page 2 asks for 21 to 31.
        /// </summary>
        public void refreshHighscoreBoard()
        {
            for (int i = 0; i <= 9; i++)
            {
                names[i] = "";
                scores[i] = 0;
                outfits[i] = -1;
            }
            loadStage = 0;

            int p = listOffset > 0 ? 1 : 0;

            loadRequested = SteamAPICLI.LoadLeaderboard(Highscores.levels[Global.currentLevel - 1], _type, p + listOffset * 10, 10 + p + listOffset * 10); //load global leaderboard for current Level
        }

        int listOffset = 0;

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Stage 0 waits until SteamAPICLI reports this level's board downloaded, then fills
            // all ten rows in the same frame.
            if (loadStage == 0)
            {
                if (SteamAPICLI.DownloadedLeaderboard(Highscores.levels[Global.currentLevel - 1]))
                {
                    loadStage = 1;

                    // A false return from UploadScore leaves uploaded false, so the next completed
                    // download tries the upload again.
                    if (!uploaded)

                        uploaded = SteamAPICLI.UploadScore(Highscores.levels[Global.currentLevel - 1], score, (int)Global.currentPlayTime); //upload your score

                    for (int i = 0; i <= 9; i++)
                    {
                        names[i] = SteamAPICLI.GetLeaderboardEntryName(Highscores.levels[Global.currentLevel - 1], i);
                        scores[i] = SteamAPICLI.GetLeaderboardEntryScore(Highscores.levels[Global.currentLevel - 1], i);
                        outfits[i] = SteamAPICLI.GetLeaderboardEntryDetails(Highscores.levels[Global.currentLevel - 1], i);
                    }
                }
            }

            // Stage 1 waits on UploadScoreComplete after every reload, not only the first, and
            // Draw keeps showing the loading text until it passes.
            if (loadStage == 1)
            {
                if (SteamAPICLI.UploadScoreComplete())
                {
                    loadStage = 2;
                }
            }

            if (state == "IN")
            {
                // Eases toward startPos.X by a frame-time fraction. At 60 frames per second the
                // factor is about 0.0167 * 10 = 0.167, so each frame closes roughly a sixth of the
                // remaining gap.
                position.X = MathHelper.Lerp(position.X, startPos.X, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);

                if (SPPInput.CheckPressed(SPPKeys.Special, SPPInputProfiles.SinglePlayer))
                {
                    _type = (_type == "global" ? "friends" : "global");
                    refreshHighscoreBoard();
                }

                // Copies the board kind into the static _typeRef so other code can read it without
                // a reference to this panel.
                _typeRef = _type;

                if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
                {
                    listOffset += 1;
                    refreshHighscoreBoard();
                }
                else if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
                {
                    listOffset -= 1;
                    refreshHighscoreBoard();
                }

                // Pages run 0 to 99, reaching ranks 1 to 1000, and wrap. Up from page 0 lands on
                // 99 and Down from 99 lands on 0, each wrap issuing a second refresh in the same
                // frame with the corrected offset.
                if (listOffset < 0)
                {
                    listOffset = 99;
                    refreshHighscoreBoard();
                }
                if (listOffset > 99)
                {
                    listOffset = 0;
                    refreshHighscoreBoard();
                }
            }
            else
            {
                position.X = MathHelper.Lerp(position.X, outPos, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);
            }

            // Hides the panel while the menu camera's Y scale is below 0.05, which also skips all
            // text in Draw.
            if (Main.cameraMenu.ScaleY < 0.05f)
                visible = false;
            else
                visible = true;
        }

        public static string _typeRef;

        public string Truncate(string value, int maxLength)
        {
            if (value.Length > maxLength)
            {
                return value.Substring(0, maxLength);
            }
            return value;
        }

        public override void Draw()
        {
            base.Draw();

            if (visible)
            {
                Color winColor = Color.White;

                if (loadStage == 2)
                {
                    // Each row is drawn with fontShadow only, one pixel right and down. The rank
                    // is centred on X + 16, the name starts at X + 36, and the score is
                    // right-aligned at X + 196.
                    for (int i = 0; i <= 9; i++)
                    {
                        string name = names[i].ToUpperInvariant();
                        string score = scores[i].ToString();
                        // Ranks continue across pages: row i = 3 on page 2 shows 3 + 1 + 20, which
                        // is "24.".
                        string rank = (i + 1 + (listOffset * 10)).ToString() + ".";

                        if (name == "")
                            name = "EMPTY";
                        if (score == "-1")
                            score = "";

                        string username = SteamAPICLI.GetUsername().ToUpperInvariant();

                        winColor = Color.White;

                        // A row is highlighted when its uppercased name equals GetUsername's and
                        // its score equals this run's Global.SCORE. ChooseInt's result, taken
                        // again every frame, picks pink, blue or green-yellow for 1, 2 or 3; any
                        // other value keeps white.
                        if (username == name && scores[i] == Global.SCORE)
                        {
                            int col = global::zaltazo.AC.ChooseInt(3, 1, 2);

                            if (col == 1)
                                winColor = Color.HotPink;
                            if (col == 2)
                                winColor = Color.LightBlue;
                            if (col == 3)
                                winColor = Color.GreenYellow;
                        }

                        // Keeps name and score within 18 characters: a five-digit score leaves 13
                        // characters for the name.
                        name = Truncate(name, 18 - score.Length);

                        int outfit = outfits[i];

                            // Row Y is scoresOffsetY + 1 + i * 13 * ScaleY³. At full scale, row i
                            // = 3 sits 58 pixels below the panel top, and rows close up as the
                            // menu camera shrinks.
                            SPPGraphics.DrawString(fontShadow, rank, new Vector2((position.X - font.MeasureString(rank).X / 2) + 16 + 1, position.Y + scoresOffsetY + 1 + i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY), winColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0005f);
                            SPPGraphics.DrawString(fontShadow, name, new Vector2(position.X + 36 + 1, position.Y + scoresOffsetY + 1 + i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY), winColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0005f);
                            SPPGraphics.DrawString(fontShadow, score, new Vector2(position.X - font.MeasureString(score).X + 196 + 1, position.Y + scoresOffsetY + 1 + i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY), winColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0005f);
                    }
                }
                else
                {
                    // loadRequested is false only when the latest LoadLeaderboard call returned
                    // false; otherwise the loading text stays until loadStage reaches 2.
                    if (loadRequested == false)
                    {
                        SPPGraphics.DrawString(font, "     UNABLE TO LOAD \n GLOBAL HIGHSCORES", new Vector2(position.X + 32, position.Y + 70), winColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                    }
                    else
                    {
                        SPPGraphics.DrawString(font, "LOADING GLOBAL HIGHSCORES", new Vector2(position.X + 8, position.Y + 80), winColor * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                    }
                }

            }
        }
    }
}
