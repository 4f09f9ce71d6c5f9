/*
 * Drives the game from its splash screen through the menus into a level, and checks settings,
 * music, the exit save and display toggles, all inside GameHost.Run. Input goes through Press,
 * which sets SPPInput's current and previous keyboard states around ticks, or through key states
 * set directly before whole frames. The menu panels are static fields of MainMenuScreen that
 * outlive each screen. For that reason OpenMainMenu sets every panel back to a known state before
 * it builds a new MainMenuScreen. Private state is read and set with Field and SetField, and tests
 * assert on panel state strings, Global fields and the saved XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;
using Xunit;

namespace Tests
{
    public class StartupTests : GameTest
    {
        /// <summary>
        /// One press of key through SPPInput as the menus read it, held for one frame.
        /// </summary>
        static void Press(Keys key, int framesAfter = 1)
        {
            // Clearing prev first makes the key a fresh key-down on the next tick, even though the
            // last Press left its own key in prev.
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            SPPInput.UpdateLastInputDeviceStatus();
            GameHost.Tick(1);
            // After the press tick the key is in prev and released in keyState, so the first of
            // the framesAfter ticks sees a release. Press(Keys.Enter, 60) runs 61 ticks and
            // returns with Enter still in prev.
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState();
            GameHost.Tick(framesAfter);
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(owner, value);
        }

        /// <summary>
        /// A fresh main menu as the splash hands over to it, waiting at "PRESS @ TO START".
        /// </summary>
        static void OpenMainMenu()
        {
            // Nine unlock flags with only the first and last true, so most slots start locked.
            Global.characterUnlocks = new bool[] { true, false, false, false, false, false, false, false, true };
            Global.AstroCharUnlocked = false;
            Global.AstroCharALREADYUnlocked = false;
            MainMenuScreen.unlockMessage.state = "OUT";
            // Only the title is left in START and every other panel is set OUT, so the new screen
            // opens on the title and not on a panel left open by an earlier test.
            MainMenuScreen.title.state = "START";
            MainMenuScreen.mainMenu.state = "OUT";
            MainMenuScreen.playMenu.state = "OUT";
            MainMenuScreen.characterSelect.state = "OUT";
            MainMenuScreen.levelSelect.state = "OUT";
            MainMenuScreen.message.state = "OUT";
            MainMenuScreen.characterSelect.isMultiplayer = false;
            SetField(MainMenuScreen.mainMenu, "currentSelection", 0);
            SetField(MainMenuScreen.playMenu, "currentSelection", 0);
            Main.level = new MainMenuScreen();
            GameHost.Tick(150);
        }

        [Fact]
        public void SplashCreatesTheMusicPreloadsAndHandsOverToTheMainMenu()
        {
            GameHost.Run(() =>
            {
                Main.level = new SplashScreen();
                // Two ticks in, the music manager exists and sound effects are loaded while the
                // splash is still the level.
                GameHost.Tick(2);
                Assert.NotNull(Main.musicManager);
                Assert.True(SPPContent.sfxLoaded);
                Assert.IsType<SplashScreen>(Main.level);

                // 200 more ticks hand over to the main menu, and its music is playing one tick
                // after that.
                GameHost.Tick(200);
                Assert.IsType<MainMenuScreen>(Main.level);
                GameHost.Tick(1);
                Assert.Equal(SoundState.Playing, Main.musicManager.currentCue.State);
            });
        }

        /// <summary>
        /// The title waits for Confirm, then each Confirm opens the
        /// next panel down to the pre-level screen and its title card.
        /// </summary>
        [Fact]
        public void ConfirmWalksFromTheTitleToThePreLevelTitleCard()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                Press(Keys.Enter, 60);
                Assert.Equal("IN", MainMenuScreen.mainMenu.state);
                Assert.Equal("IN", MainMenuScreen.ticker.state);

                Press(Keys.Enter, 60);
                Assert.Equal("IN", MainMenuScreen.playMenu.state);

                Press(Keys.Enter, 60);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);
                Assert.False(MainMenuScreen.characterSelect.isMultiplayer);

                // Slot 1 is the Cape, as the assertion on currentPlayerType after the swipe shows.
                CharacterSelectScreen.currentSelection = 1;
                // The swipe over the screen ends on its target even at 7 frames a second, where
                // one step is 128 px.
                Press(Keys.Enter, 1);
                GameHost.Tick(30, 7);
                Assert.Empty(Main.level.Things.OfType<Swipe>());
                GameHost.Tick(60);
                Assert.Equal(Player.playerTypes.Cape, Global.currentPlayerType);
                Assert.Equal("IN", MainMenuScreen.levelSelect.state);

                // Row 0 starts level 1, so currentLevel is the row plus one; row 1 giving level 2
                // in the gems test shows the same.
                MainMenuScreen.levelSelect.currentSelection = 0;
                Press(Keys.Enter, 1);
                Assert.Equal(1, Global.currentLevel);
                // Ticks one frame at a time, for up to 300 frames, until the transition reaches
                // PreLevelScreen. This keeps the test from depending on the transition's exact
                // length; if the screen never arrives, the next assertion fails.
                for (int i = 0; i < 300 && !(Main.level is PreLevelScreen); i++)
                    GameHost.Tick(1);
                Assert.IsType<PreLevelScreen>(Main.level);

                GameHost.Tick(80);
                Thing card = Main.level.Things.OfType<TitleCardB>().First();
                Assert.Equal("TROUBLESOME TECH", Field(card, "text"));
                Assert.InRange(card.x, 0, Main.gameWidth / 2);
                Assert.Equal(SoundState.Playing, Main.musicManager.currentCue.State);
                ((ACTimer)Field(Main.level.Things.OfType<PreLevelDisplay>().First(), "goTimer")).Stop();
            });
        }

        /// <summary>
        /// A slot is picked only when its outfit is unlocked, the Space Suit also needing
        /// AstroCharUnlocked; a tile that can't be picked is drawn dark.
        /// </summary>
        [Fact]
        public void LockedOutfitsAreRefusedAndShownDark()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.characterSelect.isMultiplayer = false;
                MainMenuScreen.characterSelect.state = "IN";
                GameHost.Tick(60);

                // OpenMainMenu's flags leave slot 2 locked, so Confirm leaves the panel IN.
                CharacterSelectScreen.currentSelection = 2;
                Press(Keys.Enter, 2);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);

                // Slot 9 is the Space Suit. With the Astro flags false it is refused too, yet
                // still drawn, with red below 255.
                CharacterSelectScreen.currentSelection = 9;
                Press(Keys.Enter, 2);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);
                Thing spaceSuit = (Thing)Field(MainMenuScreen.characterSelect, "selection9");
                Assert.True(spaceSuit.visible);
                Assert.True(spaceSuit.r < 255);

                // Both flags are set before the same press is repeated. Now the tile is at full
                // red, the panel closes and Astro is chosen.
                Global.AstroCharUnlocked = true;
                Global.AstroCharALREADYUnlocked = true;
                Press(Keys.Enter, 2);
                Assert.Equal(255, spaceSuit.r);
                Assert.Equal("OUT", MainMenuScreen.characterSelect.state);
                Assert.Equal(Player.playerTypes.Astro, Global.currentPlayerType);
            });
        }

        /// <summary>
        /// A track fades in from silence to the music volume, is silenced while ducked, is
        /// paused (not lost) under another track, and fadeMusic stops it.
        /// </summary>
        [Fact]
        public void MusicFadesInDucksPausesAndFadesOut()
        {
            GameHost.Run(() =>
            {
                // A GameTime whose elapsed time is one whole second, so each Update advances a
                // fade by a full second.
                GameTime second = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1));
                Global.volumeMusic = 0.5f;
                Global.musicDuck = 1;
                MusicManager.deltaVolume = 1;
                MusicManager music = new MusicManager();

                // With volumeMusic 0.5, musicDuck 1 and deltaVolume 1, one second-long Update
                // takes the new track from 0 to 0.5 and no further.
                music.playMusic(MusicManager.MainMenuMusic, 2, false);
                Assert.Equal(0, music.currentCue.Volume);
                music.Update(second);
                Assert.Equal(0.5f, music.currentCue.Volume, 3);

                // duck(-1) followed by a second's Update brings the volume to 0; unDuck is called
                // before the next step.
                music.duck(-1);
                music.Update(second);
                Assert.Equal(0, music.currentCue.Volume, 3);
                music.unDuck();

                // Kept to check that playing DeleteSaveMusic with true pauses this cue into
                // pausedCue instead of stopping it.
                SoundEffectInstance menu = music.currentCue;
                music.playMusic(MusicManager.DeleteSaveMusic, 1, true);
                Assert.Same(menu, music.pausedCue);
                Assert.Equal(SoundState.Paused, menu.State);

                // fadeMusic plus one second-long Update leaves the new track Stopped; the paused
                // menu cue is stopped by hand afterwards.
                music.fadeMusic();
                music.Update(second);
                Assert.Equal(SoundState.Stopped, music.currentCue.State);
                music.pausedCue.Stop();
            });
        }

        /// <summary>
        /// The other rows of the main and play menus open their panels; a
        /// multiplayer start without a pad also shows the gamepad hint. The album's times are
        /// written M:SS, or H:MM:SS from an hour up.
        /// </summary>
        [Fact]
        public void MenuRowsOpenTheirPanels()
        {
            GameHost.Run(() =>
            {
                // Each entry names the menu to open, the row to confirm and a function that reads
                // the panel that row should open. The last entry returns single when
                // characterSelect is not in multiplayer, so a single-player start fails the IN
                // check.
                var rows = new (Thing menu, int row, Func<string> opened)[]
                {
                    (MainMenuScreen.mainMenu, 1, () => MainMenuScreen.albumScreen.state),
                    (MainMenuScreen.mainMenu, 2, () => MainMenuScreen.optionsMenu.state),
                    (MainMenuScreen.playMenu, 2, () => MainMenuScreen.challengesMenu.state),
                    (MainMenuScreen.playMenu, 1, () => MainMenuScreen.characterSelect.isMultiplayer ? MainMenuScreen.characterSelect.state : "single"),
                };
                foreach (var (menu, row, opened) in rows)
                {
                    // Every row starts from a fresh screen with the title IN and the three target
                    // panels OUT, so a panel left open by the previous row cannot pass the check.
                    OpenMainMenu();
                    MainMenuScreen.title.state = "IN";
                    MainMenuScreen.albumScreen.state = "OUT";
                    MainMenuScreen.optionsMenu.state = "OUT";
                    MainMenuScreen.challengesMenu.state = "OUT";
                    SetField(menu, "state", "IN");
                    GameHost.Tick(60);
                    SetField(menu, "currentSelection", row);
                    Press(Keys.Enter, 30);
                    Assert.Equal("IN", opened());
                }
                // OpenMainMenu sets message OUT on each pass, so IN here comes from the last row,
                // the multiplayer start.
                Assert.Equal("IN", MainMenuScreen.message.state);

                // 75.9 s is 1 min 15 s with the fraction dropped, not rounded to 1:16, and 3725 s
                // is 1 h 2 min 5 s. The second argument 2 adds two decimals, so 7.25 gives
                // 0:07.25.
                Assert.Equal("1:15", TimeFormat.formatTime(75.9f));
                Assert.Equal("1:02:05", TimeFormat.formatTime(3725f));
                Assert.Equal("0:07.25", TimeFormat.formatTime(7.25f, 2));
            });
        }

        /// <summary>
        /// EXIT asks for a save and closes the game in the same frame; what changed since the
        /// last save is written as the game exits, with no Update after it.
        /// </summary>
        [Fact]
        public void ExitWritesWhatChangedBeforeTheGameCloses()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                Press(Keys.Enter, 60);
                SetField(MainMenuScreen.mainMenu, "currentSelection", 3);
                Global.totalDeaths = 42;

                // Enter down on the keyboard as SDL reports it, for one whole frame of the game.
                List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                keys.Add(Keys.Enter);
                GameHost.Frames(1);
                keys.Remove(Keys.Enter);

                Assert.Contains("<totalDeaths>42</totalDeaths>", File.ReadAllText(GameHost.SaveFolder + "savegame.sav"));
            });
        }

        /// <summary>
        /// In OPTIONS, Right and Left step the SFX and MUSIC volumes by a tenth and
        /// stop at 1 and 0; FULLSCREEN, RUMBLE and BLAST PROCESSING toggle; Cancel goes back to the
        /// main menu and saves the volumes.
        /// </summary>
        [Fact]
        public void OptionsChangeTheSettingsAndCancelSavesThem()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.optionsMenu.state = "IN";
                GameHost.Tick(90);

                // Each value is a tenth from its limit, so one step reaches the limit and the next
                // shows the clamp: 0.9 + 0.1 = 1 stays 1, and 0.1 - 0.1 = 0 stays 0.
                Global.sfxVolume = 0.9f;
                Global.volumeMusic = 0.1f;
                Press(Keys.Right);
                // Compared to 3 decimals because 0.9f + 0.1f need not be exactly 1 in float; the
                // clamped value after the second Right is compared exactly.
                Assert.Equal(1f, Global.sfxVolume, 3);
                Press(Keys.Right);
                Assert.Equal(1f, Global.sfxVolume);
                Press(Keys.Down);
                Press(Keys.Left);
                Assert.Equal(0f, Global.volumeMusic);
                Press(Keys.Left);
                Assert.Equal(0f, Global.volumeMusic);
                Press(Keys.Right);
                Assert.Equal(0.1f, Global.volumeMusic, 3);

                // The rows run SFX, MUSIC, FULLSCREEN, RUMBLE, BLAST PROCESSING, and on FULLSCREEN
                // both Enter and Left flip the setting. Rumble and blast hold whatever earlier
                // tests left, so for those only the flip is checked.
                Press(Keys.Down);
                Press(Keys.Enter);
                Assert.True(Main.isFullscreen);
                Press(Keys.Left);
                Assert.False(Main.isFullscreen);
                bool rumble = Global.enableRumble, blast = Global.effectsQuality;
                Press(Keys.Down);
                Press(Keys.Enter);
                Assert.Equal(!rumble, Global.enableRumble);
                Press(Keys.Down);
                Press(Keys.Right);
                Assert.Equal(!blast, Global.effectsQuality);

                Press(Keys.Back);
                Assert.Equal("IN", MainMenuScreen.mainMenu.state);
                Assert.Equal("IN", MainMenuScreen.title.state);
                Assert.Equal("OUT", MainMenuScreen.optionsMenu.state);
                // One frame, so the save requested by Cancel is written; in the file the music
                // volume appears as musicVolume, not volumeMusic.
                GameHost.Frames(1);
                string save = File.ReadAllText(GameHost.SaveFolder + "savegame.sav");
                Assert.Contains("<sfxVolume>1</sfxVolume>", save);
                Assert.Contains("<musicVolume>0.1</musicVolume>", save);
            });
        }

        /// <summary>
        /// A locked node ignores Confirm; once level 1 has its 4 gems the next
        /// level is unlocked, announced once, and starts. Special opens the node's highscores.
        /// </summary>
        [Fact]
        public void GemsUnlockTheNextLevelWhichIsAnnouncedAndStarts()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                // Only level 1 is unlocked and announced, and no level has gems, so row 1 starts
                // locked.
                Global.levelUnlocks = new bool[] { true, false, false, false, false, false };
                Global.levelAlreadyUnlocked = new bool[] { true, false, false, false, false, false };
                Global.totalGemsPerLevel = new int[] { 0, 0, 0, 0, 0, 0 };
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.levelSelect.state = "IN";
                GameHost.Tick(60);

                MainMenuScreen.levelSelect.currentSelection = 1;
                // canSelect is still true after Confirm on the locked row, which shows that no
                // level was started.
                Press(Keys.Enter, 2);
                Assert.True(MainMenuScreen.levelSelect.canSelect);

                // LeftShift acts as Special and opens the node's highscore panel, which the test
                // then closes by hand.
                Press(Keys.LeftShift, 30);
                Assert.Equal("IN", MainMenuScreen.levelSelectHighscore.state);
                MainMenuScreen.levelSelectHighscore.state = "OUT";

                // Four gems on level 1 are enough: two ticks later level 2 is unlocked and marked
                // announced, and the unlock message is IN.
                Global.totalGemsPerLevel[0] = 4;
                GameHost.Tick(2);
                Assert.True(Global.levelUnlocks[1]);
                Assert.True(Global.levelAlreadyUnlocked[1]);
                Assert.Equal("IN", MainMenuScreen.unlockMessage.state);
                MainMenuScreen.unlockMessage.state = "OUT";

                // The same row now starts: canSelect drops to false and currentLevel becomes 2.
                // Transition.step is then stopped before the test ends.
                Press(Keys.Enter, 2);
                Assert.False(MainMenuScreen.levelSelect.canSelect);
                Assert.Equal(2, Global.currentLevel);
                Transition.step.Stop();
            });
        }

        /// <summary>
        /// With -windowed a save that says fullscreen still starts in a window.
        /// </summary>
        [Fact]
        public void WindowedFlagOverridesTheSavedFullscreen()
        {
            GameHost.Run(() =>
            {
                // The private Save is called directly, so the file exists at once rather than
                // after a frame.
                typeof(Main).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Main.theGame, null);
                string path = GameHost.SaveFolder + "savegame.sav";
                // Replace changes the text only if the file says false; either way it now says
                // true.
                System.IO.File.WriteAllText(path, System.IO.File.ReadAllText(path).Replace("<isFullscreen>false</isFullscreen>", "<isFullscreen>true</isFullscreen>"));

                Global.forceWindow = true;
                typeof(Main).GetMethod("loadData", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Main.theGame, new object[] { false, new Global.SaveGameData() });
                Global.forceWindow = false;

                Assert.False(Main.isFullscreen);
                Assert.False(Main.graphicsDevice.PresentationParameters.IsFullScreen);
            });
        }

        /// <summary>
        /// Whole frames of the game update and draw the menu; F4 and Alt+Enter toggle
        /// fullscreen and back to the 1280x800 window.
        /// </summary>
        [Fact]
        public void FramesRunAndF4AndAltEnterToggleFullscreen()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                float wave = (float)Field(Main.level, "wave");
                GameHost.Frames(3);
                Assert.NotEqual(wave, (float)Field(Main.level, "wave"));

                SPPInput.keyStatePrev = new KeyboardState();
                SPPInput.keyState = new KeyboardState(Keys.F4);
                GameHost.Frames(1);
                Assert.True(Main.isFullscreen);

                // Alt is already down in prev and Enter is new, so the frame sees Alt held while
                // Enter is pressed.
                SPPInput.keyStatePrev = new KeyboardState(Keys.LeftAlt);
                SPPInput.keyState = new KeyboardState(Keys.LeftAlt, Keys.Enter);
                GameHost.Frames(1);
                SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
                Assert.False(Main.isFullscreen);
                Assert.Equal(1280, Main.graphicsDevice.PresentationParameters.BackBufferWidth);
            });
        }

        /// <summary>
        /// A first play waits in TUTORIAL until Confirm; then READY counts down to PLAY.
        /// </summary>
        [Fact]
        public void TutorialEndsOnConfirmAndTheCountdownStarts()
        {
            GameHost.Run(() =>
            {
                Main.level = new Level();
                GameHost.Tick(1);
                Global.firstTime = true;
                Main.level.addThing(new ReadyBreak());
                GameHost.Tick(30);
                Assert.Equal("TUTORIAL", Global.GAMESTATE);

                // Confirm leaves TUTORIAL for READY and clears firstTime.
                Press(Keys.Enter, 2);
                Assert.Equal("READY", Global.GAMESTATE);
                Assert.False(Global.firstTime);
                GameHost.Tick(160);
                Assert.Equal("PLAY", Global.GAMESTATE);
            });
        }

        /// <summary>
        /// The mode-7 floors of the menu scroll, and fade out towards their horizon.
        /// </summary>
        [Fact]
        public void MenuFloorScrollsAndFadesTowardsItsHorizon()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                Mode7b water = (Mode7b)Field(Main.level, "water");
                var lines = (System.Collections.Generic.List<ScanLine>)Field(water, "scanList");
                Assert.Equal(180, lines.Count);
                Assert.Equal(0, lines[0].color.A);
                Assert.Equal(255, lines[179].color.A);
                Assert.Equal(1, lines[1].y - lines[0].y);

                // ToArray copies the row values now, so the comparison after 30 ticks shows
                // whether any line's row changed.
                int[] rows = lines.Select(l => l.row).ToArray();
                GameHost.Tick(30);
                Assert.NotEqual(rows, lines.Select(l => l.row).ToArray());
            });
        }
    }
}
