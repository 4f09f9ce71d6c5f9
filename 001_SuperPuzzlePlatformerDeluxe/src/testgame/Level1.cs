using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PauseScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// The single-player level: one player in the 128 by 128 play area, blocks dropped by the wave
    /// in play, hit groups scored as count squared times the multiplier. It is level 1 (the tech
    /// level) itself and the base of the other levels, which override levelSetup and either
    /// SpawnBlock or just its wave 1 and wave 5 hazards.
    /// </summary>
    class Level1 : Level
    {
        /// <summary>
        /// The level's HUD. Made with the level so a subclass can swap it before Init; each
        /// levelSetup adds it once the player exists.
        /// </summary>
        protected Thing levelHud = new Hud();
        protected float spawnBlockTimer;
        protected float waveTimer;
        protected int blockSpawnSpeed = 120;
        protected int lastwave;

        private float shake = 50;
        /// <summary>
        /// Seconds spent in the TREASURE state; the state goes back to PLAY after three.
        /// </summary>
        private float treasureTimer;

        public Level1()
        {
            Global.resetGlobals();
        }

        public override void Init()
        {
            base.Init();
            this.addThing(new TransitionIn());
            // The Player constructor makes itself Level.player, which the HUD and blocks read.
            this.addThing(new Player());
            this.addThing(new ReadyBreak());
            this.addThing(new Pause());
            levelSetup();
        }

        /// <summary>
        /// Tech level: the checker floor with three scrolling strips of machinery.
        /// </summary>
        protected virtual void levelSetup()
        {
            string[] pieces = { "Env/Checker", "Env/bg/TechBackground_Piece01", "Env/bg/TechBackground_Piece02", "Env/bg/TechBackground_Piece03" };
            float[] speeds = { -0.16f, 0.08f, -0.05f, 0.04f };
            for (int i = 0; i < pieces.Length; i++)
            {
                Mode7b background = new Mode7b(pieces[i], 200, 0.3f, 32, 0.045f);
                background.skewing = i == 0 ? 512 : 160;
                background.hy = Main.gameHeight / 4 - 72;
                background.focalLength = 0.025f;
                background.breadth = 1f;
                background._nbScans = 172;
                background.viewAngle = 64f;
                background.scrollSpeed = speeds[i];
                background.x = Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH;
                // The strips sit in front of the floor.
                if (i > 0)
                {
                    background.layer -= 0.1f;
                }
                addThing(background);
            }
            addThing(new MidForeground("MidForeground_01"));
            FinishSetup("Env/Environment01b");
        }

        /// <summary>
        /// The end of each story level's levelSetup: the level's environment frame, then the
        /// things given (in that order), the HUD and the two bottom rows of blocks.
        /// </summary>
        protected void FinishSetup(string environment, params Thing[] things)
        {
            addThing(new LevelEnvironment(environment));
            foreach (Thing thing in things)
            {
                addThing(thing);
            }
            addThing(levelHud);
            FillRow(2);
        }

        public override void EndLevel()
        {
            base.EndLevel();
            // The shake moves the game camera; the next screen gets it back at rest.
            Main.cameraGame.offset = Vector2.Zero;
            Main.cameraGame.Rotation = 0;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Start pauses; the next Start goes back to the state the pause interrupted.
            if (SPPInput.CheckPressed(SPPKeys.Start, SPPInputProfiles.SinglePlayer, ""))
            {
                if (Global.GAMESTATE != "PAUSED")
                {
                    Global.GAMESTATE = "PAUSED";
                }
                else
                {
                    Global.GAMESTATE = Global.PREVIOUSGAMESTATE;
                }
            }

            if (Global.GAMESTATE == "PLAY")
            {
                Main.cameraGame.Zoom = MathHelper.Lerp(Main.cameraGame.Zoom, Main.gameScale, 0.05f * seconds * 60f);
                // Blocks freeze while the player dies, so spawning, waves and the clocks stop too.
                if (player.playerState == "ALIVE")
                {
                    Global.totalTimePlayed += seconds;
                    Global.currentPlayTime += seconds;
                    SpawnBlockACTimer(gameTime);
                    waveControl(gameTime);
                }
                Global.GLOBAL_COUNTER++;
                checkHit();
            }

            // A treasure block opened: everything but the coins it threw waits three seconds.
            if (Global.GAMESTATE == "TREASURE")
            {
                treasureTimer += seconds;
                if (treasureTimer > 3f)
                {
                    treasureTimer = 0;
                    Global.GAMESTATE = "PLAY";
                }
            }

            screenShake(gameTime);
        }

        /// <summary>
        /// Spawn progress per second: waves 1, 5, 2 and the row waves 3 and 4 have their own rate,
        /// otherwise the multiplier picks it (x1 80, x2 100, x3 130, x4 170). A block drops when
        /// the timer passes blockSpawnSpeed. Wave -1 stops spawning.
        /// </summary>
        protected virtual void SpawnBlockACTimer(GameTime gameTime)
        {
            if (Global.CURRENT_WAVE != -1)
            {
                double seconds = gameTime.ElapsedGameTime.TotalSeconds;
                if (Global.CURRENT_WAVE == 1)
                {
                    spawnBlockTimer += (float)(1.0 * seconds * 50.0);
                }
                else if (Global.CURRENT_WAVE == 5)
                {
                    spawnBlockTimer += (float)(0.25 * seconds * 80.0);
                }
                else if (Global.CURRENT_WAVE == 2)
                {
                    spawnBlockTimer += (float)(1.25 * seconds * 50.0);
                }
                else if (Global.CURRENT_WAVE == 3 || Global.CURRENT_WAVE == 4)
                {
                    spawnBlockTimer += (float)(0.675 * seconds * 50.0);
                }
                else if (Global.COMBOMULTIPLIER == 1)
                {
                    spawnBlockTimer += (float)(1.6 * seconds * 50.0);
                }
                else if (Global.COMBOMULTIPLIER == 2)
                {
                    spawnBlockTimer += (float)(2.0 * seconds * 50.0);
                }
                else if (Global.COMBOMULTIPLIER == 3)
                {
                    spawnBlockTimer += (float)(2.6 * seconds * 50.0);
                }
                else if (Global.COMBOMULTIPLIER == 4)
                {
                    spawnBlockTimer += (float)(3.4 * seconds * 50.0);
                }

                if (spawnBlockTimer > blockSpawnSpeed)
                {
                    spawnBlockTimer = 0f;
                    SpawnBlock(gameTime);
                }
            }
        }

        /// <summary>
        /// The tile column that rand (0 to 1) picks, shifted one tile left like the rows FillRow
        /// lays, and a height that many pixels above the top of the play area.
        /// </summary>
        protected T Place<T>(T thing, double rand, int above = 32) where T : Thing
        {
            thing.position.X = (float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
            thing.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - above;
            return thing;
        }

        /// <summary>
        /// Wave 0 drops plain blocks (now and then a gold, treasure or glass block), waves 1 and 5
        /// the level's hazards (WaveOneHazard, WaveFiveHazard), waves 2 to 4 full rows with a gap
        /// over the player.
        /// </summary>
        protected virtual void SpawnBlock(GameTime gameTime)
        {
            double rand = AC.RandomDouble();
            if (Global.CURRENT_WAVE == 0)
            {
                // The gold block needs x4, a score past minGoldBlockScore and Beelzeblock beaten.
                // Its odds grow with the score until, 40000 past the minimum, it is certain.
                if (Global.COMBOMULTIPLIER == 4 && Global.SCORE > Global.minGoldBlockScore && Global.beezleDead)
                {
                    int maxChance = Global.chestRarity - (int)(Math.Min(Global.SCORE - Global.minGoldBlockScore, 40000) / 40000f * Global.chestRarity);
                    int chance = 1;
                    if (maxChance > 0)
                    {
                        chance = AC.RandomInt(maxChance);
                    }
                    // One per level, and only while this level's special challenge is locked.
                    if (chance == 1 && !SpecialChallenges.challengesUnlocks[Global.currentLevel - 1] && !createdGoldBlock)
                    {
                        addThing(Place(new GoldBlock(0, 0), rand));
                        createdGoldBlock = true;
                        return;
                    }
                }
                if (AC.RandomInt(Global.chestRarity) == 1)
                {
                    addThing(Place(new TreasureBlock(0, 0), rand));
                    return;
                }
                if (AC.RandomInt(35) == 1)
                {
                    addThing(Place(new GlassBlock(0, 0, 0), rand));
                    return;
                }
                addThing(Place(new Block(0, 0, 0), rand));
            }
            else if (Global.CURRENT_WAVE == 1)
            {
                addThing(WaveOneHazard(AC.ChooseInt(0, 1, 2, 3, 4, 5, 6), rand));
            }
            else if (Global.CURRENT_WAVE >= 2 && Global.CURRENT_WAVE <= 4)
            {
                // The column under the player, snapped to the grid, stays open.
                double gap = Math.Floor((player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16f) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    if (i != gap)
                    {
                        // Wave 2 drops a flat row, wave 3 a row that lands left to right, wave 4
                        // one that starts higher and lands right to left.
                        int y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 40;
                        if (Global.CURRENT_WAVE == 3)
                        {
                            y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - i / Global.TILE_WIDTH * 4;
                        }
                        else if (Global.CURRENT_WAVE == 4)
                        {
                            y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 96 - (Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH - i) / Global.TILE_WIDTH * 4;
                        }
                        addThing(new Block(i, y, 0));
                    }
                }
            }
            else if (Global.CURRENT_WAVE == 5)
            {
                addThing(WaveFiveHazard(rand));
            }
        }

        /// <summary>
        /// Wave 1's hazard, placed at the column rand picks, for a pick of 0 to 6: here a spike
        /// block below 4, a shooter below 6, otherwise TNT. A level that keeps this SpawnBlock
        /// overrides it with its own three.
        /// </summary>
        protected virtual Thing WaveOneHazard(int pick, double rand)
        {
            if (pick < 4)
            {
                return Place(new SpikeBlock(0, 0, 0), rand);
            }
            else if (pick < 6)
            {
                ShootBlock shooter = Place(new ShootBlock(0, 0, 0, 0, 0f, 3f), rand);
                // Shooters right of the centre face left (0), the others right (1).
                shooter.dir = shooter.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                return shooter;
            }
            else
            {
                return Place(new TNT(0, 0, 0), rand);
            }
        }

        /// <summary>
        /// Wave 5's hazard, placed at the column rand picks: here a drill. A level that keeps this
        /// SpawnBlock overrides it with its own.
        /// </summary>
        protected virtual Thing WaveFiveHazard(double rand)
        {
            return Place(new Drill(0, 0), rand, 44);
        }

        /// <summary>
        /// Wave 0 runs 12 seconds once the multiplier is above 1, then the waves alternate: a
        /// hazard wave (wave 1, or from x3 also the level's wave 5), back to 0, a row wave (2 to 4),
        /// back to 0, and so on. Every other wave lasts 8 seconds. Blocks still queued above the
        /// play area are cleared at each change.
        /// </summary>
        public virtual void waveControl(GameTime gameTime)
        {
            if (Global.CURRENT_WAVE != -1)
            {
                waveTimer += (float)(1.0 * gameTime.ElapsedGameTime.TotalSeconds * 100.0);
                if (Global.CURRENT_WAVE == 0 && Global.COMBOMULTIPLIER > 1)
                {
                    if (waveTimer > 1200f)
                    {
                        waveTimer = 0f;
                        if (lastwave == 1 || lastwave == 5)
                        {
                            Global.CURRENT_WAVE = AC.ChooseInt(2, 3, 4);
                        }
                        else if (Global.COMBOMULTIPLIER == 2)
                        {
                            Global.CURRENT_WAVE = 1;
                        }
                        else
                        {
                            Global.CURRENT_WAVE = AC.ChooseInt(1, 5);
                        }
                        lastwave = Global.CURRENT_WAVE;
                        // The next update passes the threshold, so the new wave drops at once.
                        spawnBlockTimer = blockSpawnSpeed;
                        killExcessBlocks();
                    }
                }
                else if (waveTimer > 800f)
                {
                    Global.CURRENT_WAVE = 0;
                    waveTimer = 0f;
                    killExcessBlocks();
                }
            }
        }

        /// <summary>
        /// Fills the bottom numOfLines rows of the play area with plain blocks.
        /// </summary>
        protected void FillRow(int numOfLines)
        {
            for (int y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - numOfLines * Global.TILE_WIDTH; y < Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT; y += Global.TILE_WIDTH)
            {
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    addThing(new Block(i, y, 0));
                }
            }
        }

        /// <summary>
        /// A hit group resolves once every block in it would reach 0 HP with this hit; until then
        /// it is checked again next frame. It scores count squared times the multiplier.
        /// </summary>
        private void checkHit()
        {
            if (Global.HIT_ARRAY.Count == 0)
            {
                return;
            }
            foreach (Block bk in Global.HIT_ARRAY)
            {
                if (bk.currentHP - 1 > 0)
                {
                    return;
                }
            }
            int count = Global.HIT_ARRAY.Count;
            Hud hud = levelHud as Hud;
            if (hud != null)
            {
                hud.adjective.setWord(count);
            }
            float x = 0f;
            float y = 0f;
            foreach (Block bk in Global.HIT_ARRAY)
            {
                x += bk.position.X;
                y += bk.position.Y;
                bk.currentHP--;
                if (Global.SHAKEAMPLITUDE < 20)
                {
                    Global.SHAKEAMPLITUDE += 1f;
                }
            }
            int points = count * count * Global.COMBOMULTIPLIER;
            addThing(new ScoreEffect(x / count, y / count, points.ToString(), count));
            Global.SCORE += points;
            if (count > Global.largestCombo)
            {
                Global.largestCombo = count;
            }
            Global.HIT_ARRAY = new List<Block>();
        }

        /// <summary>
        /// Shakes the game camera with Global.SHAKEAMPLITUDE, which drops 18 per second.
        /// </summary>
        private void screenShake(GameTime gameTime)
        {
            if (Global.SHAKEAMPLITUDE > 0)
            {
                float sway = (float)Math.Sin(shake * Math.PI / 180.0);
                shake += 50f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                Global.SHAKEAMPLITUDE -= 18f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Main.cameraGame.offset.Y = sway * Global.SHAKEAMPLITUDE * -0.4f;
                Main.cameraGame.Rotation = sway * Global.SHAKEAMPLITUDE * -0.005f;
            }
        }
    }
}
