using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using Xunit;
using MP = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer;

namespace Tests
{
    public class MultiplayerTests
    {
        /// <summary>
        /// Builds arena n the way the pre-level screen does (Multiplayer.loadCurrentLevel), makes
        /// it the current level and ticks it through Init and the READY count until play starts.
        /// </summary>
        private static Level StartArena(int n, int roundTime = 99)
        {
            // The splash screen's display makes the music manager the levels play through.
            if (Main.musicManager == null)
            {
                Main.level = new SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen.SplashScreen();
                GameHost.Tick(1);
            }
            Global.currentLevel = n;
            MP.roundTime = roundTime;
            MP.startingRows = 2;
            MP.startingPower = 1;
            SPPInput.keyState = new KeyboardState();
            SPPInput.keyStatePrev = new KeyboardState();
            Level arena = MP.loadCurrentLevel();
            Main.level = arena;
            GameHost.Tick(1);
            for (int i = 0; i < 400 && Global.GAMESTATE != "PLAY"; i++)
                GameHost.Tick(1);
            Assert.Equal("PLAY", Global.GAMESTATE);
            return arena;
        }

        /// <summary>
        /// The landed starting blocks of one side, owned by player id.
        /// </summary>
        private static List<Block> SideBlocks(int id)
        {
            return Main.level.Things["Block"].OfType<Block>().Where(b => b.ownerID == id && b.GetType() == typeof(Block)).ToList();
        }

        /// <summary>
        /// Makes a group of `count` blocks along player id's bottom row that are one hit from
        /// breaking, of a colour none of their neighbours has, and hits the first one the way a
        /// bullet does, so the group lands in that player's hit list.
        /// </summary>
        private static void HitGroup(int id, int count)
        {
            List<Block> blocks = SideBlocks(id);
            float bottom = blocks.Max(b => b.position.Y);
            List<Block> row = blocks.Where(b => b.position.Y == bottom).OrderBy(b => b.position.X).ToList();
            foreach (Block b in blocks)
                b.color = "red";
            for (int i = 0; i < count; i++)
            {
                row[i].color = "green";
                row[i].currentHP = 1;
            }
            row[0].Hit(null, row[0], new List<Block>(), row[0].currentHP, 1);
        }

        private static IEnumerable<Thing> InArea2(IEnumerable<Thing> things)
        {
            return things.Where(t => t.position.X >= MP.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH && t.position.X < MP.PLAY_AREA_2_OFFSET_X + MP.PLAY_AREA_2_WIDTH);
        }

        // J87-J94: each arena of Multiplayer.loadCurrentLevel starts with both players in their own
        // areas, the starting rows on both sides, and a cleared group of three on player one's side
        // sends that arena's smallest attack into player two's area.
        [Theory]
        [InlineData(1, "SpikeBlock")]
        [InlineData(2, "ChainSawBlock")]
        [InlineData(3, "TNT")]
        [InlineData(4, "FireballSpawner")]
        [InlineData(5, "IceBall")]
        [InlineData(6, "GraveBlock")]
        [InlineData(7, "SinShootBlock")]
        [InlineData(8, "SpikeBlock")]
        public void EachArenaPlaysARoundAndSendsItsAttack(int arena, string attack)
        {
            GameHost.Run(() =>
            {
                StartArena(arena);
                Assert.IsType<PlayerOne>(Level.playerOne);
                Assert.IsType<PlayerTwo>(Level.playerTwo);
                Assert.True(Level.playerOne.x < MP.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH);
                Assert.True(Level.playerTwo.x >= MP.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH);
                Assert.Equal(16, SideBlocks(1).Count);
                Assert.Equal(16, SideBlocks(2).Count);

                HitGroup(1, 3);
                GameHost.Tick(1);
                Assert.Single(InArea2(Main.level.Things.Cast<Thing>()).Where(t => t.GetType().Name == attack));
                GameHost.Frames(5);
            });
        }
    
        /// <summary>
        /// Ticks and draws (the transitions add what follows from Draw) until pred holds.
        /// </summary>
        private static void RunUntil(Func<bool> pred, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames && !pred(); i++)
            {
                GameHost.Tick(1);
                GameHost.Frames(1);
            }
            Assert.True(pred());
        }

        [Fact]
        public void DebugRoundEnd()
        {
            GameHost.Run(() =>
            {
                StartArena(1, 1);
                MP.PLAYER_TWO_SCORE = 5;
                RunUntil(() => MP.PLAYER_ONE_STATE == "DEAD");
                Assert.Equal("ALIVE", MP.PLAYER_TWO_STATE);
                RunUntil(() => Main.level is SuperPuzzlePlatformerDeluxe.testgame.Menus.MultiplayerEndScreen);
                Assert.Equal(2, MP.winner);
                RunUntil(() => Main.level.Things.Cast<Thing>().Any(t => t is SuperPuzzlePlatformerDeluxe.testgame.Menus.MultiplayerEndDisplay));
            });
        }
    }
}
