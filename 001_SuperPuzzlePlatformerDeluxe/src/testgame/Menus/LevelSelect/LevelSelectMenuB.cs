/*
 * Drives the level-select panel of the main menu. When state is "IN" it slides up from 260 units
 * below its target, and when "OUT" it slides back down and hides. While shown, the player cycles
 * through levels with Left and Right, and Confirm starts a transition to the single- or
 * multiplayer pre-level screen. A timer types the chosen level's name one letter at a time, and
 * Heartbeat restarts that text on every selection change. Which entries can be reached depends on
 * Global.MoonUnlocked and Global.GlitchLevelUnlocked, and Init must run before Heartbeat because
 * Heartbeat writes to the Hand that Init creates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SPPDMonoWindows;
using SPPDMonoWindows.testgame.Menus.LevelSelect;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect
{
    class LevelSelectMenuB : Thing
    {
        /// <summary>
        /// Indexed by currentSelection. The wrap rules in Heartbeat only ever reach indices 0 to 7,
        /// and this class treats 6 as the moon entry and 7 as the glitch-level entry.
        /// </summary>
        public string[] names = { "troublesome tech", "war of the woods", "retro relic", "cookin' caves", "icy island", "mansion mania", "Sadistic Satellite", "????", "sugar skys", "outrageous ocean", "time tunnel" };
        /// <summary>
        /// Calls MarqueeUpdate once per Interval to reveal one more letter of the current name.
        /// </summary>
        ACTimer MarqueeTimer = new ACTimer();
        public int currentSelection;
        /// <summary>
        /// Resting point while shown; startPos holds the hidden point below it.
        /// </summary>
        Point destination;
        Vector2 startPos;
        /// <summary>
        /// Cleared after a confirmed choice, so a second Confirm cannot start another transition.
        /// </summary>
        public bool canSelect = true;
        float outOffset = 260;

        SpriteFont font;
        SpriteFont fontLarge;
        /// <summary>
        /// Vertical drop of the oncoming letter; Heartbeat grows it and each marquee tick resets
        /// it.
        /// </summary>
        float letterOffset;
        /// <summary>
        /// Revealed part of the current name. It is emptied whenever the selection changes, so the
        /// marquee starts over.
        /// </summary>
        string text = "";
        /// <summary>
        /// Either "IN" (shown and taking input) or "OUT" (sliding away); other menus set it
        /// directly.
        /// </summary>
        public string state = "OUT";
        SoundEffect blip, select;
        int moveSpeed = 8;
        Texture2D lockSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/LevelLock");
        Texture2D checkers = Main.content.Load<Texture2D>("Menus/Main Menu/Checker");

        Hand hand;

        /// <summary>
        /// Accumulated angle for the circular wobble of the text shadow, advanced in FixedUpdate.
        /// </summary>
        float rotation;

        Vector2 positionB, positionC;
        LevelSelectJewl jewl = new LevelSelectJewl();

        public LevelSelectMenuB(int x, int y)
            : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/LevelSelect");
            destination = new Point(x, y);
            position.X = x;
            // Starts outOffset units below its destination, so the first "IN" slides it up by 260.
            position.Y = y + outOffset;
            spriteOrigin.Y = sprite.Width / 2 - 108;
            spriteOrigin.X = sprite.Height / 2 + 100;
            
            
            camera = Global.CAMERAMENU;
            layer = 0.5f;

            // Records this offscreen point; the "OUT" branch of Heartbeat slides back to it.
            startPos = position;
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            // Characters missing from either font are drawn as '[' instead.
            font.DefaultCharacter = '[';
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';
            // Each tick appends one letter, so a name of n letters is fully shown after n
            // intervals.
            MarqueeTimer.Interval = 40;
            MarqueeTimer.Enabled = true;
            MarqueeTimer.Elapsed += MarqueeUpdate;
            blip = Main.content.Load<SoundEffect>("audio/menu_move");
            select = Main.content.Load<SoundEffect>("audio/resume");
        }

        public override void Init()
        {
            base.Init();

            // Starts with the alternate map sprite when the moon is unlocked; FixedUpdate keeps
            // re-choosing it while shown.
            if(Global.MoonUnlocked)
                sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/LevelSelectb");

            // Heartbeat sets hand.visible every frame, so the hand must exist before the first
            // Heartbeat.
            hand = new Hand(this);
            Main.level.addThing(hand);
            Main.level.addThing(jewl);
            Main.level.addThing(new GlitchLevelSelect(this));
        }

        void MarqueeUpdate(object sender, EventArgs e)
        {
            // Appends the next letter only while the name is incomplete. Resetting letterOffset
            // restarts the drop of the following letter in Draw.
            if (text.Length < names[currentSelection].Length)
            {
                text = text + names[currentSelection][text.Length];
            }
            letterOffset = 0;
        }

        void makeSelections()
        {
            // Cancel hands control back to the character select and plays a swipe transition,
            // whatever the panel's position.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                state = "OUT";
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.characterSelect.state = "IN";
                Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions.Swipe(Main.gameWidth / 4, -64, Main.gameWidth / 4, Main.gameHeight / 2 + 128));

            }

            // Confirm only counts once the panel has almost arrived, meaning the summed X and Y
            // distance to destination is under 8.
            if (canSelect)
                if ((Math.Abs(position.X - destination.X) + Math.Abs(position.Y - destination.Y)) < 8)
                    if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
                    {
                        // Entries 0 to 5 are gated by Global.levelUnlocks; entries 6 and 7 are
                        // gated by their own unlock flags below.
                        if (currentSelection != 6 && currentSelection != 7)
                        {
                            if (Global.levelUnlocks[currentSelection])
                            {
                                canSelect = false;
                                Main.musicManager.fadeMusic();
                                select.Play(Global.sfxVolume,
                                    0, 0);

                                // Levels are numbered from 1, so entry 0 loads level 1. The
                                // pre-level screen depends on whether the character select is in
                                // multiplayer mode.
                                Global.currentLevel = currentSelection + 1;
                                if (!(MainMenuScreen.characterSelect.isMultiplayer))
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreen.PreLevelScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                                else
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreenMultiplayer>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                            }
                        }
                        else
                        {
                            // The moon entry becomes level 7 when unlocked; otherwise Confirm on
                            // it does nothing.
                            if (Global.MoonUnlocked && currentSelection == 6)//MOON
                            {
                                canSelect = false;
                                Main.musicManager.fadeMusic();
                                select.Play(Global.sfxVolume,
                                    0, 0);

                                Global.currentLevel = currentSelection + 1;
                                if (!(MainMenuScreen.characterSelect.isMultiplayer))
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreen.PreLevelScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                                else
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreenMultiplayer>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                            }

                            // The glitch entry becomes level 8 by the same +1 rule.
                            if (Global.GlitchLevelUnlocked && currentSelection == 7)//GlitchLevel
                            {
                                canSelect = false;
                                Main.musicManager.fadeMusic();
                                select.Play(Global.sfxVolume,
                                    0, 0);

                                Global.currentLevel = currentSelection + 1;
                                if (!(MainMenuScreen.characterSelect.isMultiplayer))
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreen.PreLevelScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                                else
                                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<PreLevelScreenMultiplayer>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                            }
                        }
                    }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // At 600 per second, the oncoming letter reaches its 26-unit cap in Draw after about
            // 0.043 s.
            letterOffset += 600 * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The pointer hand follows this panel's visibility, including the hide at the end of
            // the slide out.
            hand.visible = visible;

            if (state == "IN")
            {
                this.visible = true;
                // While the unlock message or the multiplayer options are shown, this panel
                // neither reads input nor moves.
                if (MainMenuScreen.unlockMessage.state == "OUT" &&
                    MainMenuScreen.multiplayerOptionsMenu.state == "OUT")
                {
                    // Special opens the high-score panel for the 1-based level number, only in
                    // single player and only if the panel isn't already open.
                    if (SPPInput.CheckPressed(SPPKeys.Special, SPPInputProfiles.SinglePlayer))
                        if (MainMenuScreen.levelSelectHighscore.state != "IN")
                            if (!MainMenuScreen.characterSelect.isMultiplayer)
                                MainMenuScreen.levelSelectHighscore.getHighscores(currentSelection + 1);

                    // Navigation and selection are blocked unless the high-score panel is "OUT".
                    if (MainMenuScreen.levelSelectHighscore.state == "OUT")
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
                        {
                            currentSelection--;
                            text = "";
                            // A pitch of -0.25 plays the move blip a little lower than normal.
                            blip.Play(Global.sfxVolume, -0.25f, 0);
                        }
                        else
                            if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                            {
                                currentSelection++;
                                text = "";
                                blip.Play(Global.sfxVolume, -0.25f, 0);
                            }
                        // This is the only case that skips an index. Entries 0 to 7 wrap by 8, and
                        // landing on 6 pushes on in the pressed direction: from 5, Right gives 7;
                        // from 7, Left gives 5; from 7, Right wraps to 0; from 0, Left wraps to 7.
                        if (!Global.MoonUnlocked && Global.GlitchLevelUnlocked) //Moon off, Glitch on
                        {
                            while (currentSelection < 0)
                                currentSelection += 8;

                            while (currentSelection > 7)
                                currentSelection -= 8;

                            if (currentSelection == 6)
                            {
                                // Reads the same press that moved the selection onto 6, so the
                                // skip continues in that direction.
                                if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
                                    currentSelection = 5;
                                if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                                    currentSelection = 7;
                            }
                        }
                        else if (Global.MoonUnlocked && Global.GlitchLevelUnlocked) //Both on
                        {
                            // Both unlocked: all eight entries, with 8 wrapping to 0 and -1
                            // wrapping to 7.
                            while (currentSelection < 0)
                                currentSelection += 8;

                            while (currentSelection > 7)
                                currentSelection -= 8;
                        }
                        else if (Global.MoonUnlocked) //Moon on, Glitch off
                        {
                            // Moon only: entries 0 to 6, so the glitch entry is never reached.
                            while (currentSelection < 0)
                                currentSelection += 7;

                            while (currentSelection > 6)
                                currentSelection -= 7;
                        }
                        else //Both off
                        {
                            // Neither unlocked: only the six regular levels, 0 to 5.
                            while (currentSelection < 0)
                                currentSelection += 6;

                            while (currentSelection > 5)
                                currentSelection -= 6;
                        }
                        
                        // Runs after wrapping, so Confirm only sees an index within the reachable
                        // range.
                        makeSelections();
                    }



                    // Moves y by 15 units per 1/60 s (900 per second) toward the destination, and
                    // snaps onto it once the summed distance is 8 or less. From 260 below, this
                    // takes about 17 frames at 60 fps.
                    if ((Math.Abs(position.X - destination.X) + Math.Abs(position.Y - destination.Y)) > 8)
                    {
                        if (y < destination.Y)
                            y += 15 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        else
                            if (y > destination.Y)
                                y -= 15 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }
                    else
                        y = destination.Y;
                }
            }
            else
                if (state == "OUT")
                {
                    // The slide out uses the same speed and snap, then hides the panel, which also
                    // hides the hand on the next Heartbeat.
                    if ((Math.Abs(position.X - startPos.X) + Math.Abs(position.Y - startPos.Y)) > 8)
                    {
                        if (y < startPos.Y)
                            y += 15 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        else
                            if (y > startPos.Y)
                                y -= 15 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }
                    else
                    {
                        y = startPos.Y;
                        visible = false;
                    }

                }

            
        }

        

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (state == "IN")
            {
                // Re-picks the map sprite on every fixed step while shown, so an unlock made while
                // the menu is open appears at once.
                if (Global.MoonUnlocked)
                    sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/LevelSelectb");
                else
                    sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/LevelSelect");
            }
            // Rotating (0, 3) and (0, -3) by the growing angle moves positionB and positionC
            // around position on a circle of radius 3. positionB gives the shadow text its wobble.
            rotation += .08f;
            positionB = position + Vector2.Transform(new Vector2(0, 3), Matrix.CreateRotationZ(rotation));
            positionC = position + Vector2.Transform(new Vector2(0, -3), Matrix.CreateRotationZ(rotation));


        }

        public override void Draw()
        {
            base.Draw();
            if (state == "IN")
            {
                // displayedText is centered over the sprite. The next letter sits just right of
                // its right edge, starting 28 units above the line and dropping by
                // min(letterOffset, 26), so it settles 2 units above.
                string displayedText = text.ToUpperInvariant();
                string oncomingText = displayedText.Length < names[currentSelection].Length ? names[currentSelection][displayedText.Length].ToString() : "";

                SPPGraphics.DrawString(fontLarge, oncomingText.ToUpperInvariant(), new Vector2(position.X - fontLarge.MeasureString(displayedText).X / 2 + sprite.Width / 2 + fontLarge.MeasureString(displayedText).X, position.Y + sprite.Height / 2 - 96 - 28 + Math.Min(letterOffset, 26)), Color.White * spriteAlpha, 0.0f, spriteOrigin, scaleXY * scale, spriteEffect, 0.0015f);
                SPPGraphics.DrawString(fontLarge, displayedText, new Vector2(position.X - fontLarge.MeasureString(displayedText).X / 2 + sprite.Width / 2, position.Y + sprite.Height / 2 - 96), Color.White * spriteAlpha, 0.0f, spriteOrigin, scaleXY * scale, spriteEffect, 0.0015f);
                // The black copy follows the wobbling positionB on a deeper layer, so it reads as
                // a moving shadow behind the white text.
                SPPGraphics.DrawString(fontLarge, displayedText, new Vector2(positionB.X - fontLarge.MeasureString(displayedText).X / 2 + sprite.Width / 2, positionB.Y + sprite.Height / 2 - 96), Color.Black * spriteAlpha, 0.0f, spriteOrigin, scaleXY * scale, spriteEffect, layer - 0.004f);


                // Three checker strips, each offset by half a texture width, so neighbouring
                // strips overlap.
                DrawSprite(checkers, (int)position.X - 112, (int)position.Y - 44 + 4, .6f, 0f, .5f, layer - 0.001f, 1f, 1f, 1f);
                DrawSprite(checkers, (int)position.X + checkers.Width / 2 - 112, (int)position.Y - 44 + 4, .6f, 0f, .5f, layer - 0.001f, 1f, 1f, 1f);
                DrawSprite(checkers, (int)position.X + checkers.Width - 112, (int)position.Y - 44 + 4, .6f, 0f, .5f, layer - 0.001f, 1f, 1f, 1f);

                // Lock icons cover each still-locked level from index 1 to 5 at fixed spots on the
                // map; index 0 never gets one.
                if (!Global.levelUnlocks[1])
                    DrawSprite(lockSprite, (int)x + sprite.Width / 2 + 20 - 31, (int)y - 32 + sprite.Height / 2+40, 1, 0, 1, layer - .01f, 1, 1, 1);
                if (!Global.levelUnlocks[2])
                    DrawSprite(lockSprite, (int)x + 82 + sprite.Width / 2 - 28, (int)y + sprite.Height / 2+44, 1, 0, 1, layer - .01f, 1, 1, 1);
                if (!Global.levelUnlocks[3])
                    DrawSprite(lockSprite, (int)x - 10 + sprite.Width / 2 - 13, (int)y - 72 + sprite.Height / 2 + 38, 1, 0, 1, layer - .01f, 1, 1, 1);
                if (!Global.levelUnlocks[4])
                    DrawSprite(lockSprite, (int)x - 64 + sprite.Width / 2 - 28, (int)y - 70 + sprite.Height / 2 + 40, 1, 0, 1, layer - .01f, 1, 1, 1);
                if (!Global.levelUnlocks[5])
                    DrawSprite(lockSprite, (int)x + 62 + sprite.Width / 2 - 32, (int)y - 88 + sprite.Height / 2 + 40, 1, 0, 1, layer - .01f, 1, 1, 1);

                var bestScore = "";
                var scoreOffset = 0;
                // For regular levels with fewer gems collected than required, the text shows
                // progress, so 12 of 20 gives "12 / 20". Otherwise it shows the best jewel count
                // on two lines, lifted 5 units.
                if (currentSelection != 6 && currentSelection != 7)
                {
                    if (Global.totalGemsPerLevel[currentSelection] < Global.requiredGemsPerLevel[currentSelection] && currentSelection < 6)
                    {
                        bestScore = Global.totalGemsPerLevel[currentSelection].ToString() +
                                                      " / " +
                                                      Global.requiredGemsPerLevel[currentSelection].ToString();
                    }
                    else
                    {
                        bestScore = "BEST: \n" + Global.bestJewelsEver[currentSelection].ToString();
                        scoreOffset = -5;
                    }
                }
                else
                {
                    // The moon entry shows its own best count; the glitch entry shows no score.
                    if (currentSelection == 6)//MOON
                    {
                        bestScore = "BEST: \n" + Global.bestMoonJewels.ToString();
                    }
                    else
                    {
                        bestScore = "";
                    }
                    scoreOffset = -5;
                }
                // The score text and jewel icon appear only in single player, with the icon placed
                // 88 right of and 55 above the panel.
                if (!(MainMenuScreen.characterSelect.isMultiplayer))
                {
                    SPPGraphics.DrawString(font, bestScore,
                            position + new Vector2(328, 64+ scoreOffset), Color.White * spriteAlpha, 0.0f, spriteOrigin, scaleXY * scale, spriteEffect, layer - 0.004f);
                    jewl.x = position.X + 88;
                    jewl.y = position.Y - 55;
                    jewl.visible = true;
                }
            }
            else
            {
                // Hides the jewel whenever the panel isn't "IN".
                jewl.visible = false;
            }
        }
    }
}
