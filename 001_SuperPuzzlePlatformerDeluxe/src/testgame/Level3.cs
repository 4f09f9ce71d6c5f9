/*
 * Level3 sets up an ice-themed level on top of Level1's behaviour. The constructor resets the
 * globals and configures two Mode7b scrolling layers. levelSetup adds those layers along with the
 * foreground, midground, environment and HUD, and raises Global.frictionMod; EndLevel puts that
 * shared value back to 1. SpawnBlock chooses what to drop from Global.CURRENT_WAVE. Wave 0 drops
 * single blocks, where a gold block can appear and then won't again while createdGoldBlock stays
 * set. Wave 1 drops ice balls or a laser block, waves 2 to 4 lay rows with a gap under the player,
 * and wave 5 drops a rocket launcher.
 */
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Level3 : Level1
    {
        /// <summary>
        /// Far layer. Both layers share the same constructor numbers and differ only in texture and
        /// in the settings applied in the constructor.
        /// </summary>
        Mode7b background = new Mode7b("Env/bg/IceBG2",
            200,
            .3f,
            32,
            .045f);
        /// <summary>
        /// Near layer, configured second in the constructor with a shorter clip distance and its
        /// own horizon texture.
        /// </summary>
        Mode7b background2 = new Mode7b("Env/bg/IceBG2b",
        200,
            .3f,
            32,
            .045f);
        public Level3() { 
            // The reset runs before any Global value is read below, so the layer positions use the
            // play-area values as they stand after it.
            Global.resetGlobals();

            //The "background" is separated into two parallax scrolling layers. This is the slow moving far layer.
            background.skewing = 128;
            // For example, a gameHeight of 480 gives 480 / 4 - 72 = 48.
            background.hy = Main.gameHeight / 4 - 72; // vertical position of the horizon line
            //f (float) - distance between the camera position in (X,Z) and the viewing angle;
            background.focalLength = 0.0096f;
            //b (float) - horizontal stretching factor
            background.breadth = .95f;
            background._nbScans = 172;
            background.scrollSpeed = .06f;
            // The layer is centred on the play area and shifted one tile left, the same one-tile
            // shift the spawn positions use.
            background.x = Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH;
            // The far layer reaches a clip distance of 52 and, with horizon set to null, carries
            // no horizon texture.
            background.farClipPlane = 52;
            background.horizon = null;

            //The "background2" is separated into two parallax scrolling layers. This is the fast moving close layer. Its horizon line hides where the far layer ends.
            background2.skewing = 128;
            background2.hy = Main.gameHeight / 4 - 72; // vertical position of the horizon line
            //f (float) - distance between the camera position in (X,Z) and the viewing angle;
            background2.focalLength = 0.0096f;
            //b (float) - horizontal stretching factor
            background2.breadth = .95f;
            background2._nbScans = 172;
            background2.scrollSpeed = .06f;
            background2.x = Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH;
            // The near layer stops at 40, short of the far layer's 52.
            background2.farClipPlane = 40;
            background2.horizon = Main.content.Load<Texture2D>("Env/bg/IceHorizon");
            // Only the near layer sets layer; the far layer keeps whatever Mode7b gives it by
            // default.
            background2.layer = .6f;
        }

        public override void Init()
        {
            // Nothing is added here beyond Level1's own initialisation.
            base.Init();
        }

        override protected void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01", 0));
            addThing(new MidBackground("Env/bg/IceMidBGTop", 0, 0));
            addThing(new LevelEnvironment("Env/Environment04"));
            // The two layers built in the constructor are added here, so they join the level only
            // once levelSetup runs.
            addThing(background);
            addThing(background2);
            addThing(levelHud);
            // The raised friction modifier is shared global state and stays in force until
            // EndLevel resets it.
            Global.frictionMod = 1.02f;
            FillRow(2);
        }

        public override void EndLevel()
        {
            base.EndLevel();
            // This runs after the base teardown, so later levels start with the modifier back at
            // 1.
            Global.frictionMod = 1;
        }

        override protected void SpawnBlock(GameTime gameTime)
        {
            // One random value is drawn per call and picks the column for whichever single spawn
            // follows; wave 1 draws a fresh value for each extra ice ball.
            double rand = AC.RandomDouble();
            if (Global.CURRENT_WAVE == 0)
            {
                // The gold path needs all three conditions at once; if any fails, or the roll
                // below misses, control falls through to the treasure roll.
                if (Global.COMBOMULTIPLIER == 4 && Global.SCORE > Global.minGoldBlockScore && Global.beezleDead)
                {
                    // The chance window narrows as score passes minGoldBlockScore and hits zero
                    // after 40,000 more points; e.g. chestRarity 20 and 20,000 past the minimum
                    // gives 20 - 10 = 10. At zero or below, chance stays 1, which guarantees a gold
                    // block.
                    int maxChance = Global.chestRarity - (int)(Math.Min((Global.SCORE - Global.minGoldBlockScore), 40e3f) / 40e3f * Global.chestRarity); 
                    int chance = 1;
                    if (maxChance > 0)
                    {
                        chance = AC.RandomInt(maxChance);
                    }
                    // The gold block also needs the current level's challenge unlock (index
                    // currentLevel - 1) to still be false and needs createdGoldBlock to be unset;
                    // setting the flag below stops a second gold block while it stays set.
                    if (chance == 1 && !SpecialChallenges.challengesUnlocks[Global.currentLevel - 1] && !createdGoldBlock)
                    {
                        GoldBlock newBlock = new GoldBlock(0, 0);
                        // rand in [0,1) picks a whole tile column, then shifts it one tile left
                        // to match the row loops that start at OFFSET_X - TILE_WIDTH; the same
                        // formula places every single spawn.
                        newBlock.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        // Spawns start above the play area, one tile plus 32 pixels over OFFSET_Y.
                        newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(newBlock);
                        createdGoldBlock = true;
                        return;
                    }
                }
            
                // Treasure uses the same chestRarity range as the gold window and hits only on a
                // roll of 1.
                int treasure = AC.RandomInt(Global.chestRarity);
                if (treasure == 1)
                {
                    TreasureBlock block = new TreasureBlock(0, 0);
                    block.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    addThing(block);
                    return;
                }

                // Glass gets its own fixed roll of 35 and is tried only after treasure misses.
                int glass = AC.RandomInt(35);
                if (glass == 1)
                {
                    GlassBlock block = new GlassBlock(0, 0, 0);
                    block.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    addThing(block);
                    return;
                }

                // When every special roll misses, a plain block drops in the chosen column.
                Block newBlock2 = new Block(0, 0, 0);
                newBlock2.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                newBlock2.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(newBlock2);
                return;
            } else
            {
                if (Global.CURRENT_WAVE == 1)
                {
                    // Picks 0 to 3 drop ice balls, picks 4 and 5 drop a laser block, and pick 6
                    // matches neither branch, so nothing spawns on that call.
                    int pick = AC.ChooseInt(new int[] {0,
                        1, 
                        2,
                        3,
                        4,
                        5,
                        6});
                    if (pick < 4)
                    {
                        IceBall block = new IceBall(0, 0, 0);
                        block.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(block);


                        // Each further ball takes a fresh column and starts higher, at extra
                        // offsets of 18, 36 and 54 pixels, so balls that share a column arrive
                        // spaced apart.
                        rand = AC.RandomDouble();
                        IceBall block2 = new IceBall(0, 0, 0);
                        block2.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block2.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32 - 18;
                        addThing(block2);


                        rand = AC.RandomDouble();
                        IceBall block3 = new IceBall(0, 0, 0);
                        block3.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block3.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32 - 36;
                        addThing(block3);



                        rand = AC.RandomDouble();
                        IceBall block4 = new IceBall(0, 0, 0);
                        block4.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block4.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32 - 18 - 36;
                        addThing(block4);
                        return;
                    }
                    if (pick < 6)
                    {
                        LaserBlock block = new LaserBlock(0, 0, 0);
                        int dir = 0;
                        block.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        // A block right of the point 32 pixels left of the play-area centre gets
                        // dir 0 and any other gets dir 1, which sets the direction from the side
                        // of the screen.
                        dir = block.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        block.dir = dir;

                        addThing(block);
                        return;
                    }
                    
                } else
                {
                    if (Global.CURRENT_WAVE == 2)
                    {
                        // The gap is the player's X snapped down to a 16-pixel grid aligned on
                        // OFFSET_X % 16; e.g. OFFSET_X 40 gives 8, and X 100 gives floor(92 / 16)
                        // * 16 + 8 = 88.
                        double gap = Math.Floor((Level.player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16f) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                        // The loop covers one play-area width starting a tile left of OFFSET_X,
                        // and a tile is left out only where i equals gap exactly.
                        for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                        {
                            if (i != gap)
                            {
                                Block block = new Block(0, 0, 0);
                                block.position.X = (float)i;
                                // Wave 2 lays a flat row 40 pixels above one tile over OFFSET_Y.
                                block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 40;
                                addThing(block);
                            }
                        }
                        return;
                    }
                    if (Global.CURRENT_WAVE == 3)
                    {
                        double gap = Math.Floor((Level.player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16f) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                        for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                        {
                            if (i != gap)
                            {
                                Block block = new Block(0, 0, 0);
                                block.position.X = (float)i;
                                // Integer division raises each block 4 pixels per tile index; with
                                // a TILE_WIDTH of 16, i = 160 gives index 10 and sits 40 pixels
                                // higher.
                                block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - i / Global.TILE_WIDTH * 4;
                                addThing(block);
                            }
                        }
                        return;
                    }
                    if (Global.CURRENT_WAVE == 4)
                    {
                        double gap = Math.Floor((Level.player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16f) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                        for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                        {
                            if (i != gap)
                            {
                                Block block = new Block(0, 0, 0);
                                block.position.X = (float)i;
                                // With a width of 320 and a TILE_WIDTH of 16, i = 16 gives (20 -
                                // 16) / 16 = 0, so the block sits 96 higher, while i = 160 gives
                                // -140 / 16 = -8, times 4 is -32, so it sits 64 higher; blocks
                                // further right sit lower.
                                block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 96 - (Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH - i) / Global.TILE_WIDTH * 4;
                                addThing(block);
                            }
                        }
                        return;
                    }
                    if (Global.CURRENT_WAVE == 5)
                    {
                        // Wave 5 is the last case checked, so any wave above 5 spawns nothing.
                        RocketLauncherBlock block = new RocketLauncherBlock(0, 0, 0);
                        block.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        block.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(block);
                    }
                }
            }
        }
    }
}
