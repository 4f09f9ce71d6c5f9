/*
 * Runs the pause overlay on the menu camera, active only while Global.GAMESTATE is "PAUSED".
 * Heartbeat reads input: up and down move a wrapping selection over three rows, and Confirm on the
 * main page (menu 0) resumes, opens the options page (menu 1) or saves and leaves for the main
 * menu. On the options page, makeSelections adjusts volumes or fullscreen and Cancel returns to
 * the main page. FixedUpdate picks the flashing colour of the selected row, and Draw renders the
 * bobbing title, the text of the current page, the volume bars, the pointing hands and the jewel
 * count. The separate UIBox and jewel things must be added to the level by Init, and the box's
 * finishedOpening flag gates both input and text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PauseScreen
{
    class PauseMenu : Thing
    {
        /// <summary>
        /// Strength of the camera-scale jiggle. It is set to 10 when the menu opens and jiggle
        /// takes 18 off per second, so the shake lasts about 0.55 s.
        /// </summary>
        float amplitute;
        /// <summary>
        /// Phase in degrees for the title letters' bobbing; it grows by 12 * 60 = 720 degrees per
        /// second, two full cycles a second.
        /// </summary>
        float wave;
        /// <summary>
        /// Grows by 8 per second; Draw multiplies it by 120 degrees, so the hand wiggle turns 960
        /// degrees per second.
        /// </summary>
        float wave2;

        SoundEffect blip;
        SoundEffect select;

        Texture2D title = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseTitle");
        Texture2D options = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuOptions");
        Texture2D selector = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuSelector");

        /// <summary>
        /// Angle in degrees fed to the sine in jiggle; it starts at 50 and advances 3000 degrees
        /// per second while the jiggle runs.
        /// </summary>
        float shake = 50;

        /// <summary>
        /// Highlighted row, kept in 1..3. It only ever moves in whole steps and wraps, so it is
        /// compared with exact values.
        /// </summary>
        float selection = 1;

        /// <summary>
        /// Set to 2 on each move and eased back toward 1 every paused heartbeat.
        /// </summary>
        float selectorScaleY = 1f;

        /// <summary>
        /// 0 is the main page (RESUME, OPTIONS, MAIN MENU); 1 is the options page (SFX, MUSIC,
        /// FULLSCREEN).
        /// </summary>
        int menu;

        /// <summary>
        /// Background panel that resizes toward targetSize; until its finishedOpening flag is true,
        /// no page text is drawn and no selection is acted on.
        /// </summary>
        UIBox uiBox = new UIBox();

        Texture2D handSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");

        SpriteFont font;


        /// <summary>
        /// Jewel icon shown beside the run's jewel count; it is a separate thing, so its position
        /// and visibility are set from here.
        /// </summary>
        LevelSelectJewl jewl = new LevelSelectJewl();

        /// <summary>
        /// Text tint per row. FixedUpdate gives the selected row the flashing colour and sets the
        /// others back to white.
        /// </summary>
        Color option1Color = Color.White;
        Color option2Color = Color.White;
        Color option3Color = Color.White;

        public PauseMenu()
            : base(0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuBox");
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            // Characters missing from the font are drawn as '[' rather than making the XNA text
            // calls throw.
            font.DefaultCharacter = '[';
            camera = Global.CAMERAMENU;

            spriteWidth = 320;
            spriteHeight = 220;

            // Origin at the centre of the 320x220 box, so position marks its middle.
            spriteOrigin.X = spriteWidth / 2;
            spriteOrigin.Y = spriteHeight / 2;

            spriteOffset.X = spriteOrigin.X;
            spriteOffset.Y = spriteOrigin.Y; 

            position.X = (Main.gameWidth / 4) - spriteWidth / 2 - 20;
            position.Y = (Main.gameHeight / 4) - spriteHeight / 2 - 2;
            layer = 0.5f;

            uiBox.inCharge = false;

            blip = Main.content.Load<SoundEffect>("audio/menu_move");
            select = Main.content.Load<SoundEffect>("audio/resume"); 
        }

        /// <summary>
        /// Relies on Main.level already being the active level; the panel and jewel only update and
        /// draw once added there.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Main.level.addThing(uiBox);
            Main.level.addThing(jewl);

            // 118x86 is the main-page size; Heartbeat switches to 160x86 for the wider options
            // page.
            uiBox.targetSize = new Vector2(118, 86);
        }

        /// <summary>
        /// Options-page input, called from Heartbeat only while menu is 1 and the panel has
        /// finished opening. Right and left step the selected volume by 0.1, and any of Right, Left
        /// or Confirm on row 3 calls Main.setFullscreen.
        /// </summary>
        void makeSelections()
        {
            if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
            {
                if (selection == 1)
                {
                    // Values below 0.99 get 0.1 added; anything at or above 0.99 is pinned to
                    // exactly 1, so repeated presses at the top stay at 1.
                    Global.sfxVolume = Global.sfxVolume < .99f ? Global.sfxVolume += .1f : 1;
                }

                if (selection == 2)
                {
                    Global.volumeMusic = Global.volumeMusic < 1f ? Global.volumeMusic += .1f : 1;
                    Main.musicManager.unDuck();
                }

                if (selection == 3)
                {
                    Main.setFullscreen();
                }
            }
            else
                if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
            {
                if (selection == 1)
                {
                    // Values above 0 drop by 0.1, otherwise the value is set to 0.
                    Global.sfxVolume = Global.sfxVolume > 0 ? Global.sfxVolume -= .1f : 0;
                }

                if (selection == 2)
                {
                    Global.volumeMusic = Global.volumeMusic > 0 ? Global.volumeMusic -= .1f : 0;
                    Main.musicManager.unDuck();
                }

                if (selection == 3)
                {
                    Main.setFullscreen();
                }

                // A step down from a value just above zero, such as 0.05, lands below 0; this pins
                // the sfx volume back to 0.
                if (Global.sfxVolume < 0)
                {
                    Global.sfxVolume = 0;
                }
            }

            if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
            {
                if (selection == 3)
                {
                    Main.setFullscreen();
                }
            }

            // Wraps the row: 4 becomes 1 and 0 becomes 3.
            selection = selection > 3 ? selection = 1 : selection < 1 ? selection = 3 : selection;

            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                // Returns to the main page on the next heartbeat's size and text; selection is
                // left where it was.
                menu = 0;
            }
        }

        /// <summary>
        /// Per-frame pause logic. It keeps the panel attached, advances the animation phases, and
        /// handles navigation and Confirm only while the game is paused, otherwise hiding the menu.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
           
            base.Heartbeat(gameTime);

            // Panel follows this menu at a fixed offset from its x and y.
            uiBox.x = x + 177;
            uiBox.y = y + 120;

            wave += 12f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            wave2 += 2f * (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
            

            if (Global.GAMESTATE == "PAUSED")
            {
                selectorScaleY = MathHelper.Lerp(selectorScaleY, 1, 0.1f);

                // First paused heartbeat after being hidden: always open on the main page and
                // start the jiggle.
                if (!visible)
                {
                    menu = 0;
                    amplitute = 10;
                    visible = true;
                }
                // The else means only one of up or down counts per frame.
                if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
                {
                    blip.Play(Global.sfxVolume, 0, 0);
                    selection--;
                    selectorScaleY = 2f;
                }
                else
                    if(SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
                {
                    blip.Play(Global.sfxVolume, 0, 0);
                    selection++;
                    selectorScaleY = 2f;
                }

                // Wraps the row: 4 becomes 1 and 0 becomes 3.
                selection = selection > 3 ? selection = 1 : selection < 1 ? selection = 3 : selection;

                if (menu == 0)
                {
                    uiBox.targetSize = new Vector2(118, 86);
                }

                // The box grows to 160 wide first; options input is ignored until it reports
                // finishedOpening.
                if (menu == 1)
                {
                    uiBox.targetSize = new Vector2(160, 86);

                    if (uiBox.finishedOpening)
                    {
                        makeSelections();
                    }
                }

                // This runs after the options-page handling, and it only acts when menu is 0. So
                // Confirm on options row 3 only toggles fullscreen in makeSelections, and the
                // Confirm that opens the options page is not also handled there in the same frame.
                if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
                {
                    if (menu == 0 && uiBox.finishedOpening)
                    {
                        if (selection == 1)
                        {
                            // Restoring the previous state ends the pause; the next heartbeat
                            // takes the else branch, hides the menu and resets selection to 1.
                            Global.GAMESTATE = Global.PREVIOUSGAMESTATE;
                           
                        }
                        else if (selection == 2)
                        {
                            menu = 1;
                            select.Play(Global.sfxVolume, 0, 0);
                        }
                        else if (selection == 3)
                        {
                            // The game is saved and the music faded before the transition to the
                            // main menu is added.
                            Main.SaveGame();

                            Main.musicManager.fadeMusic();
                            select.Play(Global.sfxVolume, 0, 0);

                            // The main-menu level is loaded now and handed to the transition as
                            // its destination, using the falling-boxes style.
                            Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));
                            // Presets the static main-menu sub-screens: character select in and
                            // level select out, unless the challenges menu is already in, in which
                            // case character select is set out as well.
                            MainMenuScreen.characterSelect.state = "IN";
                            MainMenuScreen.levelSelect.state = "OUT";

                            if (MainMenuScreen.challengesMenu.state == "IN")
                            {
                                MainMenuScreen.characterSelect.state = "OUT";
                            }
                        }
                    }
                }
            }
            else
            {
                // While not paused the menu stays hidden, and selection resets so the next pause
                // starts on RESUME.
                visible = false;
                selection = 1;
            }

            // Called every heartbeat, paused or not; it only changes the camera while amplitute is
            // above 0.
            jiggle(gameTime);
        }

        /// <summary>
        /// Scales the menu camera by a decaying sine. With amplitute 10 and sine 1, ScaleX is 1 -
        /// 0.04 = 0.96 and ScaleY is 1 - 0.05 = 0.95; the Y factor is slightly stronger.
        /// </summary>
        void jiggle(GameTime gameTime)
        {
            if (amplitute > 0)
            {
                float sin = (float)(Math.Sin(shake * Math.PI / 180));
                shake += 50 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                amplitute -= 18 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Main.cameraMenu.ScaleX = 1 + sin * amplitute * -0.004f;
                Main.cameraMenu.ScaleY = 1 + sin * amplitute * -0.005f;
            }
        }

        /// <summary>
        /// Refreshes row colours at the fixed step while visible, then always copies the menu's
        /// visibility to the panel and jewel so they hide and show with it.
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (visible)
            {
                Color c = Color.White;
                // ChooseInt's result picks the tint: 1 hot pink, 2 light blue, 3 green-yellow.
                int colorNumber = global::zaltazo.AC.ChooseInt(new int[] { 3, 1, 2 });
                if (colorNumber == 1)
                {
                    c = Color.HotPink;
                }
                else if (colorNumber == 2)
                {
                    c = Color.LightBlue;

                }
                else if (colorNumber == 3)
                {
                    c = Color.GreenYellow;
                }

                if (selection == 1)
                {
                    option1Color = c;
                }
                else
                {
                    option1Color = Color.White;
                }

                if (selection == 2)
                {
                    option2Color = c;
                }
                else
                {
                    option2Color = Color.White;
                }

                if (selection == 3)
                {
                    option3Color = c;
                }
                else
                {
                    option3Color = Color.White;
                }
            }

            uiBox.visible = visible;
            jewl.visible = visible;
        }

        /// <summary>
        /// Draws nothing while hidden. Text only appears once the panel reports finishedOpening,
        /// and text and volume bars use fixed offsets from position.
        /// </summary>
        public override void Draw()
        {
            if (visible)
            {
                // Six title letters, each a 15-pixel cell of the title texture.
                for (int i = 0; i <= 5; i++)
                {
                    // Each letter's phase is offset by (i + 1) * 120 degrees: 120, 240, 0, 120,
                    // 240, 0. Letters three apart bob together, and the offset is one pixel at
                    // most.
                    float yOffset = (float)Math.Sin((wave + (i + 1) * 120) * (Math.PI / 180));
                    // Cells per texture row. For a 45-pixel-wide texture cols is 3, so letter 4
                    // gives row 1, col 1 and a source rectangle at (15, 15).
                    int cols = title.Width / 15;
                    int row = i / cols;
                    int col = i - row * cols;

                    spriteBox = new Rectangle(15 * col, 15 * row, 15, 16);

                    SPPGraphics.Draw(
                        title,
                        new Vector2((int)position.X + 15 * i + 296,
                        (int)position.Y - 28 + (int)spriteOffset.Y + yOffset + 84),
                        spriteBox,
                        new Color(r, g, b),
                        spriteRotation,
                        new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
                        new Vector2(scaleXY.X, scaleXY.Y),
                        spriteEffect,
                        layer - 0.001f);
                }

                // Hand offset of up to ±3 pixels, cut to whole pixels where it is used.
                float wiggle = (float)Math.Sin(wave2 * 120 * (Math.PI / 180)) * 3;

                if (menu == 0 && uiBox.finishedOpening)
                {
                    // Each main-page label is centred by subtracting half its measured width; rows
                    // sit 23 pixels apart (26, 49, 72).
                    SPPGraphics.DrawString(font, "RESUME",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 20 + 160f) - font.MeasureString("RESUME").X / 2,
                                 (Main.gameHeight / 4 + (int)position.Y + 26 + 80)), //+ offset for size
                              option1Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);

                    SPPGraphics.DrawString(font, "OPTIONS",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 20 + 160f) - font.MeasureString("OPTIONS").X / 2,
                                 (Main.gameHeight / 4 + (int)position.Y + 49 + 80)), //+ offset for size
                             option2Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);

                    SPPGraphics.DrawString(font, "MAIN MENU",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 20 + 160f) - font.MeasureString("MAIN MENU").X / 2,
                                 (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                             option3Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);
                }
                else if (menu == 1 && uiBox.finishedOpening)
                {
                    // Options labels are left-aligned at one x, on the same 23-pixel row spacing
                    // as the main page.
                    SPPGraphics.DrawString(font, "SFX",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X - 48 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 26 + 80)), //+ offset for size
                              option1Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);

                    SPPGraphics.DrawString(font, "MUSIC",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X - 48 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 49 + 80)), //+ offset for size
                             option2Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);

                    SPPGraphics.DrawString(font, "FULLSCREEN",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X - 48 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                             option3Color * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.002f);


                    //show volumes
                    string sfx = "";
                    string music = "";

                    // One bar per 0.1 of volume: for 0.5 the loop runs with ii = 0, 0.1, 0.2, 0.3
                    // and 0.4, giving five bars.
                    for (float ii = 0; ii < Global.sfxVolume; ii += .1f)
                    {
                        sfx += "|";
                    }

                    for (float ii = 0; ii < Global.volumeMusic; ii += .1f)
                    {
                        music += "|";
                    }

                    // Ten crimson bars mark the full range at the same spot as the filled gold
                    // bars, on a layer 0.0002 apart. All bar strings are also scaled by the menu
                    // camera's scale.
                    SPPGraphics.DrawString(font, "||||||||||",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 26 + 80)), //+ offset for size
                                 Color.Crimson * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);


                    SPPGraphics.DrawString(font, "||||||||||",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 49 + 80)), //+ offset for size
                                 Color.Crimson * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);


                    SPPGraphics.DrawString(font, sfx,
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 26 + 80)), //+ offset for size
                                 Color.LightGoldenrodYellow * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale*Main.cameraMenu.ScaleX, scaleXY.Y * scale*Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);

                    SPPGraphics.DrawString(font, music,
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 49 + 80)), //+ offset for size
                                 Color.LightGoldenrodYellow * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);

                    // The active state is drawn light green and the other crimson; OFF sits 19
                    // pixels right of ON.
                    if (Main.isFullscreen)
                    {
                        SPPGraphics.DrawString(font, "ON",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                                 Color.LightGreen * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);

                        SPPGraphics.DrawString(font, "OFF",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f) + 19,
                                 (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                                 Color.Crimson * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    }
                    else
                    {
                        SPPGraphics.DrawString(font, "ON",
                              new Vector2(
                                 (Main.gameWidth / 4 + position.X + 49 + 160f),
                                 (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                                 Color.Crimson * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);

                        SPPGraphics.DrawString(font, "OFF",
                            new Vector2(
                               (Main.gameWidth / 4 + position.X + 49 + 160f) + 19,
                               (Main.gameHeight / 4 + (int)position.Y + 72 + 80)), //+ offset for size
                               Color.LightGreen * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    }
                }


                // On the options page each hand moves 34 pixels further out (the left one left,
                // the mirrored right one right) to clear the left-aligned labels.
                int handInset = 0;
                if (menu == 1)
                {
                    handInset = -34;
                }

                // The hand pair's y steps 23 pixels per row (92, 115, 138), matching the text
                // rows; the right hand is drawn mirrored and wiggles opposite the left.
                if (selection == 1)
                {
                    DrawSprite(handSprite, (int)position.X + 128 + handInset + (int)wiggle, (int)position.Y + 94 - 2,
                        1, 0, 1, layer - 0.0001f, 1, 1, 1);

                    DrawSprite((int)position.X + 180 - handInset - (int)wiggle - (int)spriteOrigin.X - 107, (int)position.Y + 94 - 2,
                        handSprite, 1, 0, -1, 1, layer - 0.0001f, 1, 1, 1);
                }
                else
                    if (selection == 2)
                    {

                        DrawSprite(handSprite, (int)position.X + 128 + handInset + (int)wiggle, (int)position.Y + 117 - 2,
                            1, 0, 1, layer - 0.0001f, 1, 1, 1);

                        DrawSprite((int)position.X + 180 - handInset - (int)wiggle - (int)spriteOrigin.X - 107, (int)position.Y + 117 - 2,
                            handSprite, 1, 0, -1, 1, layer - 0.0001f, 1, 1, 1);
                    }
                if (selection == 3)
                {
                    DrawSprite(handSprite, (int)position.X + 128 + handInset + (int)wiggle, (int)position.Y + 140 - 2,
                        1, 0, 1, layer - 0.0001f, 1, 1, 1);

                    DrawSprite((int)position.X + 180 - handInset - (int)wiggle - (int)spriteOrigin.X - 107, (int)position.Y + 140 - 2,
                        handSprite, 1, 0, -1, 1, layer - 0.0001f, 1, 1, 1);
                }
                
                // The jewel count and icon appear only in single player with Global.currentLevel
                // at most 8.
                if (MainMenuScreen.characterSelect.isMultiplayer == false && Global.currentLevel <= 8)
                {
                    string jewlsCollected = Global.jewelsThisRun.ToString();
                    SPPGraphics.DrawString(font, jewlsCollected,
                      position + new Vector2(300 + 157, 300), //+ offset for size
                      Color.White * spriteAlpha, 0 + 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer - 0.004f);
                
                    jewl.x = position.X + 157 + 121;
                    jewl.y = position.Y + 183;
                }
                else
                {
                    // The jewel is still visible with the menu, so here it is placed far away from
                    // the box.
                    jewl.x = position.X - 2820;
                    jewl.y = position.Y - 1830;
                }
            }
        }
    }
}
