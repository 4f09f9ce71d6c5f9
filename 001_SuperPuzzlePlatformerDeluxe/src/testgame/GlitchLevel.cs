/*
 * Runs a wave-based falling-block level whose state lives in static Global fields, mainly
 * CURRENT_WAVE, COMBOMULTIPLIER and SCORE. waveControl adds to waveTimer on each call and switches
 * CURRENT_WAVE between the baseline wave 0 and either hazard waves or wall waves.
 * SpawnBlockACTimer adds to spawnBlockTimer at a rate set by the wave, or by the combo in wave 0,
 * and calls SpawnBlock once the timer passes blockSpawnSpeed. SpawnBlock reads CURRENT_WAVE again
 * to choose what to place: random tiles, chests and a one-off gold block in wave 0, themed hazards
 * in some waves, and full rows with a gap under the player in others. On every wave change,
 * killExcessBlocks removes blocks still above the play area, and waveControl primes
 * spawnBlockTimer so the new wave spawns at once.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.BackgroundThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Subclass of Level1 that overrides setup, spawn timing, block choice and wave rotation;
    /// spawnBlockTimer, blockSpawnSpeed, waveTimer, lastwave, createdGoldBlock and levelHud come
    /// from the base class and are not declared here.
    /// </summary>
    class GlitchLevel : Level1
    {
        private Mode7b background = new Mode7b("Env/bg/IceBG2", 200, 0.3f, 32, 0.045f);
        private Mode7b background2 = new Mode7b("Env/bg/IceBG2b", 200, 0.3f, 32, 0.045f);
        /// <summary>
        /// Within this class it is read only in wave 8, as the height reference for fireball
        /// spawners.
        /// </summary>
        private Lava lava = new Lava(0, 0, 0);
        
        public GlitchLevel()
        {
            // C# runs the field initializers and then the Level1 constructor before this body, so
            // anything those read from Global still sees the previous level's values; the reset
            // only takes effect after them.
            Global.resetGlobals();
        }

        /// <summary>
        /// Adds the scenery, the inherited HUD and the environment object to the level, then calls
        /// FillRow with 2.
        /// </summary>
        protected override void levelSetup()
        {
            this.addThing(new MidForeground("MidForeground_01", 0, false));

            this.addThing(new Wormhole(0,0.01f,96,32,0.00000001f));

            this.addThing(levelHud);

            this.addThing(new GlitchLevelEnv(0, 0));
        
            this.FillRow(2);
        }

        /// <summary>
        /// Gets the spawn cadence by accumulating elapsed time scaled by a per-wave factor, so the
        /// spawn rate does not depend on the frame rate; SpawnBlock then reads CURRENT_WAVE again
        /// to decide what the spawn is.
        /// </summary>
        protected override void SpawnBlockACTimer(GameTime gameTime)
        {
            // A wave of -1 stops the timer completely, so nothing spawns until waveControl or
            // other code sets a real wave.
            if(Global.CURRENT_WAVE != -1)
            {
                    // Each factor times 50 gives units per second: wave 1 adds 1.1 * 50 = 55 per
                    // second, so at 60 frames per second a frame with 1/60 s elapsed adds about
                    // 0.917.
                    if (Global.CURRENT_WAVE == 1)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 5)
                    {
                        // Wave 5 uses its own scale, 0.25 * 80 = 20 per second, the slowest rate
                        // here, so rocket launchers appear the least often.
                        spawnBlockTimer += (float)(0.25f * gameTime.ElapsedGameTime.TotalSeconds * 80.0);
                    }
                    else if (Global.CURRENT_WAVE == 2)
                    {
                        // Wave 2 adds 1.25 * 50 = 62.5 per second; each spawn in this wave is a
                        // whole row, not a single block.
                        spawnBlockTimer += (float)(1.25f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 3)
                    {
                        // Waves 3 and 4 also spawn whole rows, at 0.675 * 50 = 33.75 per second,
                        // about half the rate of wave 2.
                        spawnBlockTimer += (float)(0.675f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 4)
                    {
                        spawnBlockTimer += (float)(0.675f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 6)
                    {
                        // Waves 6 to 11 all share wave 1's rate of 55 per second; only what
                        // SpawnBlock places differs between them.
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 7)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 8)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 9)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 10)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.CURRENT_WAVE == 11)
                    {
                        spawnBlockTimer += (float)(1.1f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.COMBOMULTIPLIER == 1)
                    {
                        spawnBlockTimer += (float)(1.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.COMBOMULTIPLIER == 2)
                    {
                        spawnBlockTimer += (float)(2.0f * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.COMBOMULTIPLIER == 3)
                    {
                        spawnBlockTimer += (float)(2.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }
                    else if (Global.COMBOMULTIPLIER == 4)
                    {
                        spawnBlockTimer += (float)(3.4 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);
                    }

                    // The check is strictly greater-than. The timer is set to 0, not reduced by
                    // blockSpawnSpeed, so any overshoot is lost and each spawn waits a full
                    // interval from zero.
                    if (spawnBlockTimer > blockSpawnSpeed)
                    {
                        spawnBlockTimer = 0f;
                        SpawnBlock(gameTime);
                    }
                }
        }
        /// <summary>
        /// Runs the base end-of-level logic first, then puts the shared friction modifier back to
        /// 1.0 so a value left in Global does not carry into whatever runs next.
        /// </summary>
        public override void EndLevel()
        {
            base.EndLevel();
            Global.frictionMod = 1.0f;
            
        }
        /// <summary>
        /// Places one thing per call, or a full row in waves 2 to 4, chosen by CURRENT_WAVE. Most
        /// branches reuse the single rand drawn below for the X position and return at once after
        /// addThing. A CURRENT_WAVE with no branch, or a pick no branch matches, places nothing.
        /// </summary>
        protected override void SpawnBlock(GameTime gameTime)
        {
            double rand;
            int specialPick;
            int specialRoll;

            GoldBlock block;
            int chestRarity = Global.chestRarity;
            int chestChance;

            TreasureBlock treasure;
            int chance;
            //get random value from 0 to 1
            rand = AC.RandomDouble();


            // Wave 0 tries the gold block first, then a chest, then a 1-in-the-roll special block,
            // and falls back to a plain Block.
            if (Global.CURRENT_WAVE == 0)
            {
                // The gold path needs all three at once: the top combo, a score past
                // minGoldBlockScore, and beezleDead set.
                if (Global.COMBOMULTIPLIER == 4 && Global.SCORE > Global.minGoldBlockScore && Global.beezleDead) 
                {
                    // The odds improve with score past the threshold, capped at 40000. For
                    // example, with chestRarity 100 and SCORE 10000 over the minimum, 10000 /
                    // 40000 * 100 = 25, so chestChance is 75. At 40000 or more over, chestChance
                    // reaches 0.
                    chestChance = Global.chestRarity - (int)(Math.Min((Global.SCORE - Global.minGoldBlockScore),40000) / 40000f * Global.chestRarity);
                    // Starts at 1, so when chestChance is 0 or less no roll is made and the gold
                    // block is guaranteed, as long as the checks below pass.
                    chance = 1;
                    if (chestChance > 0)
                    {
                        chance = AC.RandomInt(chestChance);
                    }
                    // currentLevel is used 1-based, so it indexes challengesUnlocks at
                    // currentLevel-1. Once this level's challenge is unlocked, or a gold block
                    // already exists, the code falls through to the normal chest roll.
                    if (chance == 1 && !SpecialChallenges.challengesUnlocks[Global.currentLevel-1] && !createdGoldBlock)
                    {
                        // The X below maps rand to a tile column. With a 320-wide area, 16-wide
                        // tiles, offset 40 and rand 0.5, floor(0.5 * 320 / 16) = 10 gives 10 * 16
                        // + 40 - 16 = 184. Columns therefore run from one tile left of
                        // PLAY_AREA_OFFSET_X, in TILE_WIDTH steps.
                        block = new GoldBlock(0, 0);

                        //spawn block at random x tile
                        block.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        // Starts the block one tile plus 32 pixels above PLAY_AREA_OFFSET_Y. Most
                        // single spawns below use this same height.
                        block.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(block);
                        // The flag is set here and never cleared in this class, so at most one
                        // gold block is created while it stays true.
                        createdGoldBlock = true;
                        return;
                    }
                }
                // Uses Global.chestRarity, read into chestRarity at the top of the method, and is
                // reached both when the gold conditions fail and when the gold roll misses. Only a
                // roll of exactly 1 gives a chest.
                chance = AC.RandomInt(chestRarity);

                if (chance == 1)
                {

                    //spawn chest
                    treasure = new TreasureBlock(0, 0);


                    //spawn block at random x tile
                    treasure.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    treasure.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                    addThing(treasure);

                    return;
                }
                else
                {
                    // Only a roll of exactly 1 gives a special block; every other value drops to
                    // the plain Block branch.
                    specialRoll = AC.RandomInt(35);
                    if (specialRoll == 1)
                    {
                        // The five listed values map in order to bounce, crate, glass, web and
                        // vase blocks. Each branch uses the same X and Y formulas and returns.
                        specialPick = AC.ChooseInt(new int[] { 0, 1, 2, 3, 4});
                        if (specialPick == 0)
                        {
                            BounceBlock src = new BounceBlock(0, 0);

                            //spawn block at random x tile
                            src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                            addThing(src);

                            return;
                        }
                        if (specialPick == 1)
                        {
                            CrateBlock src = new CrateBlock(0, 0, 0);

                            //spawn block at random x tile
                            src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                            addThing(src);

                            return;
                        }
                        if (specialPick == 2)
                        {
                            GlassBlock src = new GlassBlock(0,0,0);

                            //spawn block at random x tile
                            src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                            addThing(src);

                            return;
                        }
                        if (specialPick == 3)
                        {
                            WebBlock src = new WebBlock(0,0,0);

                            //spawn block at random x tile
                            src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                            addThing(src);

                            return;
                        }
                        if (specialPick == 4)
                        {
                            VaseBlock src = new VaseBlock(0,0,0);

                            //spawn block at random x tile
                            src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                            addThing(src);
                            return;
                        }
                    } else
                    {
                        //spawn normal blocks
                        Block src = new Block(0, 0, 0);

                        //spawn block at random x tile
                        src.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        src.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(src);

                        return;
                    }

                }
            }
            else
            {
                // Hazard wave: for the listed values 0 to 6, 0 to 3 give spike blocks, 4 and 5
                // give shooting blocks, and 6 gives TNT.
                if (Global.CURRENT_WAVE == 1)
                {
                    int pick = AC.ChooseInt(new int[] { 0, 1, 2, 3, 4, 5,6 });
                    if(pick < 4)
                    {
                        SpikeBlock blk = new SpikeBlock(0, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;

                    } else if(pick < 6)
                    {
                        // dir is set after construction from the spawn column, so the block's side
                        // of the play area decides its direction.
                        ShootBlock blk = new ShootBlock(0, 0, 0,0,0.0f,3f);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        //set dir
                        int d = 0;
                        // The midpoint threshold is pulled 32 pixels left. With offset 40 and
                        // width 320 it is 40 + 160 - 32 = 168, so the block at X 184 gets d = 0
                        // and one at X 168 gets d = 1.
                        if(blk.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32)//if spawned on right side of screen    
                            { d=0; }
                        else { d=1; }

                        blk.dir = d;

                        addThing(blk);
                        return;
                    } else
                    {
                        TNT blk = new TNT(0, 0, 0);

                        //spawn block at random x tile
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;
                    }

                }
                else if (Global.CURRENT_WAVE == 2)
                {
                    //get player x
                    double openBlock = Math.Floor(((Level.player.position.X - (Global.PLAY_AREA_OFFSET_X % 16)) / 16))*16 + (Global.PLAY_AREA_OFFSET_X%16);

                    // openBlock snaps the player's X to a 16-pixel grid aligned to
                    // PLAY_AREA_OFFSET_X. With offset 40 (remainder 8) and player X 103, floor(95
                    // / 16) = 5 gives 5 * 16 + 8 = 88. The loop then walks every column from
                    // OFFSET_X - TILE_WIDTH up to, but not including, the far edge.
                    for(int i = Global.PLAY_AREA_OFFSET_X-Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH+Global.PLAY_AREA_OFFSET_X-Global.TILE_WIDTH; i+=Global.TILE_WIDTH)
                    {
                        // This is an exact comparison of the int column against the double. The
                        // column equal to openBlock is skipped, which leaves one gap in the row
                        // where the player stands, for example at i = 88 in the trace above.
                        if(i != openBlock)
                        {
                            Block blk = new Block(0, 0, 0);

                            blk.position.X = i;
                            // The flat row sits 40 pixels plus a tile above PLAY_AREA_OFFSET_Y, 8
                            // pixels higher than single spawns.
                            blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 40);

                            addThing(blk);
                        }
                    }

                    // The whole row is one spawn, so the timer resets only once for it.
                    return;
                }
                else if (Global.CURRENT_WAVE == 3)
                {
                    //get player x
                    double openBlock = Math.Floor(((Level.player.position.X - (Global.PLAY_AREA_OFFSET_X % 16)) / 16)) * 16 + (Global.PLAY_AREA_OFFSET_X % 16);

                    // Same gapped row as wave 2, but sloped as a staircase.
                    for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                    {
                        if (i != openBlock)
                        {
                            Block blk = new Block(0, 0, 0);

                            blk.position.X = i;
                            // i / TILE_WIDTH is integer division, so the height steps 4 pixels per
                            // column. With tile 16, the column at i = 88 gives 88 / 16 = 5,
                            // lifting it 20 pixels, so columns further right sit higher.
                            blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - i / Global.TILE_WIDTH * 4);

                            addThing(blk);
                        }
                    }

                    return;
                }
                else if (Global.CURRENT_WAVE == 4)
                {
                    //get player x
                    double openBlock = Math.Floor(((Level.player.position.X - (Global.PLAY_AREA_OFFSET_X % 16)) / 16)) * 16 + (Global.PLAY_AREA_OFFSET_X % 16);

                    // Same gapped row again, with the opposite slope and an extra 96-pixel lift.
                    for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                    {
                        if (i != openBlock)
                        {
                            Block blk = new Block(0, 0, 0);

                            blk.position.X = i;
                            // i is subtracted inside the bracket, so a larger i makes the
                            // subtracted term smaller and puts columns further right lower on
                            // screen. This is the mirror of wave 3's staircase, sitting 96 pixels
                            // higher overall.
                            blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 96 - (Global.PLAY_AREA_WIDTH/Global.TILE_WIDTH-i) / Global.TILE_WIDTH * 4);

                            addThing(blk);
                        }
                    }

                    return;
                }
                else if (Global.CURRENT_WAVE == 5)
                {
                    int pick = AC.ChooseInt(new int[] {0,1,2 });

                    
                        // Whatever pick is, wave 5 always places a RocketLauncherBlock at a random
                        // column.
                        RocketLauncherBlock blk = new RocketLauncherBlock(0, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;


                } else if (Global.CURRENT_WAVE == 6)
                {
                    // For the listed values 0 to 6, 0 to 3 give chainsaw blocks, 4 and 5 give saw
                    // blocks, and 6 gives a CanonBlock.
                    int pick = AC.ChooseInt(new int[] { 0, 1, 2, 3, 4, 5, 6 });
                    if (pick < 4)
                    {
                        ChainSawBlock blk = new ChainSawBlock(0, 0, 1, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;

                    } else if (pick < 6)
                    {
                        SawBlock blk = new SawBlock(0, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;
                    } else
                    {
                        CanonBlock blk = new CanonBlock(0, 0, 0,3f);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;
                    }
                }
                else if (Global.CURRENT_WAVE == 7)
                {
                    int[] blh = new int[] { 0, 1, 2, 3, 4, 5, 6 };
                    // For the values in blh, 0 to 3 give TNT, 4 and 5 give turrets, and 6 gives a
                    // laser block.
                    int pick = AC.ChooseInt(blh);
                    if (pick < 4)
                    {
                        TNT blk = new TNT(0, 0, 0);

                        // Unlike other spawns, this TNT is aimed at the player's column, using the
                        // same grid snap as openBlock in waves 2 to 4, so it lands above where the
                        // player stands.
                        blk.position.X = (float)(Math.Floor(((Level.player.position.X - (Global.PLAY_AREA_OFFSET_X % 16)) / 16)) * 16 + (Global.PLAY_AREA_OFFSET_X % 16));
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;
                    } else if (pick < 6 )
                    {
                        TurretBlock blk = new TurretBlock(0, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(blk);
                        return;
                    } else
                    {
                        TikiLaserBlock lsr = new TikiLaserBlock(0, 0, 0, 1, 0f);
                        int d = 0;
                        lsr.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        // Starts 48 pixels plus a tile above the play area, 16 pixels higher than
                        // the other single spawns.
                        lsr.position.Y = (float)(Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 48 );

                        // Uses the same midpoint test as the shooting blocks: the right side gives
                        // 0, the left side gives 1.
                        d = lsr.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;

                        lsr.dir = d;
                        addThing(lsr);
                        return;
                    }
                }
                else if (Global.CURRENT_WAVE == 8)
                {
                    int[] hhh = new int[] { 0, 1, 2, 3, 4, 5 };
                    int pick = AC.ChooseInt(hhh);
                    if (pick <4)
                    {
                        // For the values in hhh, 0 to 3 give fireball spawners and 4 and 5 give
                        // fire spinners.
                        FireballSpawner blk = new FireballSpawner(0, 0, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        // Height comes from this class's own lava field rather than the top of the
                        // play area, 15 pixels above its lavaLevel.
                        blk.position.Y = lava.lavaLevel - 15;

                        addThing(blk);
                        return;

                    } else if (pick < 6)
                    {
                        FireSpinner blk = new FireSpinner(0, 0, 0);
                        int d = 0;
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        // Unlike the other directional spawns, this one uses -1 for the right side
                        // and 1 for the left.
                        d = blk.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        blk.dir = d;
                        addThing(blk);
                        return;
                    }
                }else if (Global.CURRENT_WAVE == 9)
                {
                    int[] hhh = new int[] { 0, 1, 2, 3, 4, 5, 6 };
                    int pick = AC.ChooseInt(hhh);
                    // For values 0 to 3, four ice balls are placed in one spawn. The first reuses
                    // the method's rand, and the others draw a fresh rand each so their columns
                    // are independent.
                    if (pick < 4)
                    {
                        IceBall blk = new IceBall(0,0,0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        addThing(blk);

                        rand = AC.RandomDouble();
                        IceBall blk2 = new IceBall(0, 0, 0);
                        blk2.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        // The ice balls are stacked 18 pixels apart in height (32, 50, 68 and 86
                        // above the tile line), so they arrive one after another.
                        blk2.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 50);
                        addThing(blk2);

                        rand = AC.RandomDouble();
                        IceBall blk3 = new IceBall(0, 0, 0);
                        blk3.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk3.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 68);
                        addThing(blk3);

                        rand = AC.RandomDouble();
                        IceBall blk4 = new IceBall(0, 0, 0);
                        blk4.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk4.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 86);
                        addThing(blk4);

                        return;
                    } else if (pick < 6)
                    {
                        LaserBlock blk = new LaserBlock(0,0,0,1,0);
                        int d = 0;
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        
                        // Laser direction follows the same rule: the right of the shifted midpoint
                        // gives 0, the left gives 1.
                        d = blk.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;

                        blk.dir = d;
                        addThing(blk);

                        return;
                    }
                }
                else if (Global.CURRENT_WAVE == 10)
                {
                    int[] jjj = new int[] { 0, 1, 2, 3, 4, 5,6 };
                    int pick = AC.ChooseInt(jjj);
                    // For the values in jjj, 0 to 2 give grave blocks, 3 to 5 give ghost grave
                    // blocks, and 6 gives a morning star block.
                    if (pick < 3)
                    {
                        GraveBlock blk = new GraveBlock(00, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        addThing(blk);

                        return;

                    } else if (pick < 6)
                    {
                        GhostGraveBlock blk = new GhostGraveBlock(00, 0, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        addThing(blk);
                    } else
                    {
                        MorningStarBlock blk = new MorningStarBlock(0, 0, 0,1);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        addThing(blk);

                        return;
                    }
                }
                else if (Global.CURRENT_WAVE == 11)
                {
                    // The list in hhh starts at 1, so values 1 to 3 give sine shooting blocks, 4
                    // and 5 give robots, and 6 gives an upward laser.
                    int[] hhh = new int[] { 1, 2, 3, 4, 5 ,6};
                    int pick = AC.ChooseInt(hhh);
                    if (pick < 4)
                    {
                        SinShootBlock blk = new SinShootBlock(0, 0, 0,0, 0.0f, 3f);
                        int d = 0;
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        // Sets direction with the same midpoint test as the other shooters.
                        d = blk.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;

                        blk.dir = d;

                        addThing(blk);
                        return;
                    } else if (pick < 6)
                    {
                        Robot blk = new Robot(00, 0);
                        blk.position.X = (float)((Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        blk.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                        addThing(blk);

                        return;

                    } else
                    {
                        UpLaserBlock lsr = new UpLaserBlock(0, 0, 0, 1, 0);
                        // The width is reduced by 16 before choosing the column. With width 320
                        // and tile 16, floor(rand * 304 / 16) tops out at 18 instead of 19, so the
                        // rightmost column is never chosen for this laser.
                        lsr.position.X = (float)((Math.Floor(rand * (Global.PLAY_AREA_WIDTH - 16) / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        lsr.position.Y = (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);

                        addThing(lsr);
                    }
                }

            }
        }
    /// <summary>
    /// Drives wave rotation from waveTimer. Wave 0 only hands over to a new wave when the combo is
    /// above 1, and every other wave returns to 0 after a shorter time.
    /// </summary>
    public override void waveControl(GameTime gameTime)
        {
                if (Global.CURRENT_WAVE != -1)
                {
                    // waveTimer grows by 100 per second of elapsed game time, so the limits below
                    // are 12 s and 8 s.
                    waveTimer+=(float)(1.0*gameTime.ElapsedGameTime.TotalSeconds * 100.0);
                // Wave 0 with a combo of 1 falls into the else branch, which resets to wave 0
                // every 8 s and clears the high blocks without changing the wave.
                if (Global.CURRENT_WAVE == 0 && Global.COMBOMULTIPLIER > 1)
                {
                    if (waveTimer > 1200.0f)
                    {

                        waveTimer = 0f;
                        // After a hazard wave, a wall wave (2, 3 or 4) is chosen, so the two kinds
                        // alternate with wave 0 between them.
                        if (lastwave == 1 || lastwave == 5 || lastwave == 6 || lastwave == 7 || lastwave == 8 || lastwave == 9 || lastwave == 10)
                        {
                            Global.CURRENT_WAVE = AC.ChooseInt(new int[] { 2, 3, 4 });
                        }
                        else if (lastwave == 2 || lastwave == 3 || lastwave == 4)
                        {
                            // After a wall wave, one of the hazard waves 1 and 6 to 11 is chosen.
                            // If COMBOMULTIPLIER is above 4, none of these three checks match and
                            // CURRENT_WAVE stays 0 until the next 12 s.
                            if (Global.COMBOMULTIPLIER == 2)
                            {
                                Global.CURRENT_WAVE = AC.ChooseInt(new int[] { 1, 6, 7, 8, 9, 10, 11 });
                            }
                            else if (Global.COMBOMULTIPLIER == 3)
                            {
                                Global.CURRENT_WAVE = AC.ChooseInt(new int[] { 1, 6, 7, 8, 9, 10, 11 });
                            }
                            else if (Global.COMBOMULTIPLIER == 4)
                            {
                                Global.CURRENT_WAVE = AC.ChooseInt(new int[] { 1, 6, 7, 8, 9, 10, 11 });
                            }
                        }
                        else
                        {
                            // lastwave values not listed above, such as 0 or 11, also lead to the
                            // hazard set.
                            Global.CURRENT_WAVE = AC.ChooseInt(new int[] { 1, 6, 7, 8, 9, 10, 11 });
                        }

                        // Recorded here so the next rotation can alternate from this wave.
                        lastwave = Global.CURRENT_WAVE;
                        // Setting the spawn timer to its limit means the next positive increment
                        // in SpawnBlockACTimer passes the strict check, so the new wave spawns
                        // right away instead of waiting a full interval.
                        spawnBlockTimer = blockSpawnSpeed;
                        // Removes blocks from the previous wave that are still above the play
                        // area, so they do not drop into the new wave.
                        killExcessBlocks();
                        return;
                    }
                } else
                {
                    // This branch covers every non-zero wave and wave 0 with a combo of 1; after
                    // 800 units (8 s) play returns to wave 0.
                    if (waveTimer > 800.0f)
                    {
                        // Unlike the change above, spawnBlockTimer is not primed here, so wave 0's
                        // first spawn waits a normal interval.
                        Global.CURRENT_WAVE = 0;
                        waveTimer = 0f;
                        killExcessBlocks();
                        return;
                    }
                }
                }
        }

        /// <summary>
        /// Called on every wave change. It scans the inherited "Block" group and removes anything
        /// whose bottom edge is still above the play area.
        /// </summary>
        private void killExcessBlocks()
        {
            foreach(Thing th in this.Things["Block"])
            {
                // The cutoff is 24 pixels above PLAY_AREA_OFFSET_Y. A block still at the usual
                // spawn height OFFSET_Y - TILE_WIDTH - 32, with a height equal to TILE_WIDTH, has
                // its bottom at OFFSET_Y - 32, so it is removed.
                if(th.position.Y + th.height < Global.PLAY_AREA_OFFSET_Y-24)//goes off of the top of the screen
                {
                    this.removeThing(th);
                }
            }
        }
    }
}
