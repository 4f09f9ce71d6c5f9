using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Menus;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using Xunit;
using MP = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer;

namespace Tests
{
    public class MultiplayerTests : GameTest
    {
        /// <summary>
        /// The splash screen's display makes the music manager every later screen plays through.
        /// </summary>
        private static void EnsureStarted()
        {
            if (Main.musicManager == null)
            {
                Main.level = new SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen.SplashScreen();
                GameHost.Tick(1);
            }
            SPPInput.keyState = new KeyboardState();
            SPPInput.keyStatePrev = new KeyboardState();
        }

        /// <summary>
        /// The default keyboard key of an action for a profile (zaltazo/InputDefaults.cs).
        /// </summary>
        private static Keys Key(SPPInputProfiles profile, SPPKeys action)
        {
            return (Keys)InputDefaults.defaultMappings[profile].First(c => c.deviceID == "Keyboard").mappings[action];
        }

        /// <summary>
        /// One press and release of a key, a frame each.
        /// </summary>
        private static void Press(Keys key)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            GameHost.Tick(1);
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState();
            GameHost.Tick(1);
        }

        /// <summary>
        /// A main menu with fresh panels, ticked through Init.
        /// </summary>
        private static void StartMainMenu()
        {
            EnsureStarted();
            MainMenuScreen.playMenu = new PlayMenu();
            MainMenuScreen.characterSelect = new CharacterSelectScreen(0, 0);
            MainMenuScreen.levelSelect.state = "OUT";
            MainMenuScreen.multiplayerOptionsMenu.state = "OUT";
            MainMenuScreen.message.state = "OUT";
            Main.level = new MainMenuScreen();
            GameHost.Tick(1);
        }

        /// <summary>
        /// Builds arena n the way the pre-level screen does (Multiplayer.loadCurrentLevel), makes
        /// it the current level and ticks it through Init and the READY count until play starts.
        /// </summary>
        private static Level StartArena(int n, int roundTime = 99)
        {
            EnsureStarted();
            // A player of an earlier round still dying would, through the shared state, kill
            // this round's player when its timer runs out; the current level plays that out first.
            GameHost.Tick(30);
            Global.currentLevel = n;
            MP.roundTime = roundTime;
            MP.startingRows = 2;
            MP.startingPower = 1;
            Level arena = MP.loadCurrentLevel();
            Main.level = arena;
            GameHost.Tick(1);
            RunUntil(() => Global.GAMESTATE == "PLAY", tick: true, draw: false);
            return arena;
        }

        /// <summary>
        /// Ticks (and draws: the wipes add what follows from Draw) until pred holds.
        /// </summary>
        private static void RunUntil(Func<bool> pred, bool tick = true, bool draw = true, int maxFrames = 1500, int fps = 60)
        {
            for (int i = 0; i < maxFrames && !pred(); i++)
            {
                if (tick)
                    GameHost.Tick(1, fps);
                if (draw)
                    GameHost.Frames(1);
            }
            Assert.True(pred());
        }

        private static List<Block> SideBlocks(int id)
        {
            return Main.level.Things["Block"].OfType<Block>().Where(b => b.ownerID == id && b.GetType() == typeof(Block)).ToList();
        }

        /// <summary>
        /// Makes `count` blocks along player id's bottom row one hit from breaking, in a colour
        /// none of their neighbours has, and hits the first the way a bullet does, so the group
        /// joins that player's hit list.
        /// </summary>
        private static void HitGroup(int id, int count, int hp = 1)
        {
            List<Block> blocks = SideBlocks(id);
            float bottom = blocks.Max(b => b.position.Y);
            List<Block> row = blocks.Where(b => b.position.Y == bottom).OrderBy(b => b.position.X).ToList();
            foreach (Block b in blocks)
                b.color = "red";
            for (int i = 0; i < count; i++)
            {
                row[i].color = "green";
                row[i].currentHP = hp;
            }
            row[0].Hit(null, row[0], new List<Block>(), row[0].currentHP, 1);
        }

        private static List<Thing> InArea(int area)
        {
            int left = (area == 1 ? MP.PLAY_AREA_1_OFFSET_X : MP.PLAY_AREA_2_OFFSET_X) - Global.TILE_WIDTH;
            return Main.level.Things.Cast<Thing>().Where(t => t.position.X >= left && t.position.X < left + MP.PLAY_AREA_1_WIDTH).ToList();
        }

        // Each player locks in the outfit under their own cursor with their own Confirm key;
        // once both have, level select opens. Player two's random tile rolls an unlocked outfit.
        [Fact]
        public void BothPlayersConfirmTheirOutfitsThenLevelSelectOpens()
        {
            GameHost.Run(() =>
            {
                StartMainMenu();
                MainMenuScreen.characterSelect.isMultiplayer = true;
                MainMenuScreen.characterSelect.state = "IN";
                CharacterSelectScreen.currentSelection = 1;
                CharacterSelectScreen.currentSelectionPlayerTwo = 10;
                GameHost.Tick(90);
                Global.currentPlayerType = Player.playerTypes.Astro;
                Global.currentPlayerTwoType = Player.playerTypes.Ninja;

                Press(Key(SPPInputProfiles.MPPlayer1, SPPKeys.Confirm));
                Assert.Equal("OUT", MainMenuScreen.multiplayerOptionsMenu.state);
                Assert.Equal("OUT", MainMenuScreen.levelSelect.state);
                Press(Key(SPPInputProfiles.MPPlayer2, SPPKeys.Confirm));
                Assert.Equal("IN", MainMenuScreen.levelSelect.state);
                Assert.Equal(Player.playerTypes.Cape, Global.currentPlayerType);
                // A fresh save unlocks slots 1 and 9.
                Assert.Contains(Global.currentPlayerTwoType, new[] { Player.playerTypes.Cape, Player.playerTypes.Astro });
            });
        }

        // The single-player Special key opens the multiplayer options over the two-player
        // character select; Right raises the starting rows, Cancel closes it.
        [Fact]
        public void MultiplayerOptionsChangeStartingRows()
        {
            GameHost.Run(() =>
            {
                StartMainMenu();
                MainMenuScreen.characterSelect.isMultiplayer = true;
                MainMenuScreen.characterSelect.state = "IN";
                GameHost.Tick(90);
                MP.startingRows = 2;
                Press(Key(SPPInputProfiles.SinglePlayer, SPPKeys.Special));
                Assert.Equal("IN", MainMenuScreen.multiplayerOptionsMenu.state);
                GameHost.Tick(90);
                Press(Key(SPPInputProfiles.SinglePlayer, SPPKeys.Right));
                Assert.Equal(3, MP.startingRows);
                Press(Key(SPPInputProfiles.SinglePlayer, SPPKeys.Cancel));
                Assert.Equal("OUT", MainMenuScreen.multiplayerOptionsMenu.state);
            });
        }

        // The multiplayer pre-level screen hands on to the arena of Global.currentLevel.
        [Fact]
        public void PreLevelScreenLeadsIntoTheArena()
        {
            GameHost.Run(() =>
            {
                EnsureStarted();
                Global.currentLevel = 7;
                Main.level = new PreLevelScreenMultiplayer();
                RunUntil(() => Main.level is MultiplayerMoonLevel);
            });
        }

        // Each arena starts with both players in their own areas and the starting rows
        // on both sides, and a cleared group of three on player one's side sends that arena's
        // smallest attack into player two's area.
        [Theory]
        [InlineData(1, "SpikeBlock")]
        [InlineData(2, "ChainSawBlock")]
        [InlineData(3, "TNT")]
        [InlineData(4, "FireballSpawner")]
        [InlineData(5, "IceBall")]
        [InlineData(6, "GraveBlock")]
        [InlineData(7, "SinShootBlock")]
        [InlineData(8, "SpikeBlock")]
        public void EachArenaSendsItsAttackToTheOtherSide(int arena, string attack)
        {
            GameHost.Run(() =>
            {
                StartArena(arena);
                Assert.IsType<PlayerOne>(Level.playerOne);
                Assert.IsType<PlayerTwo>(Level.playerTwo);
                Assert.Contains(Level.playerOne, InArea(1));
                Assert.Contains(Level.playerTwo, InArea(2));
                Assert.Equal(16, SideBlocks(1).Count);
                Assert.Equal(16, SideBlocks(2).Count);

                HitGroup(1, 3);
                GameHost.Tick(1);
                Assert.Single(InArea(2), t => t.GetType().Name == attack);
                GameHost.Frames(3);
            });
        }

        // Player two clears a group of three: it scores 3 x 3 at multiplier 1, the blocks
        // break, and the attack lands in player one's area.
        [Fact]
        public void PlayerTwosClearedGroupScoresAndAttacksPlayerOne()
        {
            GameHost.Run(() =>
            {
                StartArena(1);
                HitGroup(2, 3);
                GameHost.Tick(2);
                Assert.Equal(9, MP.PLAYER_TWO_SCORE);
                Assert.Equal(13, SideBlocks(2).Count);
                Assert.Single(InArea(1), t => t is SpikeBlock);
            });
        }

        // Player one dies; the wipe gives the round to player two, whose win is counted, and
        // the results screen opens and draws its display, also when its hand-over runs at the seven
        // frames a second software rendering can fall to; Cancel there goes back to the menu with
        // character select open.
        [Fact]
        public void DeathEndsTheRoundAndResultsReturnToTheMenu()
        {
            GameHost.Run(() =>
            {
                StartArena(1);
                int wins = MP.player2Wins;
                Level.playerOne.Dying();
                RunUntil(() => Main.level.Things.Cast<Thing>().Any(t => t is SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition));
                RunUntil(() => Main.level is MultiplayerEndScreen, draw: false, fps: 7);
                Assert.Equal(2, MP.winner);
                Assert.Equal(wins + 1, MP.player2Wins);
                RunUntil(() => Main.level.Things.Cast<Thing>().Any(t => t is MultiplayerEndDisplay), draw: false, fps: 7);
                GameHost.Frames(1);
                Assert.Single(Main.level.GetLayer("MENU").Cast<Thing>(), t => t is MultiplayerEndDisplay);
                GameHost.Tick(30);
                Press(Key(SPPInputProfiles.SinglePlayer, SPPKeys.Cancel));
                RunUntil(() => Main.level is MainMenuScreen);
                Assert.Equal("IN", MainMenuScreen.characterSelect.state);
            });
        }

        // Scoring is count squared times the multiplier, and only groups of three or more attack:
        // four blocks at x2 give 32 and an attack, two blocks at x2 give 8 and none.
        [Fact]
        public void ScoreIsCountSquaredTimesMultiplierAndSmallGroupsDoNotAttack()
        {
            GameHost.Run(() =>
            {
                StartArena(1);
                MP.PLAYER_ONE_COMBO = 40;
                GameHost.Tick(1);
                Assert.Equal(2, MP.PLAYER_ONE_COMBOMULTIPLIER);
                HitGroup(1, 4);
                GameHost.Tick(1);
                Assert.Equal(32, MP.PLAYER_ONE_SCORE);
                Assert.Single(InArea(2), t => t is SpikeBlock);

                GameHost.Tick(2);
                HitGroup(1, 2);
                GameHost.Tick(1);
                Assert.Equal(40, MP.PLAYER_ONE_SCORE);
                Assert.Single(InArea(2), t => t is SpikeBlock);
            });
        }

        // A group resolves only once every block in it is on its last hit point; until then it
        // neither scores nor attacks. An attack is not sent to a player who is dead.
        [Fact]
        public void UnfinishedGroupsWaitAndDeadPlayersAreNotAttacked()
        {
            GameHost.Run(() =>
            {
                StartArena(1);
                HitGroup(1, 3, hp: 3);
                GameHost.Tick(1);
                Assert.Equal(0, MP.PLAYER_ONE_SCORE);
                Assert.Equal(3, MP.PLAYER_ONE_HIT_ARRAY.Count);

                Level.playerTwo.isAlive = false;
                HitGroup(1, 3);
                GameHost.Tick(1);
                Assert.Equal(9, MP.PLAYER_ONE_SCORE);
                Assert.DoesNotContain(InArea(2), t => t is SpikeBlock);
            });
        }

        // When the round clock runs out the lower score loses; an infinite round has no clock.
        [Fact]
        public void TimeOutKillsTheLowerScoreAndInfiniteRoundsNeverEnd()
        {
            GameHost.Run(() =>
            {
                StartArena(2, roundTime: 1);
                MP.PLAYER_ONE_SCORE = 10;
                GameHost.Tick(50);
                Assert.Equal("ALIVE", MP.PLAYER_TWO_STATE);
                GameHost.Tick(15);
                Assert.NotEqual("ALIVE", MP.PLAYER_TWO_STATE);
                Assert.Equal("ALIVE", MP.PLAYER_ONE_STATE);

                StartArena(2, roundTime: -1);
                GameHost.Tick(200);
                Assert.Equal("ALIVE", MP.PLAYER_ONE_STATE);
                Assert.Equal("ALIVE", MP.PLAYER_TWO_STATE);
            });
        }

        // Equal scores at time-out take both players down: the round is a draw, and Confirm on the
        // results screen replays the same arena.
        [Fact]
        public void TiedTimeOutIsADrawAndConfirmReplaysTheArena()
        {
            GameHost.Run(() =>
            {
                StartArena(6, roundTime: 1);
                RunUntil(() => Main.level is MultiplayerEndScreen);
                Assert.Equal(-1, MP.winner);
                RunUntil(() => Main.level.Things.Cast<Thing>().Any(t => t is MultiplayerEndDisplay));
                GameHost.Tick(30);
                Press(Key(SPPInputProfiles.SinglePlayer, SPPKeys.Confirm));
                RunUntil(() => Main.level is MultiplayerLevelMansion);
            });
        }
    }
}
