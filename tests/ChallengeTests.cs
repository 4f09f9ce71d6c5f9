using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.EndScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The challenges: the menu, the eighteen regular challenges, the eight special stages, CLEAR,
    /// FAIL and retry, and the final boss, each through the game's own code.
    /// </summary>
    public class ChallengeTests : GameTest
    {
        /// <summary>
        /// A challenge with a one-second limit, so its ending comes quickly.
        /// </summary>
        class QuickSpikes : Survival_Spikes
        {
            public QuickSpikes() { timeLimit = 1; }
        }

        class QuickTowerDown : Survival_TowerFall
        {
            public QuickTowerDown() { timeLimit = 1; }
        }

        static void NoKeys()
        {
            SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
        }

        static void Press(Keys key)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            GameHost.Tick(1);
            NoKeys();
        }

        static Level Start(int n)
        {
            Global.firstTime = false;
            Global.currentLevel = n;
            Main.level = Global.loadCurrentLevel();
            NoKeys();
            GameHost.Tick(2);
            return Main.level;
        }

        /// <summary>
        /// The main menu as the program first shows it, on level 1, before any challenge.
        /// </summary>
        static void Menu()
        {
            Global.currentLevel = 1;
            Main.level = new MainMenuScreen();
            NoKeys();
            GameHost.Tick(2);
        }

        static void WaitFor<T>(int frames)
        {
            for (int i = 0; i < frames && !(Main.level is T); i++)
            {
                GameHost.Tick(1);
            }
            Assert.IsType<T>(Main.level);
        }

        static object Field(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .GetValue(owner is Type ? null : owner);
        }

        // Confirm on an unlocked entry of either page starts that challenge.
        [Theory]
        [InlineData(0, 3, 104, typeof(DrillChallenge))]
        [InlineData(1, 2, 202, typeof(ChallengeTemplate))]
        public void TheMenuStartsAnUnlockedChallenge(int page, int index, int level, Type type)
        {
            GameHost.Run(() =>
            {
                bool[] unlocks = page == 0 ? Challenges.challengesUnlocks : SpecialChallenges.challengesUnlocks;
                bool[] announced = page == 0 ? Challenges.challengesAlreadyUnlocked : SpecialChallenges.challengesAlreadyUnlocked;
                unlocks[index] = announced[index] = true;
                Menu();
                ChallengesMenu menu = MainMenuScreen.challengesMenu;
                menu.state = "IN";
                menu.page = page;
                menu.GetType().GetField("currentSelection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, index);
                GameHost.Tick(90);

                // The menu takes no input while an unlock banner is up.
                MainMenuScreen.unlockMessage.state = MainMenuScreen.message.state = "OUT";
                Press(Keys.Enter);
                Assert.Equal(level, Global.currentLevel);
                for (int i = 0; i < 300 && !type.IsInstanceOfType(Main.level); i++)
                {
                    GameHost.Tick(1);
                }
                Assert.IsType(type, Main.level);
                // The menu panels are shared by every later main menu.
                menu.state = "OUT";
                menu.page = 0;
            });
        }

        // Each regular challenge starts with the survival HUD and drops blocks in play.
        [Theory]
        [InlineData(101, typeof(Survival_Spikes))]
        [InlineData(102, typeof(Survival_ShootBlock))]
        [InlineData(103, typeof(Survival_TNT))]
        [InlineData(104, typeof(DrillChallenge))]
        [InlineData(105, typeof(Survival_Chainsaws))]
        [InlineData(106, typeof(Survival_Canon))]
        [InlineData(107, typeof(Survival_TowerFall))]
        [InlineData(108, typeof(Survival))]
        [InlineData(109, typeof(Survival_MorningStar))]
        [InlineData(110, typeof(Survival_TowerUp))]
        [InlineData(111, typeof(Survival_Caves))]
        [InlineData(112, typeof(Survival_CavesII))]
        [InlineData(113, typeof(Survival_FireSpinner))]
        [InlineData(114, typeof(Survival_Icicles))]
        [InlineData(115, typeof(IceChallenge))]
        [InlineData(116, typeof(GlassBreakLevel))]
        [InlineData(117, typeof(Survival_MorningStarII))]
        [InlineData(118, typeof(FinalBossLevel))]
        public void EachChallengeStartsAndPlays(int n, Type type)
        {
            GameHost.Run(() =>
            {
                Level level = Start(n);
                Assert.IsType(type, level);
                Assert.True(level.Things[""].OfType<Hud>().Single().survival);
                Level.player.isInvinsible = 1000;
                List<Thing> startBlocks = level.Things["Block"].ToList();
                GameHost.Tick(60 * 4);
                Assert.Equal("PLAY", Global.GAMESTATE);
                // The caves' hazard, a fireball spawner, is no block.
                Func<bool> dropped = () => level.Things["Block"].Any(b => !startBlocks.Contains(b)) || level.Things[""].Any(t => t is FireballSpawner);
                for (int i = 0; i < 60 * 10 && !dropped(); i++)
                {
                    GameHost.Tick(1);
                }
                Assert.True(dropped());
                GameHost.Frames(2);
            });
        }

        // Each special stage stands its startup blocks, wears its outfit and drops its rows.
        [Theory]
        [InlineData(200, "factory", Player.playerTypes.Ninja)]
        [InlineData(201, "forest", Player.playerTypes.Cape)]
        [InlineData(202, "ruins", Player.playerTypes.Fighter)]
        [InlineData(203, "rock", Player.playerTypes.Laser)]
        [InlineData(204, "ice", Player.playerTypes.DuelWield)]
        [InlineData(205, "mansion", Player.playerTypes.Rocket)]
        [InlineData(206, "moon", Player.playerTypes.Astro)]
        [InlineData(207, "glitch", Player.playerTypes.Ninja)]
        public void EachSpecialStagePlays(int n, string theme, Player.playerTypes outfit)
        {
            GameHost.Run(() =>
            {
                ChallengeTemplate stage = (ChallengeTemplate)Start(n);
                Assert.Equal(theme, stage.theme);
                Assert.Equal(outfit, Level.player.playerType);
                Level.player.isInvinsible = 1000;
                // Code 34 stands for a robot, which is no block.
                Assert.Equal(stage.initial.SelectMany(r => r).Count(c => c != 0 && c != 34), stage.Things["Block"].Count());
                GameHost.Tick(60 * 10);
                Assert.Equal("PLAY", Global.GAMESTATE);
                // A row every 70/240 s over the 7.5 s in play.
                Assert.InRange((int)Field(stage, "nextRow"), 24, 27);
                GameHost.Frames(2);
            });
        }

        // Reading a stage: startup rows stand bottom row first, edge pairs face inward, and a
        // second read of the same stream gives the same stage.
        [Fact]
        public void AStageIsReadFromItsStream()
        {
            GameHost.Run(() =>
            {
                ChallengeTemplate first = new ChallengeTemplate("glitchspecial.txt");
                ChallengeTemplate stage = new ChallengeTemplate("glitchspecial.txt");
                Assert.Equal(123, stage.rows.Count);
                Assert.Equal(first.rows.SelectMany(r => r), stage.rows.SelectMany(r => r));
                Assert.Equal(new[] { 1, 1, 5, 1, 1, 5, 1, 1 }, stage.initial[0]);
                Assert.Equal(new[] { 0, 0, 5, 6, 6, 5, 0, 0 }, stage.rows[0]);
                Assert.Equal(30, stage.time);

                Main.level = stage;
                NoKeys();
                GameHost.Tick(2);
                int floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT;
                List<Thing> bottom = stage.Things["Block"].Where(b => b.y == floor - 16).OrderBy(b => b.x).ToList();
                Assert.Equal(8, bottom.Count);
                Assert.IsType<TNT>(bottom[2]);
                Assert.IsType<TNT>(bottom[5]);
                List<ShootBlock> shooters = stage.Things["Block"].OfType<ShootBlock>().OrderBy(b => b.x).ToList();
                Assert.Equal(new[] { 1, 0 }, shooters.Select(s => s.dir));
                Assert.All(shooters, s => Assert.Equal(floor - 32, s.y));
            });
        }

        // Lasting the time clears the challenge once, saves it, and back in the menu the
        // Steam stand-in gets its achievement.
        [Fact]
        public void ClearingAChallengeMarksSavesAndAchievesIt()
        {
            GameHost.Run(() =>
            {
                Menu();
                Challenges.challengesCleared[0] = false;
                Challenges.currentChallenge = 0;
                MainMenuScreen.challengesMenu.page = 0;
                Global.firstTime = false;
                Global.currentLevel = 101;
                Main.level = new QuickSpikes();
                NoKeys();
                GameHost.Tick(60 * 4);
                Assert.Single(Main.level.Things[""].OfType<CLEAR>());

                WaitFor<MainMenuScreen>(60 * 7);
                Assert.True(Challenges.challengesCleared[0]);
                GameHost.Frames(1);
                using (FileStream file = File.OpenRead(GameHost.SaveFolder + "savegame.sav"))
                {
                    Global.SaveGameData data = (Global.SaveGameData)new XmlSerializer(typeof(Global.SaveGameData)).Deserialize(file);
                    Assert.True(data.challengesCleared[0]);
                }
                GameHost.Tick(3);
                HashSet<string> achievements = (HashSet<string>)Field(Field(typeof(SteamAPICLI), "_core"), "achievements");
                Assert.Contains("spikeChallenge", achievements);
                MainMenuScreen.challengesMenu.state = "OUT";
            });
        }

        // A goal missed in time adds FAIL and the end screen, whose YES retries the same
        // challenge; dying in a challenge goes to the same screen.
        [Fact]
        public void FailingOrDyingOffersARetry()
        {
            GameHost.Run(() =>
            {
                Global.firstTime = false;
                Global.currentLevel = 107;
                Main.level = new QuickTowerDown();
                NoKeys();
                GameHost.Tick(60 * 4);
                FAIL fail = Assert.Single(Main.level.Things[""].OfType<FAIL>());
                GameHost.Tick(30);
                Assert.True(fail.visible);
                WaitFor<ChallengeEndScreen>(60 * 5);
                GameHost.Tick(60);
                Press(Keys.Enter);
                WaitFor<Survival_TowerFall>(60);

                Start(101);
                Level.player.Kill();
                WaitFor<ChallengeEndScreen>(60 * 3);
            });
        }

        // The goals: Tower Down clears on the bottom row and keeps the faster time as its best;
        // Glass Splitters clears once no glass is left.
        [Fact]
        public void GoalChallengesClearOnTheirGoal()
        {
            GameHost.Run(() =>
            {
                Global.towerBest = 0;
                Level tower = Start(107);
                GameHost.Tick(60 * 5);
                int bottom = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 16;
                foreach (Thing block in tower.Things["Block"].Where(b => b.y < bottom - 1).ToList())
                {
                    tower.removeThing(block);
                }
                GameHost.Tick(60);
                Assert.Single(tower.Things[""].OfType<CLEAR>());
                Assert.Equal(Global.towerScore, Global.towerBest);
                Assert.True(Global.towerBest > 0);

                Level glass = Start(116);
                GameHost.Tick(60 * 3);
                foreach (Thing pane in glass.Things["Block"].OfType<GlassBlock>().ToList())
                {
                    glass.removeThing(pane);
                }
                GameHost.Tick(2);
                Assert.Single(glass.Things[""].OfType<CLEAR>());
            });
        }

        // The boss brings its fists and orbs; once its health is gone it rises, falls, dies,
        // unlocks the skull outfit and ends on the end screen with challenge 17 cleared.
        [Fact]
        public void TheFinalBossEndsOnTheEndScreen()
        {
            GameHost.Run(() =>
            {
                Challenges.challengesCleared[17] = false;
                Global.characterUnlocks[7] = false;
                Level boss = Start(118);
                Assert.Equal(17, Challenges.currentChallenge);
                GameHost.Tick(60 * 3);
                Assert.Equal(2, boss.Things["notBlock"].Concat(boss.Things["Block"]).OfType<BossHandLeft>().Count());
                Assert.Equal(3, boss.Things[""].OfType<BossOrb>().Count());

                Level.player.isInvinsible = 1000;
                BossHead.bossHealth = 0;
                WaitFor<EndScreen>(60 * 60);
                Assert.True(Global.characterUnlocks[7]);
                Assert.True(Challenges.challengesCleared[17]);
                GameHost.Frames(2);
                Challenges.challengesCleared[17] = false;
                Global.characterUnlocks[7] = false;
            });
        }
    }
}
