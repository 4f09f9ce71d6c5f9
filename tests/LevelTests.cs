using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PauseScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using Xunit;

namespace Tests
{
    public class LevelTests : GameTest
    {
        /// <summary>
        /// Builds level n as the pre-level screen does and runs its Init.
        /// </summary>
        private static Level Start(int n)
        {
            Global.firstTime = false;
            Global.currentLevel = n;
            Main.level = Global.loadCurrentLevel();
            Press();
            // The first update runs Init; the things it adds join the lists at the end of the next.
            GameHost.Tick(2);
            // No stray death: its transition to the highscore screen would fire in a later test.
            Level.player.isInvinsible = 1000;
            return Main.level;
        }

        /// <summary>
        /// Starts level n and runs it past the READY banner into play.
        /// </summary>
        private static Level Play(int n)
        {
            Level level = Start(n);
            // READY lasts 2.5 s and its banner keeps setting PLAY for 1.12 s more.
            GameHost.Tick(60 * 4);
            Assert.Equal("PLAY", Global.GAMESTATE);
            return level;
        }

        private static void Press(params Keys[] keys)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(keys);
            // SPPInput.Update sets this on a new key press; AnyKey reads it.
            SPPInput.keyboardPress = keys.Length > 0;
        }

        private static GameTime Seconds(double s)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(s));
        }

        // The common frame every single-player level builds.
        [Fact]
        public void LevelBuildsPlayerHudBannerPauseAndTwoRows()
        {
            GameHost.Run(() =>
            {
                Level level = Start(1);
                Assert.Same(Level.player, level.Things["Player"].Single());
                Assert.Single(level.Things.Cast<Thing>().OfType<Hud>());
                Assert.Single(level.Things.Cast<Thing>().OfType<Pause>());
                Assert.Single(level.Things.Cast<Thing>().OfType<SuperPuzzlePlatformerDeluxe.testgame.Things.effects.ReadyBreak>());
                Block[] blocks = level.Things["Block"].Cast<Block>().ToArray();
                Assert.Equal(16, blocks.Length);
                Assert.Equal(2, blocks.Select(b => b.position.Y).Distinct().Count());
                Assert.Equal(Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - Global.TILE_WIDTH, blocks.Max(b => b.position.Y));
            });
        }

        // The eight levels as Global.loadCurrentLevel numbers them.
        [Theory]
        [InlineData(1, typeof(Level1))]
        [InlineData(2, typeof(Forest))]
        [InlineData(3, typeof(RuthlessRuins))]
        [InlineData(4, typeof(Level2))]
        [InlineData(5, typeof(Level3))]
        [InlineData(6, typeof(ManicMansion))]
        [InlineData(7, typeof(MoonLevel))]
        [InlineData(8, typeof(GlitchLevel))]
        public void EachLevelStartsAndDropsBlocks(int n, Type type)
        {
            GameHost.Run(() =>
            {
                Level level = Start(n);
                Assert.IsType(type, level);
                GameHost.Tick(160 + 60 * 3);
                Assert.True(level.Things["Block"].Count() > 16);
                GameHost.Frames(2);
            });
        }

        // READY for 2.5 seconds, then BREAK into play.
        [Fact]
        public void ReadyBannerLeadsIntoPlay()
        {
            GameHost.Run(() =>
            {
                Start(1);
                Assert.Equal("READY", Global.GAMESTATE);
                GameHost.Tick(120);
                Assert.Equal("READY", Global.GAMESTATE);
                GameHost.Tick(40);
                Assert.Equal("PLAY", Global.GAMESTATE);
            });
        }

        // Keyboard play: the player walks, a broken group scores count squared times the
        // multiplier and drops coins that fill the combo, and reaching x2 on level 1 unlocks its
        // first challenge.
        [Fact]
        public void KeyboardMovesThePlayerAndBrokenGroupsScore()
        {
            GameHost.Run(() =>
            {
                bool challenge = Challenges.challengesUnlocks[0];
                try
                {
                    Level level = Start(1);
                    // Wave -1 drops nothing, so no block gets in the player's way.
                    Global.CURRENT_WAVE = -1;
                    GameHost.Tick(60 * 4);
                    Assert.Equal(16, level.Things["Block"].Count());
                    float x = Level.player.x;
                    Press(Keys.Right);
                    GameHost.Tick(20);
                    Assert.True(Level.player.x > x);

                    Press();

                    // A hit spreads once through a same-coloured square. Here it reaches the block
                    // beside the hit one through the far corner first, and does not hit it again:
                    // damage 2 takes that block from 4 to 2 hit points.
                    Block[] square = level.Things["Block"].Cast<Block>().OrderBy(b => b.position.X).ThenBy(b => b.position.Y).Skip(10).Take(4).ToArray();
                    foreach (Block b in level.Things["Block"].Cast<Block>())
                        b.color = "red";
                    foreach (Block b in square)
                    {
                        b.color = "green";
                        b.currentHP = 1;
                    }
                    square[2].currentHP = 4;
                    square[0].Hit(null, square[0], new List<Block>(), 1, 2);
                    Assert.Equal(2, square[2].currentHP);
                    Global.HIT_ARRAY.Clear();

                    Block[] group = level.Things["Block"].Cast<Block>().Where(b => b.position.Y == Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - Global.TILE_WIDTH).Take(3).ToArray();
                    foreach (Block b in group)
                    {
                        b.currentHP = 1;
                        Global.HIT_ARRAY.Add(b);
                    }
                    int score = Global.SCORE;
                    GameHost.Tick(2);
                    Assert.Equal(score + 3 * 3 * 1, Global.SCORE);
                    Assert.Equal(3, Global.largestCombo);
                    Assert.Empty(Global.HIT_ARRAY);
                    Assert.DoesNotContain(level.Things["Block"], t => group.Contains(t));

                    // A coin the player touches flies to the combo meter and adds to the combo.
                    float combo = Global.COMBO;
                    level.addThing(new Collectable(Level.player.x, Level.player.y));
                    GameHost.Tick(120);
                    Assert.True(Global.COMBO > combo);
                    // In line with its target, a thing steps the amount, not the amount times the gap.
                    Thing mover = new Thing();
                    mover.moveTowards(0, 100, 6);
                    Assert.Equal(6, mover.position.Y);

                    Challenges.challengesUnlocks[0] = false;
                    Global.COMBO = 40;
                    GameHost.Tick(2);
                    Assert.Equal(2, Global.COMBOMULTIPLIER);
                    Assert.True(Challenges.challengesUnlocks[0]);
                }
                finally
                {
                    Challenges.challengesUnlocks[0] = challenge;
                }
            });
        }

        private static void Tap(Keys key)
        {
            Press(key);
            GameHost.Tick(1);
            Press();
            GameHost.Tick(1);
        }

        // Escape pauses and stops the play clock; RESUME plays on; OPTIONS steps the SFX
        // and MUSIC volumes; MAIN MENU saves and goes back to the main menu's character select.
        [Fact]
        public void PauseStopsTheClockResumesSetsVolumesAndLeavesForTheMainMenu()
        {
            GameHost.Run(() =>
            {
                Play(1);
                Tap(Keys.Escape);
                Assert.Equal("PAUSED", Global.GAMESTATE);
                float played = Global.currentPlayTime;
                GameHost.Tick(60);
                Assert.Equal(played, Global.currentPlayTime);

                Tap(Keys.Enter);
                Assert.Equal("PLAY", Global.GAMESTATE);
                GameHost.Tick(10);
                Assert.True(Global.currentPlayTime > played);

                Tap(Keys.Escape);
                GameHost.Tick(60);
                Tap(Keys.Down);
                Tap(Keys.Enter);
                GameHost.Tick(60);
                Global.sfxVolume = 0.5f;
                Global.volumeMusic = 0.5f;
                Tap(Keys.Up);
                Tap(Keys.Right);
                Assert.Equal(0.6f, Global.sfxVolume, 3);
                Tap(Keys.Down);
                Tap(Keys.Left);
                Assert.Equal(0.4f, Global.volumeMusic, 3);
                Assert.Equal("PAUSED", Global.GAMESTATE);

                Tap(Keys.Back);
                GameHost.Tick(60);
                Tap(Keys.Down);
                Tap(Keys.Enter);
                for (int i = 0; i < 300 && !(Main.level is MainMenuScreen); i++)
                    GameHost.Tick(1);
                Assert.IsType<MainMenuScreen>(Main.level);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);
                GameHost.Frames(1);
                Assert.Contains("<musicVolume>0.4</musicVolume>", File.ReadAllText(GameHost.SaveFolder + "savegame.sav"));
            });
        }

        // Where single blocks fall: one of the eight columns FillRow lays.
        [Fact]
        public void BlocksFallInThePlayAreaColumnsAndStack()
        {
            GameHost.Run(() =>
            {
                Level level = Play(1);
                GameHost.Tick(60 * 12);
                float[] columns = Enumerable.Range(0, 8).Select(i => (float)(Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH + i * Global.TILE_WIDTH)).ToArray();
                // The blocks dropped since the start, above the two starting rows.
                Block[] dropped = level.Things["Block"].Cast<Block>().Where(b => b.position.Y < Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 2 * Global.TILE_WIDTH).ToArray();
                Assert.True(dropped.Length > 3);
                Assert.All(dropped, b => Assert.Contains(b.position.X, columns));
                Assert.True(dropped.Select(b => b.position.X).Distinct().Count() > 1);
                Assert.Contains(dropped, b => b.isLanded);
            });
        }

        // The wave rules: nothing changes at x1; from x2 a quiet wave 0 of 12 s alternates
        // with a hazard wave and a row wave of 8 s each; x3 and up may bring the level's wave 5.
        [Fact]
        public void WavesAlternateHazardsAndRowsFromX2()
        {
            GameHost.Run(() =>
            {
                Level1 level = (Level1)Start(1);
                Global.COMBOMULTIPLIER = 1;
                level.waveControl(Seconds(13));
                Assert.Equal(0, Global.CURRENT_WAVE);

                Global.COMBOMULTIPLIER = 2;
                level.waveControl(Seconds(13));
                Assert.Equal(1, Global.CURRENT_WAVE);
                level.waveControl(Seconds(7));
                Assert.Equal(1, Global.CURRENT_WAVE);
                level.waveControl(Seconds(2));
                Assert.Equal(0, Global.CURRENT_WAVE);
                level.waveControl(Seconds(13));
                Assert.InRange(Global.CURRENT_WAVE, 2, 4);
                level.waveControl(Seconds(9));
                Assert.Equal(0, Global.CURRENT_WAVE);

                Global.COMBOMULTIPLIER = 3;
                level.waveControl(Seconds(13));
                Assert.Contains(Global.CURRENT_WAVE, new[] { 1, 5 });

                Global.CURRENT_WAVE = -1;
                level.waveControl(Seconds(20));
                Assert.Equal(-1, Global.CURRENT_WAVE);
            });
        }

        // The gold block needs x4, a score past the minimum and Beelzeblock beaten; it comes
        // once per run and never once the level's special challenge is unlocked.
        [Fact]
        public void GoldBlockConditions()
        {
            GameHost.Run(() =>
            {
                bool beezle = Global.beezleDead;
                bool special = SpecialChallenges.challengesUnlocks[0];
                // Playing at x4 unlocks the level's challenges on the way.
                bool[] challenges = (bool[])Challenges.challengesUnlocks.Clone();
                try
                {
                    foreach (bool unlocked in new[] { false, true })
                    {
                        foreach (bool beaten in new[] { false, true })
                        {
                            SpecialChallenges.challengesUnlocks[0] = unlocked;
                            Global.beezleDead = beaten;
                            Level level = Play(1);
                            Global.COMBO = 150;
                            Global.SCORE = Global.minGoldBlockScore + 50000;
                            GameHost.Tick(60 * 5);
                            int golds = level.Things["Block"].Count(b => b is GoldBlock);
                            Assert.Equal(beaten && !unlocked ? 1 : 0, golds);
                            Assert.Equal(golds == 1, level.createdGoldBlock);
                        }
                    }

                    // Breaking it unlocks the special challenge of the level.
                    SpecialChallenges.challengesUnlocks[0] = false;
                    Play(1);
                    GoldBlock gold = new GoldBlock(0, 0);
                    Main.level.addThing(gold);
                    gold.Destroyed();
                    Assert.True(SpecialChallenges.challengesUnlocks[0]);
                }
                finally
                {
                    Global.beezleDead = beezle;
                    SpecialChallenges.challengesUnlocks[0] = special;
                    challenges.CopyTo(Challenges.challengesUnlocks, 0);
                }
            });
        }

        // A broken treasure block stops play for the TREASURE phase while its coins float,
        // then play resumes and the coins can be collected.
        [Fact]
        public void TreasureBlockOpensTheTreasurePhase()
        {
            GameHost.Run(() =>
            {
                Level level = Play(1);
                TreasureBlock chest = new TreasureBlock(Global.PLAY_AREA_OFFSET_X, Global.PLAY_AREA_OFFSET_Y + 64);
                level.addThing(chest);
                GameHost.Tick(1);
                chest.Destroyed();
                Assert.Equal("TREASURE", Global.GAMESTATE);
                GameHost.Tick(1);
                Assert.True(level.Things.Cast<Thing>().OfType<Collectable>().Count() >= 20);
                GameHost.Tick(60 * 2);
                Assert.Equal("TREASURE", Global.GAMESTATE);
                GameHost.Tick(60 * 2);
                Assert.Equal("PLAY", Global.GAMESTATE);
            });
        }

        // Dying ends the run on the highscore screen, which draws its boards,
        // with the run's score in the level's table; the letters typed, cut to 8, become that
        // row's name, which the save holds; Confirm after the name replays the level.
        [Fact]
        public void DeathLeadsToTheHighscoreScreenAndReplay()
        {
            GameHost.Run(() =>
            {
                Play(1);
                Global.SCORE = 4321;
                Global.totalGemsPerLevel[0] = Global.requiredGemsPerLevel[0];
                int deaths = Global.totalDeaths;
                Level.player.isInvinsible = 0;
                Level.player.Dying();
                for (int i = 0; i < 600 && !Main.level.Things.Cast<Thing>().Any(t => t is Transition); i++)
                {
                    GameHost.Tick(1);
                }
                // The hand-over at the seven frames a second software rendering can fall to.
                for (int i = 0; i < 100 && !(Main.level is HighscoreScreen); i++)
                {
                    GameHost.Tick(1, 7);
                }
                Assert.IsType<HighscoreScreen>(Main.level);
                Assert.Equal(deaths + 1, Global.totalDeaths);
                // Each unlock banner waits for a key; the boards come after the last one.
                HighscoreScreen screen = (HighscoreScreen)Main.level;
                for (int i = 0; i < 40 && screen.highscoreDisplay == null; i++)
                {
                    GameHost.Tick(30);
                    if (HighscoreScreen.unlockMessage.state == "IN")
                    {
                        Press(Keys.Enter);
                        GameHost.Tick(1);
                        Press();
                    }
                }
                GameHost.Tick(60);
                GameHost.Frames(2);
                Assert.Contains(screen.highscoreDisplay, Main.level.GetLayer("MENU").Cast<Thing>());
                Assert.True(Global.levelUnlocks[1]);
                int row = Enumerable.Range(0, 10).Single(r => Highscores.level1[r, 1] == "4321");
                foreach (Keys letter in new[] { Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F, Keys.G, Keys.H, Keys.I })
                    Tap(letter);

                for (int i = 0; i < 3 && !(Main.level is Level1); i++)
                {
                    Press(Keys.Enter);
                    GameHost.Tick(1);
                    Press();
                    GameHost.Tick(60 * 3);
                }
                Assert.IsType<Level1>(Main.level);
                Assert.Equal("ABCDEFGH", Highscores.level1[row, 0]);
                GameHost.Frames(1);
                string save = File.ReadAllText(GameHost.SaveFolder + "savegame.sav");
                int names = save.IndexOf("<level1Names>");
                Assert.Contains("<string>ABCDEFGH</string>", save.Substring(names, save.IndexOf("</level1Names>") - names));
            });
        }
    }
}
