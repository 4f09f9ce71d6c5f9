/*
 * Shows the results panel at the end of a two-player match: who won, each player's wins, deaths
 * and score, and a crown over the leader. Init adds two player images and the crown to the level.
 * Draw then moves those objects every frame, and they draw themselves. Heartbeat eases the menu
 * camera's vertical scale and starts a squash bounce on the first frame. jiggle plays that bounce.
 * Heartbeat also reads input: Cancel returns to the main menu's character select, and Confirm
 * reloads the current multiplayer level, each through a transition. A 400 ms timer makes "PRESS
 * ENTER" blink.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    class MultiplayerEndDisplay : Thing
    {
        //Variables
        private float amplitute = 0;
        private float wave = 0;

        /// <summary>
        /// Set on the first Confirm, so later presses cannot add a second reload transition.
        /// </summary>
        private bool load;

        private Texture2D title = Main.content.Load<Texture2D>("Menus/TryAgain");
        private Texture2D options = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuOptions");
        private Texture2D selector = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuSelector");
        private Texture2D escButton = Main.content.Load<Texture2D>("Menus/EscMainMenu");
        private Texture2D escButtonGamePad = Main.content.Load<Texture2D>("Menus/EscMainMenuGamePad");

        private float selector1X = 0;
        /// <summary>
        /// Kept within 1..2 by the wrap in Heartbeat.
        /// </summary>
        private float selection = 1;
        private float selectorScaleY = 1;

        private SpriteFont font;
        private SpriteFont fontLarge;

        private string wintext = "";
        /// <summary>
        /// Flipped by Blink2 on every tick of blink2Timer and read in Draw.
        /// </summary>
        private bool pressEnterVisible = true;

        public MultiplayerEndDisplay() : base()
        {
            this.font = Main.content.Load<SpriteFont>("font_SuperNew");
            // Characters missing from the font are drawn as '[' instead of failing.
            font.DefaultCharacter = '[';
            this.fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';

            sprite = Main.content.Load<Texture2D>("Menus/HighScore/MultiplayerEndscreen");

            this.camera = Global.CAMERAMENU;

            spriteWidth = 320;
            spriteHeight = 220;

            // Puts the origin at the panel's centre (160, 110). The offset is set equal to it on
            // the next lines.
            spriteOrigin.X = spriteWidth / 2;
            spriteOrigin.Y = spriteHeight / 2;

            spriteOffset.X = spriteOrigin.X;
            spriteOffset.Y = spriteOrigin.Y;

            position.X = Main.gameWidth / 4 - spriteWidth / 2 - 20;
            position.Y = Main.gameHeight / 4 - spriteHeight / 2 - 2;

            layer = 0.50f;

            blinkTimer.Interval = 1200;
            blinkTimer.Enabled = true;
            blinkTimer.Elapsed += new TickEventHandler(this.Blink);
            // Each 400 ms tick calls Blink2, which toggles "PRESS ENTER".
            blink2Timer.Interval = 400;
            blink2Timer.Enabled = true;
            blink2Timer.Elapsed += new TickEventHandler(this.Blink2);

            layer = 0.05f;
        }

        public override void Init()
        {
            base.Init();
            // Both images start at the panel's own x and y. Draw moves them to their columns every
            // frame.
            player1Image = new MultiplayerPlayerImage(Level.playerOne.playerType, (int)x, (int)y);
            player2Image = new MultiplayerPlayerImage(Level.playerTwo.playerType, (int)x, (int)y);

            Main.level.addThing(player1Image);
            Main.level.addThing(player2Image);

            // The crown is added to the level so it updates and draws itself; this class only
            // positions it.
            Main.level.addThing(crown);

            // For example, winner 2 gives "PLAYER 2 WINS". Zero or less gives "DRAW".
            if (Multiplayer.Multiplayer.winner > 0)
            {
                wintext = "PLAYER " + Multiplayer.Multiplayer.winner.ToString() + " WINS";
            }
            else
            {
                wintext = "DRAW";
            }
        }


        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // At 60 fps the factor is 0.1 per frame, so a ScaleY of 0.9 becomes 0.91 on the next
            // frame.
            Main.cameraMenu.ScaleY = MathHelper.Lerp(Main.cameraMenu.ScaleY, 1f, .1F * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
            //reset bounce and do bounce flag
            if (!visible)
            {
                amplitute = 10;
                visible = true;
            }

            wave += 8 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;

            selectorScaleY = MathHelper.Lerp(selectorScaleY, 1, 0.1f);
            // Up and Down move the choice by one and stretch the selector to twice its height; it
            // then eases back to 1.
            if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
            {
                selection -= 1;
                selectorScaleY = 2;
            }

            else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
            {
                selection += 1;
                selectorScaleY = 2;
            }
            // Wraps the choice: 3 becomes 1 and 0 becomes 2.
            selection = selection > 2 ? 1 : selection < 1 ? 2 : selection;

            // Sets the main menu states before loading it, so that screen opens on character
            // select rather than level select.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                MainMenuScreen.characterSelect.state = "IN";
                MainMenuScreen.levelSelect.state = "OUT";
                goAway = true;
                Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));
            }

            if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
            {
                if (!load)
                {
                    load = true;
                    // goAway hides the Esc prompt in Draw while the transition plays.
                    goAway = true;
                    Main.level.addThing(new Transition(Multiplayer.Multiplayer.loadCurrentLevel(), Transition.TransitionType.boxesFromTop));
                }
            }
            // Runs after the ScaleY easing above, so while the bounce is active its scale replaces
            // the eased value.
            jiggle(gameTime);
        }
        /// <summary>
        /// Shakes the menu camera's scale with a sine wave that weakens over time. shake is a phase
        /// in degrees that grows by 50 per 60 fps frame. amplitute starts at 10 and falls by 18 per
        /// second, so the bounce lasts about 0.56 s. Once it reaches zero, the last scale values
        /// stay, and ScaleY then eases back through Heartbeat.
        /// </summary>
        void jiggle(GameTime gameTime)
        {
            if (amplitute > 0)
            {
                // The sine is taken before the phase advances, so the first frame uses the
                // starting 50 degrees.
                float sin = (float)Math.Sin(shake * Math.PI / 180);
                shake += 50 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                amplitute -= 18 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // At full strength with a sine of 1, ScaleX becomes 1 - 10*0.004 = 0.96 and ScaleY
                // becomes 1 - 10*0.005 = 0.95.
                Main.cameraMenu.ScaleX = 1 + (sin * amplitute * -.004f);
                Main.cameraMenu.ScaleY = 1 + (sin * amplitute * -.005f);
            }
        }
        private float shake = 50;

        public override void Draw()
        {
            base.Draw();
            if (visible)
            {
                // The Esc hint is shown only until Cancel or Confirm starts leaving this screen.
                if (!goAway)
                {
                    if (Global.isUsingJoystick)
                    {
                        DrawSprite(escButtonGamePad,8, 6, 0.31f,0, 1, 0, 1, 1, 1);
                    }
                    else
                    {
                        DrawSprite(escButton,8, 6, 0.31f, 0, 1, 0, 1, 1, 1);
                    }
                }

                // Columns 106 and 238 from the panel's x hold player 1 and player 2.
                player1Image.x = x + 106;
                player2Image.x = x + 238;

                // The crown goes to whoever has more wins. If wins are equal, it goes to whoever
                // has fewer deaths.
                if (Multiplayer.Multiplayer.player1Wins > Multiplayer.Multiplayer.player2Wins)
                {
                    crown.x = x + 106;
                }
                else if (Multiplayer.Multiplayer.player2Wins > Multiplayer.Multiplayer.player1Wins)
                {
                    crown.x = x + 238;
                }
                else if (Multiplayer.Multiplayer.player1Deaths < Multiplayer.Multiplayer.player2Deaths)
                {
                    crown.x = x + 106;
                }
                else if (Multiplayer.Multiplayer.player2Deaths < Multiplayer.Multiplayer.player1Deaths)
                {
                    crown.x = x + 238;
                }
                else
                {
                    // On a full tie the crown is placed 2380 to the right, far beyond the 320-wide
                    // panel.
                    crown.x = x + 2380;
                }

                // The y positions follow the cube of the camera's vertical scale, so they track
                // the squash. For example, ScaleY 0.95 multiplies y by about 0.857. Below 0.85 the
                // objects are parked at -2000 instead.
                if (Main.cameraMenu.ScaleY > .85f)
                {
                    player1Image.y = y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 81;
                    player2Image.y = y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 81;
                    crown.y = y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 70;
                }
                else
                {
                    crown.y = -2000;
                    player1Image.y = -2000;
                    player2Image.y = -2000;
                }



                Color colorSelect = Color.White;
                Color colorSelect2 = Color.White;
                // Only the winner's text changes colour. The value from AC.ChooseInt maps 1, 2 and
                // 3 to pink, light blue and green-yellow; any other value leaves white. It is
                // computed again on every Draw.
                if (Multiplayer.Multiplayer.winner == 1)
                {
                    int colorRandom = AC.ChooseInt(3, 1, 2);
                    if (colorRandom == 1)
                    {
                        colorSelect = Color.HotPink;
                    }
                    else if (colorRandom == 2)
                    {
                        colorSelect = Color.LightBlue;
                    }
                    else if (colorRandom == 3)
                    {
                        colorSelect = Color.GreenYellow;
                    }
                }
                else if (Multiplayer.Multiplayer.winner == 2)
                {
                    int colorRandom = AC.ChooseInt(3, 1, 2);
                    if (colorRandom == 1)
                    {
                        colorSelect2 = Color.HotPink;
                    }
                    else if (colorRandom == 2)
                    {
                        colorSelect2 = Color.LightBlue;
                    }
                    else if (colorRandom == 3)
                    {
                        colorSelect2 = Color.GreenYellow;
                    }
                }


                // Centred on x + 340 by subtracting half the measured text width. Every text line
                // uses a depth 0.001 below the panel's layer.
                SPPGraphics.DrawString(font, wintext, new Vector2(position.X + 340 - (font.MeasureString(wintext).X / 2), position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 132),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                // Drawn only on frames when Blink2 has last left the flag on.
                if (pressEnterVisible)
                {
                    SPPGraphics.DrawString(font, "PRESS ENTER", new Vector2(position.X + 340 - (font.MeasureString("PRESS ENTER").X / 2), position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 308),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                }

                SPPGraphics.DrawString(font, "PLAYER 1", new Vector2(position.X + 268 - 20, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 164),
                           colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                SPPGraphics.DrawString(font, "PLAYER 2", new Vector2(position.X + 400 - 20, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 164),
                            colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);


                SPPGraphics.DrawString(font, "WINS", new Vector2(position.X + 232, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 216),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                SPPGraphics.DrawString(font, "DEATHS", new Vector2(position.X + 232, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 236),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                // Subtracting the full measured width right-aligns the number at x + 315, so
                // values with more digits grow leftward.
                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.player1Wins.ToString(), new Vector2(position.X + 308 + 7 - font.MeasureString(Multiplayer.Multiplayer.player1Wins.ToString()).X, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 216),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.player1Deaths.ToString(), new Vector2(position.X + 308 + 7 - font.MeasureString(Multiplayer.Multiplayer.player1Deaths.ToString()).X, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 236),
                            colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);


                SPPGraphics.DrawString(font, "WINS", new Vector2(position.X + 364, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 216),
                            colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, "DEATHS", new Vector2(position.X + 364, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 236),
                            colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.player2Wins.ToString(), new Vector2(position.X + 440 + 7 - font.MeasureString(Multiplayer.Multiplayer.player2Wins.ToString()).X, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 216),
                            colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.player2Deaths.ToString(), new Vector2(position.X + 440 + 7 - font.MeasureString(Multiplayer.Multiplayer.player2Deaths.ToString()).X, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 236),
                            colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);



                // Each score is centred on its player's column, at x + 272 and x + 404.
                SPPGraphics.DrawString(font, "SCORE: " + Multiplayer.Multiplayer.PLAYER_ONE_SCORE, new Vector2(position.X + 272 - font.MeasureString("SCORE: " + Multiplayer.Multiplayer.PLAYER_ONE_SCORE).X / 2, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 272),
                    colorSelect * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);
                SPPGraphics.DrawString(font, "SCORE: " + Multiplayer.Multiplayer.PLAYER_TWO_SCORE, new Vector2(position.X + 404 - font.MeasureString("SCORE: "  + Multiplayer.Multiplayer.PLAYER_TWO_SCORE).X / 2, position.Y * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY + 272),
                    colorSelect2 * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.001f);

            }
        }
        private void Blink(System.Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Handler for blink2Timer's ticks.
        /// </summary>
        private void Blink2(System.Object sender, EventArgs e)
        {
            this.pressEnterVisible = !this.pressEnterVisible;
        }
        private MultiplayerPlayerImage player1Image;
        private MultiplayerPlayerImage player2Image;
       
        ACTimer blinkTimer = new ACTimer();
        ACTimer blink2Timer = new ACTimer();
        /// <summary>
        /// One crown per display. Init adds it to the level, and Draw places it.
        /// </summary>
        private Crown crown = new Crown();

        /// <summary>
        /// Set by Cancel or Confirm. Draw reads it to hide the Esc hint.
        /// </summary>
        private bool goAway;
    }

    /// <summary>
    /// Animated crown sprite on the menu camera, drawn over the leading player's image. It loops
    /// frames 0 to 3 of a 16x16 sheet.
    /// </summary>
    class Crown : Thing
    {
        public Crown()
        {
            this.sprite = Main.content.Load<Texture2D>("Menus/HighScore/Crown");
            this.spriteWidth = 16;
            this.spriteHeight = 16;
            layer = .0008f;
            this.camera = Global.CAMERAMENU;
            AddAnimation("default", 30, new int[] { 0, 1, 2, 3 });
            currentAnim = "default";
        }
    }


}
