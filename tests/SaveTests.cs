/*
 * Checks the game's save, load, platform and crash-log paths through its own code, inside
 * GameHost.Run. Several tests set static state on Global, Highscores or SPPInput, write it with
 * Save, change it, then call Load and assert on what came back. Load reaches Main's private
 * loadData by reflection. Press and Hold feed keys by writing SPPInput's current and previous
 * keyboard states around ticks, and Field reads private or static fields. Game state is static and
 * shared between tests, so several tests put back the mappings, level, score or menu state they
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Saving, loading, the Steam stand-in's achievements and leaderboards, crash logging and
    /// clearing the save, each through the game's own code.
    /// </summary>
    public class SaveTests : GameTest
    {
        static string SaveFile { get { return GameHost.SaveFolder + "savegame.sav"; } }

        /// <summary>
        /// Main.SaveGame only asks for a save; the next frame writes it.
        /// </summary>
        static void Save()
        {
            Main.SaveGame();
            GameHost.Frames(1);
        }

        /// <summary>
        /// The start-up load (Main.LoadContent's loadData).
        /// </summary>
        static void Load()
        {
            // GetMethod returns null when no private instance method has this name, so a rename
            // shows up here as a NullReferenceException rather than a failed assertion.
            typeof(Main).GetMethod("loadData", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Main.theGame, new object[] { false, new Global.SaveGameData() });
        }

        /// <summary>
        /// Runs three ticks in all: key-down and release from Hold(key, 1), then one frame with
        /// nothing held, so two Presses in a row each read as a fresh key-down.
        /// </summary>
        static void Press(Keys key)
        {
            Hold(key, 1);
            GameHost.Tick(1);
        }

        /// <summary>
        /// The first tick sees the key down with prev empty, which is a new press. The next frames
        /// - 1 ticks see it held, and a last tick sees it released while prev still holds it.
        /// Hold(Keys.Right, 40) runs 1 + 39 + 1 = 41 ticks and leaves both states empty.
        /// </summary>
        static void Hold(Keys key, int frames)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            GameHost.Tick(1);
            SPPInput.keyStatePrev = SPPInput.keyState;
            GameHost.Tick(frames - 1);
            SPPInput.keyState = new KeyboardState();
            GameHost.Tick(1);
            SPPInput.keyStatePrev = SPPInput.keyState;
        }

        /// <summary>
        /// A Type as owner means a static field of that type, read with a null target; anything
        /// else is searched by its runtime type. Private fields declared only on a base class are
        /// not found that way, and an unknown name makes GetField return null and GetValue throw.
        /// </summary>
        static object Field(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .GetValue(owner is Type ? null : owner);
        }

        [Fact]
        public void SavedResultsComeBackOnLoad()
        {
            GameHost.Run(() =>
            {
                // Each value here differs from what the reset below writes, so each assertion
                // after Load can pass only if the value came from the file.
                Highscores.level3[0, 0] = "ZED";
                Highscores.level3[0, 1] = "4321";
                Highscores.level3[0, 2] = "ninja";
                Global.totalDeaths = 17;
                Global.characterUnlocks[2] = true;
                Global.bestJewelsEver = new int[] { 1, 2, 3, 4, 5, 6 };
                SPPInput.mappings[SPPInputProfiles.SinglePlayer][0].mappings[SPPKeys.Jump] = (int)Keys.Z;
                // Emptied before saving, so the single-entry check after Load cannot pass by
                // reading this list back.
                SPPInput.mappings[SPPInputProfiles.HighscoreInput] = new List<InputDeviceConfig>();
                Save();
                Assert.Contains("<SaveGameData", File.ReadAllText(SaveFile));

                Highscores.reset();
                Global.totalDeaths = 0;
                Global.characterUnlocks[2] = false;
                Global.bestJewelsEver = new int[] { 0, 0, 0, 0, 0, 0 };
                SPPInput.mappings = SPPInput.duplicateMappings(InputDefaults.defaultMappings);
                Load();

                Assert.Equal(new[] { "ZED", "4321", "ninja" }, new[] { Highscores.level3[0, 0], Highscores.level3[0, 1], Highscores.level3[0, 2] });
                Assert.Equal(17, Global.totalDeaths);
                Assert.True(Global.characterUnlocks[2]);
                Assert.Equal(new int[] { 1, 2, 3, 4, 5, 6 }, Global.bestJewelsEver);
                Assert.Equal((int)Keys.Z, SPPInput.mappings[SPPInputProfiles.SinglePlayer][0].mappings[SPPKeys.Jump]);
                // The highscore keyboard profile is put back on every load.
                Assert.Same(InputDefaults.kDefaultKeyboard, Assert.Single(SPPInput.mappings[SPPInputProfiles.HighscoreInput]));
                SPPInput.mappings = SPPInput.duplicateMappings(InputDefaults.defaultMappings);
            });
        }

        [Fact]
        public void EmptyOrMalformedSaveLeavesValuesAsTheyAre()
        {
            GameHost.Run(() =>
            {
                foreach (string contents in new[] { "", "<SaveGameData><totalDeaths>5</tot" })
                {
                    SteamAPICLI.FileWrite("savegame.sav", contents);
                    // totalDeaths is set after the write. The second string would give 5 if it
                    // parsed, so 3 after Load shows that the failed read changed nothing.
                    Global.totalDeaths = 3;
                    Load();
                    Assert.Equal(3, Global.totalDeaths);
                }
            });
        }

        [Fact]
        public void RevertSaveLoadsTheBackupOnce()
        {
            GameHost.Run(() =>
            {
                Global.totalDeaths = 5;
                Save();
                // The backup is copied while the save still holds 5, before the second Save writes
                // 9.
                SteamAPICLI.FileWrite("savegameBACKUP.sav", File.ReadAllText(SaveFile));
                Global.totalDeaths = 9;
                Save();

                // The second Load must read 9 from the main save again, so the first load has to
                // clear this flag.
                SteamAPICLI.revertSave = true;
                Load();
                Assert.Equal(5, Global.totalDeaths);
                Load();
                Assert.Equal(9, Global.totalDeaths);
            });
        }

        [Fact]
        public void AnUnlockSetsItsAchievement()
        {
            GameHost.Run(() =>
            {
                Global.characterUnlocks[3] = true;
                Main.checkAchievements();
                // The first Field gets a Type and so reads SteamAPICLI's static _core; the second
                // reads that object's achievements set.
                HashSet<string> achievements = (HashSet<string>)Field(Field(typeof(SteamAPICLI), "_core"), "achievements");
                Assert.Contains("fighterUnlock", achievements);
                // Stats were stored, so Main.Update checks again about once a second.
                Assert.True(Main.doAchievementCheck);
            });
        }

        [Fact]
        public void RunScoreIsUploadedAndListedOnTheGlobalPage()
        {
            GameHost.Run(() =>
            {
                Global.currentLevel = 2;
                Global.SCORE = 777;
                GlobalHighscoreDisplay page = new GlobalHighscoreDisplay();
                Main.level.addThing(page);
                GameHost.Tick(3);

                Assert.Equal(2, (int)Field(page, "loadStage"));
                // The run's score is listed under Environment.UserName, and an empty second name
                // shows that no other entry was listed.
                Assert.Equal(Environment.UserName, ((string[])Field(page, "names"))[0]);
                Assert.Equal(777, ((int[])Field(page, "scores"))[0]);
                Assert.Equal("", ((string[])Field(page, "names"))[1]);
                Main.level.removeThing(page);
                Global.currentLevel = 1;
                Global.SCORE = 0;
            });
        }

        [Fact]
        public void UnhandledExceptionIsLogged()
        {
            GameHost.Run(() =>
            {
                StringWriter stderr = new StringWriter();
                TextWriter old = Console.Error;
                Console.SetError(stderr);
                // Program and its handler are non-public, so both are found by reflection. The
                // handler is called with a null sender and a terminating exception carrying the
                // text crash-test.
                typeof(Main).Assembly.GetType("SuperPuzzlePlatformerDeluxe.Program")
                    .GetMethod("UnhandledExceptionTrapper", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(new InvalidOperationException("crash-test"), true) });
                Console.SetError(old);

                string log = File.ReadAllText("spplog.txt");
                // LastIndexOf keeps only the text after the last Windows Build. marker, so entries
                // from earlier runs in the same log cannot satisfy the check. With no marker it
                // returns -1 and Substring throws.
                Assert.Contains("crash-test", log.Substring(log.LastIndexOf("Windows Build.")));
                Assert.Contains("Extra Details", log.Substring(log.LastIndexOf("Windows Build.")));
                Assert.Contains("crash-test", stderr.ToString());
            });
        }

        [Fact]
        public void PunchingTheDiskClearsTheSave()
        {
            GameHost.Run(() =>
            {
                Global.totalDeaths = 12;
                Global.levelUnlocks[1] = true;
                Save();

                // Title, main menu row 2 (OPTIONS), then CLEAR SAVEGAME (Up from the first row)
                // builds the scene.
                Level before = Main.level;
                Main.level = new MainMenuScreen();
                GameHost.Tick(180);
                Press(Keys.Enter);
                GameHost.Tick(60);
                Press(Keys.Down);
                Press(Keys.Down);
                Press(Keys.Enter);
                GameHost.Tick(120);
                Press(Keys.Up);
                Press(Keys.Enter);
                GameHost.Tick(180);
                Player fighter = Level.player;
                Assert.Equal(Player.playerTypes.Fighter, fighter.playerType);
                Assert.False(MainMenuScreen.optionsMenu.deleteSaveMenu.diskBroken);

                // The Fighter walks up to the disk and punches it.
                Hold(Keys.Right, 40);
                // The Shoot key is read from the first device mapping of SinglePlayer, so the test
                // follows whatever that binding is.
                Hold((Keys)SPPInput.mappings[SPPInputProfiles.SinglePlayer][0].mappings[SPPKeys.Shoot], 3);
                Assert.True(MainMenuScreen.optionsMenu.deleteSaveMenu.diskBroken);
                Assert.Equal(0, Global.totalDeaths);

                // 4.4 s later the scene closes and the options come back.
                GameHost.Tick(280);
                Assert.Equal("IN", MainMenuScreen.optionsMenu.state);
                Assert.Equal("", Global.GAMESTATE);
                MainMenuScreen.optionsMenu.state = "OUT";
                Main.level = before;

                // One frame, as in Save, so any save asked for during the scene is written before
                // Load reads the file.
                GameHost.Frames(1);
                // These non-zero values are set just before Load, so 0 and false afterwards must
                // come from the cleared file, not from memory.
                Global.totalDeaths = 4;
                Global.levelUnlocks[1] = true;
                Load();
                Assert.Equal(0, Global.totalDeaths);
                Assert.False(Global.levelUnlocks[1]);
            });
        }
    }
}
