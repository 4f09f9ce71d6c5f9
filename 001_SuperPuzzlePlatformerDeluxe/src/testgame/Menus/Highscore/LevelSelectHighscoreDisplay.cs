/*
 * Shows a level's ten local highscores in a panel that slides in from the right, and beside it an
 * optional page of online leaderboard entries. getHighscores picks the local table and sets state
 * to "IN". Heartbeat then eases the panel toward its start position, reads input that opens or
 * closes the online panel, switches between global and friends lists and pages through them, and
 * polls for the requested download. Draw renders both columns from the shared static table and
 * from the arrays Heartbeat copied entries into. A one-shot waitTimer starts MarqueeTimer, whose
 * ticks drive the name reveal and dot leaders. Cancel sets state to "OUT", after which the panel
 * eases to outPos and hides.
 */
using System;
using System.Linq;

using System.Xml.Serialization;

using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


using Nuclex.Input;

using System.IO.IsolatedStorage;


using SuperPuzzlePlatformerDeluxe.zaltazo;

using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    class LevelSelectHighscoreDisplay : Thing
    {
        string[] letters = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };


        Texture2D leftArrow = Main.content.Load<Texture2D>("Menus/LeftArrow");
        Texture2D rightArrow = Main.content.Load<Texture2D>("Menus/RightArrow");

        public string text = "default";

        public string titleText = "";
        public string scoreText = "";

        int level = 1;

        /// <summary>
        /// Hold the current online page's ten entries; Draw shows an empty name as "EMPTY" and a
        /// score of -1 as blank, so these start values draw as empty rows.
        /// </summary>
        string[] names = { "", "", "", "", "", "", "", "", "", "" };
        int[] scores = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        int[] outfits = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

        SpriteFont font;
        SpriteFont fontLarge;


        bool goAway = false;

        private int highestScore = 0;
        private int highestScoreParse = 0;
        private bool load = false;
        /// <summary>
        /// Static, so every instance shares one table; rows 0-9 hold name text in column 0, score
        /// text in column 1 and the outfit value passed to CharacterAvatar in column 2.
        /// </summary>
        public static string[,] highscores;

        bool pressEnterVisible = false;
        string enterName = "";
        int currentLetterPos = 0;
        /// <summary>
        /// Heartbeat treats only "IN" as shown; any other value takes the sliding-out branch.
        /// </summary>
        public string state = "OUT";

        public int outPos = 800;

        /// <summary>
        /// Rises by one per marquee tick up to 22 and sets how far the dot leaders reach between
        /// each local name and its score.
        /// </summary>
        int dotCounter = 0;

        private int verticalSpacing = 13;


        ACTimer MarqueeTimer = new ACTimer();

        /// <summary>
        /// Starts at 10 and drops by one per marquee tick to 0; Draw skips this many leading
        /// characters of each local name, so names fill in from the right.
        /// </summary>
        int marqueePos = 10;

        ACTimer blinkTimer = new ACTimer();
        ACTimer blink2Timer = new ACTimer();

        Texture2D _sprite = Main.content.Load<Texture2D>("Menus/HighScore/HighscoreCharacterSheet");

        float wave = 0;
        float sin = 0;

        Vector2 startPos;

        Texture2D backSprite;

        ACTimer waitTimer = new ACTimer();


        /// <summary>
        /// globalScoresOffset eases toward targetOffset, which is -offsetAmount while the online
        /// panel is open; that shifts the whole board 350 left so the online column, drawn at
        /// position.X + offsetAmount, comes into view.
        /// </summary>
        float targetOffset = 0;
        float globalScoresOffset = 0;

        bool loadRequested = false;
        public bool showGlobal = false;

        /// <summary>
        /// 0 while polling for a download, 1 for the single Heartbeat that copied entries, 2 once
        /// Draw may show them.
        /// </summary>
        int loadStage = 0;

        /// <summary>
        /// Zero-based page of the online list, kept in 0 to 99 by the wrap checks in Heartbeat.
        /// </summary>
        int listOffset = 0;
        int scoresOffsetY = 18;


        int offsetAmount = 350;

        /// <summary>
        /// Passed to LoadLeaderboard as the list kind; toggled between "global" and "friends", and
        /// reset to "global" every Heartbeat while the panel is out.
        /// </summary>
        public string _type = "global";
        SpriteFont fontShadow;


        public LevelSelectHighscoreDisplay()
            : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Menus/HighScore/Boarder");
            font = Main.content.Load<SpriteFont>("font_SuperNew");

            // Characters the font lacks are drawn as '[' instead of making SpriteFont throw, which
            // matters for online names that may hold any character.
            font.DefaultCharacter = '[';

            fontShadow = Main.content.Load<SpriteFont>("font_SuperNewShadow");
            fontShadow.DefaultCharacter = '[';

            fontLarge = Main.content.Load<SpriteFont>("font_Score_small_map_white");
            fontLarge.DefaultCharacter = '[';

            backSprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");

            position.X = Main.gameWidth / 4 - 100;
            position.Y = Main.gameHeight / 4 - 80;

            spriteOffset.X -= 80;
            spriteOffset.Y -= 40;


            AddAnimation("default", 0, new int[] { 0, 1, 2, 3, 4 });

            camera = Global.CAMERAMENU;

            visible = false;



            // Kept so Heartbeat has a fixed home position to ease back to, since position.X itself
            // is animated.
            startPos = position;

            x = outPos;


            if (!Global.isUsingJoystick)
            {
                titleText = "PRESS ENTER";
            }
            else
            {
                titleText = "PRESS START";
            }

            scoreText = "HIGHSCORES";


            // Delays the marquee: go starts MarqueeTimer on this timer's first tick and then
            // disables and stops this one.
            waitTimer.Interval = 500;
            waitTimer.Enabled = true;
            waitTimer.Elapsed += new TickEventHandler(go);

            layer = 0.03f;
        }
        /// <summary>
        /// loadRequested keeps the result of the request; while loadStage is not 2, Draw shows
        /// "UNABLE TO LOAD" when it is false and "LOADING" when it is true.
        /// </summary>
        private void refreshHighscoreBoard()
        {

            loadStage = 0;
            int added = 0;
            if (listOffset > 0)
            {
                added = 1;
            }

            // Requests ten entries per page. With listOffset 0 the range is 0 to 10; from page 1
            // on, both ends shift up by one, so page 2 asks for 21 to 31. Resetting loadStage first
            // makes Heartbeat poll for the new download.
            loadRequested = SteamAPICLI.LoadLeaderboard(Highscores.levels[level - 1], _type, added + listOffset * 10, 10 + added + listOffset * 10);
        }

        private void go(object sender, EventArgs e)
        {
            MarqueeTimer.Interval = 90;
            MarqueeTimer.Enabled = true;
            MarqueeTimer.Elapsed += new TickEventHandler(MarqueeUpdate);

            waitTimer.Enabled = false;
            waitTimer.Stop();
        }

        /// <summary>
        /// Picks the local table for Global.currentLevel 1 to 7; any other value leaves the static
        /// table as it was before. One avatar is added per row at y = 16 + 13 * i, so row 3 sits at
        /// 55.
        /// </summary>
        public override void Init()
        {
            base.Init();

            visible = true;

            if (Global.currentLevel == 1)
            {
                highscores = Highscores.level1;
            }

            if (Global.currentLevel == 2)
            {
                highscores = Highscores.level2;
            }
            if (Global.currentLevel == 3)
            {
                highscores = Highscores.level3;
            }
            if (Global.currentLevel == 4)
            {
                highscores = Highscores.level4;
            }
            if (Global.currentLevel == 5)
            {
                highscores = Highscores.level5;
            }
            if (Global.currentLevel == 6)
            {
                highscores = Highscores.level6;
            }
            if (Global.currentLevel == 7)
            {
                highscores = Highscores.level7;
            }



            for (int i = 0; i <= 9; i++)
            {
                Main.level.addThing(new CharacterAvatar(highscores[i, 2], 30, 16 + 13 * i, this));
            }
            font.DefaultCharacter = '[';
        }

        /// <summary>
        /// Maps the current player type to a lowercase outfit name, falling back to "cape" for
        /// types not listed.
        /// </summary>
        private string currentCharacter()
        {
            if (Global.currentPlayerType == Player.playerTypes.Cape)
            {
                return "cape";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Ninja)
            {
                return "ninja";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Jumpjet)
            {
                return "jetpack";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Fighter)
            {
                return "fighter";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Rocket)
            {
                return "rocket";
            }
            else if (Global.currentPlayerType == Player.playerTypes.DuelWield)
            {
                return "duelwield";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Laser)
            {
                return "laser";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Red)
            {
                return "red";
            }
            else if (Global.currentPlayerType == Player.playerTypes.Astro)
            {
                return "red";
            }
            else
            {
                return "cape";
            }
        }

        /// <summary>
        /// Runs on each MarqueeTimer tick; both counters stop at their limits, 0 and 22, so the
        /// animation settles rather than wrapping.
        /// </summary>
        private void MarqueeUpdate(object sender, EventArgs e)
        {
            marqueePos = marqueePos <= 0 ? marqueePos : marqueePos - 1;
            if (dotCounter < 22)
            {
                dotCounter++;
            }

        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (state == "IN")
            {
                visible = true;
                // Lerp with t = elapsed seconds * 10 closes a fixed share of the gap each frame,
                // about a sixth at 60 frames per second. The target includes globalScoresOffset,
                // so opening the online panel slides the whole board.
                position.X = MathHelper.Lerp(position.X, ((startPos.X) + globalScoresOffset), (float)gameTime.ElapsedGameTime.TotalSeconds * 10);

                // Amplitude 3 makes the arrow hint in Draw bob three units either side.
                sin = (float)Math.Sin(wave) * 3;
                wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 10;


                globalScoresOffset = MathHelper.Lerp(globalScoresOffset, targetOffset, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);

                // Resetting page, panel and both offsets means the next time the board comes in,
                // it starts at page 0 with the local table in place.
                if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
                {
                    state = "OUT";
                    listOffset = 0;
                    showGlobal = false;
                    globalScoresOffset = 0;
                    targetOffset = 0;
                }


                // Special only acts while the online panel is open; it flips the list kind and
                // fetches page 0 of the new list.
                if (SPPInput.CheckPressed(SPPKeys.Special, SPPInputProfiles.SinglePlayer) && showGlobal == true)
                {
                    _type = (_type == "global") ? "friends" : "global";
                    listOffset = 0;
                    refreshHighscoreBoard();
                }


                // Left and Right both toggle the panel. Opening fetches the current page and
                // targets -offsetAmount; closing only retargets 0 and leaves the arrays and
                // loadStage as they are.
                if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer) || SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                {
                    if (showGlobal == false)
                    {
                        showGlobal = true;
                        refreshHighscoreBoard();
                        targetOffset = -offsetAmount;
                    }
                    else
                    {
                        showGlobal = false;
                        targetOffset = 0;
                    }

                }


                if (showGlobal)
                {
                    if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
                    {

                        // Down moves to the next page and Up to the previous one, each sending a
                        // new request at once.
                        listOffset += 1;
                        refreshHighscoreBoard();
                    }
                    else if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
                    {
                        listOffset -= 1;
                        refreshHighscoreBoard();
                    }
                    // Up from page 0 gives -1 and becomes 99, and Down from 99 gives 100 and
                    // becomes 0; the request above used the out-of-range page, so these branches
                    // request again with the wrapped one.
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

                    // loadStage tracks the online fetch: 0 means still polling, 1 means entries were
                    // just copied, 2 means Draw may show them. Each refresh puts it back to 0.
                    if (loadStage == 0)
                    {
                        // Copies rows 0 to 9 of the downloaded board as soon as it reports ready,
                        // along with each entry's details value used as its outfit.
                        if (SteamAPICLI.DownloadedLeaderboard(Highscores.levels[level - 1]) == true)
                        {
                            loadStage = 1;

                            for (int i = 0; i <= 9; i++)
                            {

                                names[i] = SteamAPICLI.GetLeaderboardEntryName(Highscores.levels[level - 1], i);
                                scores[i] = SteamAPICLI.GetLeaderboardEntryScore(Highscores.levels[level - 1], i);
                                outfits[i] = SteamAPICLI.GetLeaderboardEntryDetails(Highscores.levels[level - 1], i);
                            }
                        }
                    }
                    // Stage 1 lasts one Heartbeat; returning here ends the call, and Draw may show
                    // the entries from stage 2 on.
                    if (loadStage == 1)
                    {
                        loadStage = 2;
                        return;
                    }
                }
            }
            else
            {
                // Eases to outPos at the same rate as sliding in, then hides once within 0.1 so
                // Draw stops rendering.
                position.X = MathHelper.Lerp(position.X, outPos, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);
                if (Math.Abs(position.X - outPos) < 0.1f)
                {
                    visible = false;
                }
                _type = "global";
            }
        }

        /// <summary>
        /// Only switches "OUT" to "IN", so calling it while shown changes the level without
        /// restarting the slide. level is 1-based: level 1 reads Highscores.levels[0] in the online
        /// calls. Each call adds ten more avatars.
        /// </summary>
        public void getHighscores(int _level)
        {


            if (state == "OUT")
            {
                state = "IN";
            }

            level = _level;

            if (_level == 1)
            {
                highscores = Highscores.level1;
            }

            if (_level == 2)
            {
                highscores = Highscores.level2;
            }
            if (_level == 3)
            {
                highscores = Highscores.level3;
            }
            if (_level == 4)
            {
                highscores = Highscores.level4;
            }
            if (_level == 5)
            {
                highscores = Highscores.level5;
            }
            if (_level == 6)
            {
                highscores = Highscores.level6;
            }
            if (_level == 7)
            {
                highscores = Highscores.level7;
            }

            for (int i = 0; i <= 9; i++)
            {
                Main.level.addThing(new CharacterAvatar(highscores[i, 2], 30, 16 + 13 * i, this));

            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

        }

        /// <summary>
        /// Keeps the first maxLength characters; a value no longer than maxLength comes back as it
        /// is.
        /// </summary>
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
                Color col = Color.White;

                int i = 0;

                if (showGlobal)
                {
                    if (loadStage == 2)
                    {
                        for (i = 0; i <= 9; i++)
                        {
                            // Upper-cased so it can be compared with the upper-cased username
                            // below.
                            string name = names[i].ToUpperInvariant();
                            string score = scores[i].ToString();

                            // Rank counts across pages: i = 4 on page 2 gives (4 + 1) + 2 * 10 =
                            // "25.".
                            string num = ((i + 1) + (listOffset * 10)).ToString() + ".";
                            if (name == "")
                            {
                                name = "EMPTY";
                            }
                            if (score == "-1")
                            {
                                score = "";
                            }

                            string playerName = SteamAPICLI.GetUsername().ToUpperInvariant();
                            col = Color.White;
                            if (playerName == name)
                            {
                                // The player's own row is coloured hot pink, light blue or
                                // green-yellow according to a value drawn again each frame; other
                                // rows stay white.
                                var s = global::zaltazo.AC.ChooseInt(3, 1, 2);
                                if (s == 1)
                                {
                                    col = Color.HotPink;
                                }
                                else if (s == 2)
                                {
                                    col = Color.LightBlue;
                                }
                                else if (s == 3)
                                {
                                    col = Color.GreenYellow;
                                }
                            }

                            // Keeps name plus score within 18 characters: a five-digit score
                            // leaves 13 for the name.
                            name = Truncate(name, 18 - score.Length);

                            int outfit = outfits[i];

                            // Each row sits at position.Y + 18 + 1 + i * 13 * ScaleY cubed, so at
                            // scale 1 row 2 is 45 below the panel top. The rank is centred on X +
                            // 17, the name starts at X + 37 and the score is right-aligned to X +
                            // 197, with X = position.X + offsetAmount.
                            SPPGraphics.DrawString(fontShadow, num, new Vector2(((position.X + offsetAmount) - (font.MeasureString(num).X / 2.0f)) + 16 + 1, (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);

                            SPPGraphics.DrawString(fontShadow, name, new Vector2(((position.X + offsetAmount) + 36 + 1), (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);

                            SPPGraphics.DrawString(fontShadow, score, new Vector2((((position.X + offsetAmount) - font.MeasureString(score).X) + 196 + 1), (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);
                        }
                    }
                    else if (loadRequested == false)
                    {
                        // Reached when the last request returned false and no page is ready to
                        // show.
                        SPPGraphics.DrawString(font, "     UNABLE TO LOAD \n GLOBAL HIGHSCORES", new Vector2((position.X + offsetAmount) + 32, (position.Y + 70)), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.001f);

                    }
                    else
                    {
                        SPPGraphics.DrawString(font, "LOADING GLOBAL HIGHSCORES", new Vector2((position.X + offsetAmount) + 8, (position.Y + 80)), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.001f);

                    }
                }




                for (i = 0; i <= 9; i++)
                {
                    // The local table holds text, so scores are drawn as stored rather than
                    // formatted here.
                    string name = highscores[i, 0].ToUpperInvariant();
                    string score = highscores[i, 1].ToUpperInvariant();

                    string num = (i + 1) + ".";

                    string outfit = highscores[i, 2];

                    string dots = "";

                    // Adds one dot per step from name length up to dotCounter minus score length,
                    // inclusive. A 5-letter name and a 4-digit score with dotCounter 22 give j = 5
                    // to 18, so 14 dots; a name and score longer than that get none.
                    for (int j = name.Length; j <= (dotCounter - score.Length); j++)
                    {
                        dots += ".";
                    }

                    // The dots start where the name ends, at X + 60 plus the measured name width,
                    // and use a fixed blue rather than the row colour.
                    SPPGraphics.DrawString(fontShadow, dots, new Vector2(position.X + 60 + font.MeasureString(name).X, (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), Color.FromNonPremultiplied(64, 138, 208, 255) * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);



                    SPPGraphics.DrawString(fontShadow, num, new Vector2((position.X - (font.MeasureString(num).X / 2.0f)) + 16 + 1, (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);


                    // Drops the first marqueePos characters, capped at the name length so
                    // Substring never runs past the end: "ABCDE" with marqueePos 3 shows "DE".
                    SPPGraphics.DrawString(fontShadow, name.Substring(Math.Min(marqueePos, (name.Length))), new Vector2(((position.X) + 59 + 1), (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);

                    SPPGraphics.DrawString(fontShadow, score, new Vector2((((position.X) - font.MeasureString(score).X) + 196 + 1), (position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * (Main.cameraMenu.ScaleY) * (Main.cameraMenu.ScaleY)))), col * spriteAlpha, 0.0f, spriteOrigin, new Vector2((scaleXY.X * scale * Main.cameraMenu.ScaleX), (scaleXY.Y * scale * Main.cameraMenu.ScaleY)), spriteEffect, layer - 0.0005f);
                }

                if (state == "IN")
                {
                    // The arrow hint only appears once the slide has nearly settled, within 4
                    // units. It points left to close the online panel or right to open it.
                    if (Math.Abs(targetOffset - globalScoresOffset) < 4)
                    {
                        if (showGlobal)
                        {
                            Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(7) + sin, Main.PercentH(50)), Color.White, Align.Center, SPPKeys.Left, SPPInputProfiles.SinglePlayer);
                        }
                        else
                        {
                            Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(93) - sin, Main.PercentH(50)), Color.White, Align.Center, SPPKeys.Right, SPPInputProfiles.SinglePlayer);
                        }
                    }
                    // backSprite is drawn just behind the text layer while the board is in.
                    DrawSprite(backSprite, 0, (int)y - 48, .8f, 0f, (float)36, layer + .00001f, 1f, 1f, 1f);
                }
                // The border is drawn offsetAmount to the right of x.
                DrawSprite(sprite, (int)x + offsetAmount, (int)y, 1.0f, 0f, 1f, layer + .000001f, 1f, 1f, 1f);

            }
        }
    }
}
