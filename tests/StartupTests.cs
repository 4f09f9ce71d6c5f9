using System;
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
using Xunit;

namespace Tests
{
    public class StartupTests
    {
        /// <summary>
        /// One press of key through SPPInput as the menus read it, held for one frame.
        /// </summary>
        static void Press(Keys key, int framesAfter = 1)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            SPPInput.UpdateLastInputDeviceStatus();
            GameHost.Tick(1);
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState();
            GameHost.Tick(framesAfter);
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A fresh main menu as the splash hands over to it, waiting at "PRESS @ TO START".
        /// </summary>
        static void OpenMainMenu()
        {
            Global.characterUnlocks = new bool[] { true, false, false, false, false, false, false, false, true };
            Global.AstroCharUnlocked = false;
            MainMenuScreen.title.state = "START";
            MainMenuScreen.mainMenu.state = "OUT";
            MainMenuScreen.playMenu.state = "OUT";
            MainMenuScreen.characterSelect.state = "OUT";
            MainMenuScreen.levelSelect.state = "OUT";
            Main.level = new MainMenuScreen();
            GameHost.Tick(150);
        }

        [Fact]
        public void J01_J15_J16_SplashCreatesTheMusicPreloadsAndHandsOverToTheMainMenu()
        {
            GameHost.Run(() =>
            {
                Main.level = new SplashScreen();
                GameHost.Tick(2);
                Assert.NotNull(Main.musicManager);
                Assert.True(SPPContent.sfxLoaded);
                Assert.IsType<SplashScreen>(Main.level);

                GameHost.Tick(200);
                Assert.IsType<MainMenuScreen>(Main.level);
                GameHost.Tick(1);
                Assert.Equal(SoundState.Playing, Main.musicManager.currentCue.State);
            });
        }

        /// <summary>
        /// J17, J19, J24, J27, J29, J31: the title waits for Confirm, then each Confirm opens the
        /// next panel down to the pre-level screen and its title card.
        /// </summary>
        [Fact]
        public void J17_to_J31_ConfirmWalksFromTheTitleToThePreLevelTitleCard()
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

                CharacterSelectScreen.currentSelection = 1;
                Console.Error.WriteLine("DBG " + MainMenuScreen.characterSelect.x + " " + Field(MainMenuScreen.characterSelect, "destination") + " " + Field(MainMenuScreen.characterSelect, "canSelect") + " " + MainMenuScreen.unlockMessage.state + MainMenuScreen.multiplayerOptionsMenu.state + MainMenuScreen.message.state);
                Press(Keys.Enter, 60);
                Assert.Equal(Player.playerTypes.Cape, Global.currentPlayerType);
                Assert.Equal("IN", MainMenuScreen.levelSelect.state);

                MainMenuScreen.levelSelect.currentSelection = 0;
                Press(Keys.Enter, 60);
                Assert.Equal(1, Global.currentLevel);
                Assert.IsType<PreLevelScreen>(Main.level);

                GameHost.Tick(80);
                Thing card = Main.level.Things.OfType<TitleCardB>().First();
                Assert.Equal("TROUBLESOME TECH", Field(card, "text"));
                Assert.InRange(card.x, 0, Main.gameWidth / 2);
                Assert.Equal(SoundState.Playing, Main.musicManager.currentCue.State);
            });
        }

        /// <summary>
        /// J27: a slot is picked only when its outfit is unlocked, the Space Suit also needing
        /// AstroCharUnlocked; a tile that can't be picked is drawn dark.
        /// </summary>
        [Fact]
        public void J27_LockedOutfitsAreRefusedAndShownDark()
        {
            GameHost.Run(() =>
            {
                OpenMainMenu();
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.characterSelect.isMultiplayer = false;
                MainMenuScreen.characterSelect.state = "IN";
                GameHost.Tick(60);

                CharacterSelectScreen.currentSelection = 2;
                Press(Keys.Enter, 2);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);

                CharacterSelectScreen.currentSelection = 9;
                Press(Keys.Enter, 2);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);
                Thing spaceSuit = (Thing)Field(MainMenuScreen.characterSelect, "selection9");
                Assert.True(spaceSuit.visible);
                Assert.True(spaceSuit.r < 255);

                Global.AstroCharUnlocked = true;
                Press(Keys.Enter, 2);
                Assert.Equal(255, spaceSuit.r);
                Assert.Equal("OUT", MainMenuScreen.characterSelect.state);
                Assert.Equal(Player.playerTypes.Astro, Global.currentPlayerType);
            });
        }

        /// <summary>
        /// J13: a track fades in from silence to the music volume, is silenced while ducked, is
        /// paused (not lost) under another track, and fadeMusic stops it.
        /// </summary>
        [Fact]
        public void J13_MusicFadesInDucksPausesAndFadesOut()
        {
            GameHost.Run(() =>
            {
                GameTime second = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1));
                Global.volumeMusic = 0.5f;
                Global.musicDuck = 1;
                MusicManager.deltaVolume = 1;
                MusicManager music = new MusicManager();

                music.playMusic(MusicManager.MainMenuMusic, 2, false);
                Assert.Equal(0, music.currentCue.Volume);
                music.Update(second);
                Assert.Equal(0.5f, music.currentCue.Volume, 3);

                music.duck(-1);
                music.Update(second);
                Assert.Equal(0, music.currentCue.Volume, 3);
                music.unDuck();

                SoundEffectInstance menu = music.currentCue;
                music.playMusic(MusicManager.DeleteSaveMusic, 1, true);
                Assert.Same(menu, music.pausedCue);
                Assert.Equal(SoundState.Paused, menu.State);

                music.fadeMusic();
                music.Update(second);
                Assert.Equal(SoundState.Stopped, music.currentCue.State);
                music.pausedCue.Stop();
            });
        }
    }
}
