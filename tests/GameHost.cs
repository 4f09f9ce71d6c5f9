using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Menus;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Options;
using AlbumScreen = SuperPuzzlePlatformerDeluxe.testgame.Menus.AlbumScreen.AlbumScreen;
using ChallengesMenu = SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu.ChallengesMenu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the game on one thread of its own, the way the program starts it (a Main whose first
    /// frame has run LoadContent), and runs each test's body on that thread, so the graphics
    /// device and the game's static state are used from one place only.
    /// </summary>
    public static class GameHost
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static Main game;
        private static bool started;
        public static string SaveFolder;

        /// <summary>
        /// Started on first use rather than in a static constructor, whose lock the game's thread
        /// would wait on.
        /// </summary>
        private static void Start()
        {
            started = true;
            SaveFolder = Path.Combine(Path.GetTempPath(), "spp-tests-" + Environment.ProcessId) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(SaveFolder);
            Exception failed = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                try
                {
                    SteamAPICLI.SetTempDirectory(SaveFolder);
                    SteamAPICLI.Init();
                    game = new Main();
                    game.RunOneFrame();
                }
                catch (Exception e)
                {
                    failed = e;
                }
                ready.Set();
                foreach (Action a in work.GetConsumingEnumerable())
                    a();
            });
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            if (failed != null)
                throw new InvalidOperationException("The game did not start", failed);
        }

        /// <summary>
        /// Runs body on the game's thread and rethrows what it throws.
        /// </summary>
        public static void Run(Action body)
        {
            lock (work)
            {
                if (!started)
                    Start();
            }
            Exception failed = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failed = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failed != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
        }

        /// <summary>
        /// Steps the current level as Main.Update does while the window is active: one update and
        /// one fixed step of 1/fps s per frame, with input left as the test set it.
        /// </summary>
        public static void Tick(int frames, int fps = 60)
        {
            TimeSpan step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / fps);
            for (int i = 0; i < frames; i++)
            {
                elapsed += step;
                GameTime time = new GameTime(elapsed, step);
                // As Game.Tick does, so sounds that have finished give their voices back.
                FrameworkDispatcher.Update();
                Main.level.Update(time);
                Main.level.FixedUpdate(time);
                Main.UpdateTimers(time);
            }
        }

        private static TimeSpan elapsed;

        /// <summary>
        /// Puts back the shared state a fresh start has, so that no test depends on those run
        /// before it: no timer left to fire (a transition, a dying player, a screen's wait), no
        /// players, new main menu panels, a fresh save's progress, the default bindings on the
        /// keyboard with no key held, the run's values reset, and an empty level.
        /// </summary>
        public static void Reset()
        {
            Run(() =>
            {
                Main.ClearTimers();
                Level.player = Level.playerOne = Level.playerTwo = null;
                CharacterSelectScreen.currentSelection = CharacterSelectScreen.currentSelectionPlayerTwo = 1;
                MainMenuScreen.title = new MainMenuTitle();
                MainMenuScreen.mainMenu = new MainMenuMenu(Main.gameWidth / 4, Main.gameHeight / 4 + 25);
                MainMenuScreen.overlay = new MainMenuOverlay();
                MainMenuScreen.overlayB = new MainMenuOverlayB();
                MainMenuScreen.levelSelect = new LevelSelectMenuB(Main.gameWidth / 4, Main.gameHeight / 4);
                MainMenuScreen.characterSelect = new CharacterSelectScreen(0, 0);
                MainMenuScreen.optionsMenu = new OptionsMenu();
                MainMenuScreen.multiplayerOptionsMenu = new MultiplayerOptionsMenu();
                MainMenuScreen.playMenu = new PlayMenu();
                MainMenuScreen.albumScreen = new AlbumScreen();
                MainMenuScreen.challengesMenu = new ChallengesMenu();
                MainMenuScreen.unlockMessage = new UnlockMessage();
                MainMenuScreen.message = new Message();
                MainMenuScreen.levelSelectHighscore = new LevelSelectHighscoreDisplay();
                MainMenuScreen.ticker = new MainMenuTicker();
                HighscoreScreen.unlockMessage = new UnlockMessage();

                // DeleteSave also asks for a save, which a fresh start has not written.
                Main.DeleteSave();
                Main.isSaving = false;
                Global.resetGlobals();
                Global.GAMESTATE = "";
                Global.PLAYERSTATE = "ALIVE";
                Global.currentLevel = 1;
                // The start-up load finds the (empty) save, so it is not a first play.
                Global.firstTime = false;
                Global.beezleDead = false;
                Global.currentPlayerType = Player.playerTypes.Astro;
                Global.currentPlayerTwoType = Player.playerTypes.Cape;
                SPPInput.mappings = SPPInput.duplicateMappings(InputDefaults.defaultMappings);
                foreach (SPPInputProfiles profile in new[] { SPPInputProfiles.SinglePlayer, SPPInputProfiles.MPPlayer1, SPPInputProfiles.MPPlayer2, SPPInputProfiles.HighscoreInput })
                    SPPInput.ForceKeyboardAsLastInput(profile);
                SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
                SPPInput.keyboardPress = false;
                Main.level = new Level();
                Tick(1);
            });
        }

        /// <summary>
        /// Runs whole frames of the game (Update and Draw), as the program's loop does.
        /// </summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }
    }

    /// <summary>
    /// A test of the running game: xunit makes one per test, which starts from a reset game.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            GameHost.Reset();
        }
    }
}
