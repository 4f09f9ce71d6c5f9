/*
 * Runs a two-player split-screen round in which each player has a separate play area, with blocks
 * spawned above it in timed waves. Breaking a group of blocks scores points, and a group of three
 * or more drops an attack piece into the other player's area. Init builds the scene once: walls,
 * HUD, foregrounds, players, starting rows and starting combo, then the backgrounds through
 * levelSetup. After that, Heartbeat drives each play tick: per-player spawn and wave timers
 * advance, then checkHit resolves pending hits and feeds Attack and the scores. State is shared
 * through static Multiplayer fields (waves, combo multipliers, hit lists, scores, shake
 * amplitudes) and the Main cameras, so the per-player methods come in mirrored pairs.
 */
using System; using Microsoft.Xna.Framework; using Microsoft.Xna.Framework.Input; namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer {
 /// <summary>
 /// Spawn timers accumulate toward blockSpawnSpeed, while wave timers accumulate at 100 units per
 /// second and decide when a player's wave changes; each player has a separate pair so the two
 /// areas run independently.
 /// </summary>
 class MultiplayerLevel : zaltazo.Level { protected float playerOne_spawnBlockTimer; protected float playerTwo_spawnBlockTimer; protected float waveTimer; protected int playerOne_lastWave,playerTwo_lastWave; protected float playerOne_waveTimer; protected float playerTwo_waveTimer;
 /// <summary>
 /// A spawn timer must exceed this threshold before a spawn happens; at the wave 1 rate of 50 units
 /// per second that is one spawn about every 2.4 seconds.
 /// </summary>
 protected int blockSpawnSpeed = 120;
 /// <summary>
 /// Phase angles in degrees for the two camera sways, advanced in screenShakeP1 and screenShakeP2;
 /// starting at 50 means the first shake frame already has a nonzero sine.
 /// </summary>
 protected float shake1 = 50; protected float shake2 = 50;
 /// <summary>
 /// The constructor values of these four layers are overridden in levelSetup, which sets the
 /// horizon, scan count and x position they share.
 /// </summary>
 private zaltazo.Mode7b background = new zaltazo.Mode7b("Env/Checker",200,0.3f,32,0.045f);
 private zaltazo.Mode7b background1 = new zaltazo.Mode7b("Env/bg/TechBackground_Piece01", 200, 0.3f, 32, 0.045f);
 private zaltazo.Mode7b background2 = new zaltazo.Mode7b("Env/bg/TechBackground_Piece02", 200, 0.3f, 32, 0.045f);
 private zaltazo.Mode7b background3 = new zaltazo.Mode7b("Env/bg/TechBackground_Piece03", 200, 0.3f, 32, 0.045f);
 protected string levelForground = "Env/Environment01b";
 /// <summary>
 /// Placed relative to a quarter of the game size; checkHit writes each player's combo word into
 /// its adjective1 and adjective2.
 /// </summary>
 public SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud.Hud_MultiPlayer hud = new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud.Hud_MultiPlayer(Main.gameWidth / 4 - 182, Main.gameHeight / 4 - 116);
 /// <summary>
 /// The multiplayer flag is set only after resetGlobals has run.
 /// </summary>
 public MultiplayerLevel() { zaltazo.Global.resetGlobals();
  SuperPuzzlePlatformerDeluxe.zaltazo.Global.isMultiplayer = true; }
 /// <summary>
 /// Called last in Init and virtual, so a derived level can replace the setup. All four layers
 /// share horizon height, focal length, breadth, 172 scans, view angle and x. They differ in scroll
 /// speed and direction (checker -0.16, pieces 0.08, -0.05 and 0.04), and the three pieces are
 /// moved back by 0.1 in layer.
 /// </summary>
 protected virtual void levelSetup() { this.background.skewing = 512;
   // Only the checker layer gets a skew of 512 and left and right cut-offs; the tech pieces use
   // skew 160 and no cut-offs.
   this.background.hy = Main.gameHeight / 4 - 72 ; this.background.focalLength = 0.025f; this.background.breadth = 1f; this.background._nbScans = 172; this.background.x = zaltazo.Global.PLAY_AREA_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 4 - zaltazo.Global.TILE_WIDTH;this.background.viewAngle = 64f;this.background.scrollSpeed = -0.16f;this.background.cutOffLeft= 128;this.background.cutOffRight = 64;
  this.background1.skewing = 160; this.background1.hy = Main.gameHeight / 4 - 72 ; this.background1.focalLength = 0.025f; this.background1.breadth = 1f; this.background1._nbScans = 172;this.background1.scrollSpeed = 0.08f;this.background1.x = zaltazo.Global.PLAY_AREA_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 4 - zaltazo.Global.TILE_WIDTH;this.background1.layer-=0.1f; this.background1.viewAngle = 64f;
  this.background2.skewing = 160; this.background2.hy = Main.gameHeight / 4 - 72 ; this.background2.focalLength = 0.025f; this.background2.breadth = 1f; this.background2._nbScans = 172;this.background2.scrollSpeed =-0.05f;this.background2.x = zaltazo.Global.PLAY_AREA_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 4 - zaltazo.Global.TILE_WIDTH;this.background2.layer-=0.1f; this.background2.viewAngle = 64f;
  this.background3.skewing = 160; this.background3.hy = Main.gameHeight / 4 - 72 ; this.background3.focalLength = 0.025f; this.background3.breadth = 1f; this.background3._nbScans = 172;this.background3.scrollSpeed = 0.04f;this.background3.x = zaltazo.Global.PLAY_AREA_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 4 - zaltazo.Global.TILE_WIDTH;this.background3.layer-=0.1f; this.background3.viewAngle = 64f;
  // The backgrounds are added after every other thing in Init.
  this.addThing(this.background); this.addThing(this.background1); this.addThing(this.background2); this.addThing(this.background3);
 } public override void EndLevel() { base.EndLevel();
  // Switches off the split-screen mode that Init turns on.
  Main.splitScreen = false;
 } public override void Init() { base.Init(); Multiplayer.resetMultiplayerVariables();
  // Split screen stays on for the whole round and is switched back off only in EndLevel.
  Main.splitScreen = true;
  // hud
  this.addThing(new Things.Hud.GameTimer(1, Multiplayer.roundTime));
  // Camera transition
  this.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions.TransitionIn());
  // Cameras start zoomed to 5 and pushed outward; during play Heartbeat eases them toward
  // Main.gameScale and side offsets of -20 and 20, which gives the opening zoom-out.
  Main.cameraPlayer1.Zoom = 5f; Main.cameraPlayer2.Zoom = 5f; Main.cameraPlayer1.offset.X = -70f; Main.cameraPlayer2.offset.X = 74f;
  // Player
  zaltazo.Level.playerOne = new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.PlayerOne(); zaltazo.Level.playerTwo = new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.PlayerTwo(); zaltazo.Level.playerOne.y += 10f; zaltazo.Level.playerTwo.y += 10f;
  // Invisible walls
  this.addThing(new Things.LevelThings.InvisibleWall(Multiplayer.PLAY_AREA_1_OFFSET_X - 32, Multiplayer.PLAY_AREA_1_OFFSET_Y - 64, zaltazo.Global.TILE_WIDTH, Multiplayer.PLAY_AREA_1_HEIGHT + 64)); this.addThing(new Things.LevelThings.InvisibleWall(Multiplayer.PLAY_AREA_1_OFFSET_X + Multiplayer.PLAY_AREA_1_WIDTH - 16, Multiplayer.PLAY_AREA_1_OFFSET_Y - 64, zaltazo.Global.TILE_WIDTH, Multiplayer.PLAY_AREA_1_HEIGHT + 64));
  // Each play area gets a one-tile wall just outside its left edge (offset - 32) and one at its
  // right edge (offset + width - 16); both start 64 above the area and are 64 taller than it.
  this.addThing(new Things.LevelThings.InvisibleWall(Multiplayer.PLAY_AREA_2_OFFSET_X - 32, Multiplayer.PLAY_AREA_2_OFFSET_Y - 64, zaltazo.Global.TILE_WIDTH, Multiplayer.PLAY_AREA_2_HEIGHT + 64)); this.addThing(new Things.LevelThings.InvisibleWall(Multiplayer.PLAY_AREA_2_OFFSET_X + Multiplayer.PLAY_AREA_2_WIDTH - 16, Multiplayer.PLAY_AREA_2_OFFSET_Y - 64, zaltazo.Global.TILE_WIDTH, Multiplayer.PLAY_AREA_2_HEIGHT + 64));
  // Hud
  this.addThing(hud);
  // Forground
  this.addThing(new Things.MidForeground("MidForeground_Multiplayer_01",-2,false));
  // Level 8 skips the two side foregrounds; on that level the wave-control methods also swap
  // environments.
  if (zaltazo.Global.currentLevel != 8) {
   this.addThing(new Things.MultiplayerForeground(this.levelForground,-102,40,1f)); this.addThing(new Things.MultiplayerForeground(this.levelForground,98,40,1f));
  }
  // Players
  this.addThing(zaltazo.Level.playerOne); this.addThing(zaltazo.Level.playerTwo);
  // Score
  this.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud.ScorePlayerOne(Main.gameWidth / 4 - 102, Main.gameHeight / 4 - 98));
  this.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud.ScorePlayerTwo(Main.gameWidth / 4 + 54, Main.gameHeight / 4 - 98));
  // Intro
  this.addThing(new Things.effects.ReadyBreak());
  // Pause Screen
  this.addThing(new Menus.PauseScreen.Pause());
  // Set Starting Rows and Combo
  FillRow(Multiplayer.startingRows);
  // FillRow has just stacked startingRows rows of 16-high tiles, so each player is raised by the
  // rows beyond two; for example, 5 rows lift them 48 pixels and 2 rows leave them in place.
  zaltazo.Level.playerOne.y -= (Multiplayer.startingRows - 2) * 16; zaltazo.Level.playerTwo.y -= (Multiplayer.startingRows - 2) * 16;
  // Starting power presets both combo counters: 2 gives 33, 3 gives 81 and 4 gives 127; any other
  // value leaves them as they stand after resetMultiplayerVariables.
  if (Multiplayer.startingPower == 2) { Multiplayer.PLAYER_ONE_COMBO = 33; Multiplayer.PLAYER_TWO_COMBO = 33; } else if (Multiplayer.startingPower == 3) { Multiplayer.PLAYER_ONE_COMBO = 81; Multiplayer.PLAYER_TWO_COMBO = 81; } else if (Multiplayer.startingPower == 4) { Multiplayer.PLAYER_ONE_COMBO = 127; Multiplayer.PLAYER_TWO_COMBO = 127; }
  // Set Level
  levelSetup();
 } // Init
 /// <summary>
 /// The rate is chosen by wave first, then by combo multiplier. Wave 1 adds 50 per second (a spawn
 /// every 2.4 s at threshold 120), wave 2 adds 62.5 (1.92 s) and wave 5 adds 20 (6 s). Other waves
 /// use multiplier 1 to 4 for 80, 100, 130 or 170 per second (1.5, 1.2, about 0.92 and about 0.71
 /// s). A multiplier outside 1 to 4 adds nothing, and wave -1 stops the timer entirely.
 /// </summary>
 private void SpawnBlockTimer_PlayerOne(GameTime gameTime) { if (Multiplayer.PLAYER_ONE_CURRENT_WAVE != -1) {if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 1) {this.playerOne_spawnBlockTimer += (float)(1.0 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_ONE_CURRENT_WAVE == 5) {this.playerOne_spawnBlockTimer += (float)(0.25 * gameTime.ElapsedGameTime.TotalSeconds * 80.0);} else if(Multiplayer.PLAYER_ONE_CURRENT_WAVE == 2) {this.playerOne_spawnBlockTimer += (float)(1.25 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 1){this.playerOne_spawnBlockTimer += (float)(1.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 2){this.playerOne_spawnBlockTimer += (float)(2.0 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 3){this.playerOne_spawnBlockTimer += (float)(2.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 4){this.playerOne_spawnBlockTimer += (float)(3.4 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);}
  // The timer is reset to zero rather than reduced by the threshold, so overshoot from a long
  // frame is dropped and at most one spawn happens per call.
  if (this.playerOne_spawnBlockTimer > this.blockSpawnSpeed) {this.playerOne_spawnBlockTimer = 0f; this.SpawnBlock_PlayerOne(gameTime);}} }
 /// <summary>
 /// Same rates and order as SpawnBlockTimer_PlayerOne, using player two's wave, multiplier and
 /// timer.
 /// </summary>
 private void SpawnBlockTimer_PlayerTwo(GameTime gameTime) { if(Multiplayer.PLAYER_TWO_CURRENT_WAVE != -1){ if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 1) {this.playerTwo_spawnBlockTimer += (float)(1.0 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_TWO_CURRENT_WAVE == 5) {this.playerTwo_spawnBlockTimer += (float)(0.25 * gameTime.ElapsedGameTime.TotalSeconds * 80.0);} else if(Multiplayer.PLAYER_TWO_CURRENT_WAVE == 2) {this.playerTwo_spawnBlockTimer += (float)(1.25 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 1){this.playerTwo_spawnBlockTimer += (float)(1.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 2){this.playerTwo_spawnBlockTimer += (float)(2.0 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 3){this.playerTwo_spawnBlockTimer += (float)(2.6 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);} else if(Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 4){this.playerTwo_spawnBlockTimer += (float)(3.4 * gameTime.ElapsedGameTime.TotalSeconds * 50.0);}
  if (this.playerTwo_spawnBlockTimer > this.blockSpawnSpeed) {this.playerTwo_spawnBlockTimer = 0f; this.SpawnBlock_PlayerTwo(gameTime);}} }
 /// <summary>
 /// A single random value in [0,1) picks a tile column. Floor(rand * width / tile) * tile snaps it
 /// to the grid before the play-area offset is added.
 /// </summary>
 private void SpawnBlock_PlayerOne(GameTime gameTime) {double rand = global::zaltazo.AC.RandomDouble();
  // Wave 0 drops a plain block owned by area 1 and, like wave 1, shifts it one tile left after
  // snapping; every spawn sits one tile plus 32 pixels above the top of play area 1.
  if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 0) {Things.Block block = new Things.Block(0,0,1);
   block.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_1_OFFSET_X) - zaltazo.Global.TILE_WIDTH; block.position.Y = (Multiplayer.PLAY_AREA_1_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(block);
  } else if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 1) {Things.Drill drill = new Things.Drill(0,0); drill.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_1_OFFSET_X) - zaltazo.Global.TILE_WIDTH; drill.position.Y = (Multiplayer.PLAY_AREA_1_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); this.addThing(drill);
  } else if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 2) { double gap = Math.Floor((double)((zaltazo.Level.playerOne.position.X-8) / 16f)) * 16.0 + Multiplayer.PLAY_AREA_1_OFFSET_X % 16;
   // Columns run from one tile left of the area offset across PLAY_AREA_WIDTH in tile steps. With
   // offset 40 and tile 16 they are 24, 40, 56, 72, 88 and on, so only 88 is skipped in the
   // example above. This wave does not use the random value drawn at the top.
   for (int i = Multiplayer.PLAY_AREA_1_OFFSET_X - zaltazo.Global.TILE_WIDTH; i < zaltazo.Global.PLAY_AREA_WIDTH + Multiplayer.PLAY_AREA_1_OFFSET_X - zaltazo.Global.TILE_WIDTH; i += zaltazo.Global.TILE_WIDTH) {if (i != gap) {Things.Block block = new Things.Block(0,0,1);block.position.X = i; block.position.Y = (Multiplayer.PLAY_AREA_1_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(block);}
   } } else if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 3) { BlockPlayerOne b = new BlockPlayerOne(0,0); b.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_1_OFFSET_X); b.position.Y = (Multiplayer.PLAY_AREA_1_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(b);
  } else if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 4) { BlockPlayerOne b = new BlockPlayerOne(0,0); b.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_1_OFFSET_X); b.position.Y = (Multiplayer.PLAY_AREA_1_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(b);
  }
 }
 /// <summary>
 /// Mirrors SpawnBlock_PlayerOne for area 2 with blocks owned by 2, except that wave 1 spawns a
 /// BlockPlayerTwo instead of a drill.
 /// </summary>
 private void SpawnBlock_PlayerTwo(GameTime gameTime) {double rand = global::zaltazo.AC.RandomDouble();
  if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 0) {Things.Block block = new Things.Block(0,0,2);
   block.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_2_OFFSET_X) - zaltazo.Global.TILE_WIDTH; block.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(block);
  } else if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 1) { BlockPlayerTwo b = new BlockPlayerTwo(0,0); b.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + (double)Multiplayer.PLAY_AREA_2_OFFSET_X) - zaltazo.Global.TILE_WIDTH; b.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); this.addThing(b);
  } else if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 2) {double gap = Math.Floor((double)(zaltazo.Level.playerTwo.position.X / 16f)) * 16.0 + Multiplayer.PLAY_AREA_2_OFFSET_X % 16;
   for (int i = Multiplayer.PLAY_AREA_2_OFFSET_X - zaltazo.Global.TILE_WIDTH; i < zaltazo.Global.PLAY_AREA_WIDTH + Multiplayer.PLAY_AREA_2_OFFSET_X - zaltazo.Global.TILE_WIDTH; i += zaltazo.Global.TILE_WIDTH) {if (i != gap) {Things.Block block = new Things.Block(0,0,2); block.position.X = i; block.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);this.addThing(block);}
   } } else if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 3) { BlockPlayerTwo b = new BlockPlayerTwo(0,0); b.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_OFFSET_X); b.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); this.addThing(b);
  } else if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 4) { BlockPlayerTwo b = new BlockPlayerTwo(0,0); b.position.X = (float)(Math.Floor(rand * (double)zaltazo.Global.PLAY_AREA_WIDTH / (double)zaltazo.Global.TILE_WIDTH) * (double)zaltazo.Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_OFFSET_X); b.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); this.addThing(b);
  }
 }
 // Player Actions
 private void PlayerOneAttacksPlayerTwo(int comboSize) { float attackPos = (float)Math.Floor((double)(zaltazo.Level.playerOne.position.X / 16f)) * 16f + zaltazo.Global.PLAY_AREA_WIDTH + zaltazo.Global.TILE_WIDTH * 4 + 4;
  // A player who is no longer alive receives neither the piece nor the effect.
  if (zaltazo.Level.playerTwo.isAlive) {
   this.Attack(attackPos, 2,comboSize);
   // The effect travels from player one's position to the spawn point of the attack piece.
   Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Effects.AttackEffect((int)zaltazo.Level.playerOne.position.X,(int)zaltazo.Level.playerOne.position.Y, new Vector2(attackPos, Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32))); }
 }
 /// <summary>
 /// Checks the highest threshold first: 12 or more gives a drill placed 12 pixels higher than the
 /// others, 9 to 11 TNT, 6 to 8 a ShootBlock and 3 to 5 a SpikeBlock; below 3 nothing is added. The
 /// ShootBlock faces 0 when it lands right of the target area's centre minus 32, and 1 otherwise. x
 /// comes from the caller, while y is always taken from PLAY_AREA_2_OFFSET_Y.
 /// </summary>
 protected virtual void Attack(float _pos, int _id, int _comboSize) { if (_comboSize >= 12) { Things.Drill drill = new Things.Drill(0,0); drill.position.X = _pos; drill.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 44); this.addThing(drill);
  } else if (_comboSize >= 9) {Things.TNT tnt = new Things.TNT(0,0,_id); tnt.position.X = _pos; tnt.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32);
    this.addThing(tnt);
  } else if (_comboSize >= 6) { Things.ShootBlock b = new Things.ShootBlock(0,0,_id,0,0f,3f); b.position.X = _pos; b.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); int dir = 0; if (_id == 1) {dir = b.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;} if (_id == 2) {dir = b.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + zaltazo.Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;} b.dir = dir; this.addThing(b);
  } else if (_comboSize >= 3) { Things.SpikeBlock b = new Things.SpikeBlock(0,0,_id); b.position.X = _pos; b.position.Y = (Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32); this.addThing(b);}
 }
 /// <summary>
 /// Mirrors the player one attack the other way: x minus 1 is floored to a multiple of 16, then
 /// PLAY_AREA_WIDTH, four tiles and 4 pixels are subtracted. For example, x = 300 with width 160
 /// and tile 16 gives 288 - 160 - 64 - 4 = 60.
 /// </summary>
 private void PlayerTwoAttacksPlayerOne(int comboSize) { float attackPos = (float)Math.Floor((double)((zaltazo.Level.playerTwo.position.X - 1) / 16f)) * 16f - zaltazo.Global.PLAY_AREA_WIDTH - zaltazo.Global.TILE_WIDTH * 4 - 4;
  if (zaltazo.Level.playerOne.isAlive) {
   this.Attack(attackPos, 1, comboSize);
   // The effect's target y uses play area 2's offset, as Attack does.
   Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Effects.AttackEffect((int)zaltazo.Level.playerTwo.position.X,(int)zaltazo.Level.playerTwo.position.Y, new Vector2(attackPos, Multiplayer.PLAY_AREA_2_OFFSET_Y - zaltazo.Global.TILE_WIDTH - 32))); }
 }
 /// <summary>
 /// The timer runs at 100 units per second while the wave is not -1. In wave 0 with a multiplier
 /// above 1, 1200 units (12 s) switch to wave 2, record the wave and preload the spawn timer to the
 /// threshold so the gap row spawns on the next spawn tick. In every other case, 800 units (8 s)
 /// return the wave to 0; on level 8 this also picks a new environment, redrawing until it differs
 /// from the current one. Each switch clears excess blocks.
 /// </summary>
 public void waveControl_PlayerTwo(GameTime gameTime) {if (Multiplayer.PLAYER_TWO_CURRENT_WAVE != -1) {this.playerTwo_waveTimer += (float)(1.0 * gameTime.ElapsedGameTime.TotalSeconds * 100.0);
   // Dropping the multiplier back to 1 during wave 0 hands control to the 8-second branch, which
   // keeps the wave at 0 and restarts its timer.
   if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 0 && Multiplayer.PLAYER_TWO_COMBOMULTIPLIER > 1) {if (this.playerTwo_waveTimer > 1200f) {this.playerTwo_waveTimer = 0f;if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 0) {Multiplayer.PLAYER_TWO_CURRENT_WAVE = 2; killExcessBlocksPlayer2(); } else if (Multiplayer.PLAYER_TWO_CURRENT_WAVE == 2) {Multiplayer.PLAYER_TWO_CURRENT_WAVE = 0; killExcessBlocksPlayer2();}this.playerTwo_lastWave = Multiplayer.PLAYER_TWO_CURRENT_WAVE;this.playerTwo_spawnBlockTimer = this.blockSpawnSpeed;} // End If (ChangeWave_PlayerTwo)
   } else {if (this.playerTwo_waveTimer > 800f) { if (SuperPuzzlePlatformerDeluxe.zaltazo.Global.currentLevel == 8) { int newEnvironment = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer2; while (newEnvironment == SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer2) { newEnvironment = global::zaltazo.AC.RandomInt(7); } System.Diagnostics.Trace.WriteLine(newEnvironment + " = new env2"); SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer2 = newEnvironment;} Multiplayer.PLAYER_TWO_CURRENT_WAVE = 0; this.playerTwo_waveTimer = 0f; killExcessBlocksPlayer2();} // End If (ChangeWave_PlayerTwo) 
  }}} // End waveControl_PlayerTwo
 /// <summary>
 /// Same schedule as waveControl_PlayerTwo, applied to player one's wave, timer and environment.
 /// </summary>
 public void waveControl_PlayerOne(GameTime gameTime) {if(Multiplayer.PLAYER_ONE_CURRENT_WAVE != -1) {this.playerOne_waveTimer += (float)(1.0 * gameTime.ElapsedGameTime.TotalSeconds * 100.0);
   if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 0 && Multiplayer.PLAYER_ONE_COMBOMULTIPLIER > 1) {if (this.playerOne_waveTimer > 1200f) {this.playerOne_waveTimer = 0f;if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 0) {Multiplayer.PLAYER_ONE_CURRENT_WAVE = 2; killExcessBlocksPlayer1(); } else if (Multiplayer.PLAYER_ONE_CURRENT_WAVE == 2) {Multiplayer.PLAYER_ONE_CURRENT_WAVE = 0; killExcessBlocksPlayer1();}this.playerOne_lastWave = Multiplayer.PLAYER_ONE_CURRENT_WAVE;this.playerOne_spawnBlockTimer = this.blockSpawnSpeed;} // End If (ChangeWave_PlayerOne)
   } else {if (this.playerOne_waveTimer > 800f) {if (SuperPuzzlePlatformerDeluxe.zaltazo.Global.currentLevel == 8) { int newEnvironment = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer1; while (newEnvironment == SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer1) { newEnvironment = global::zaltazo.AC.RandomInt(7); } System.Diagnostics.Trace.WriteLine(newEnvironment + " = new env1"); SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer1 = newEnvironment;} Multiplayer.PLAYER_ONE_CURRENT_WAVE = 0; this.playerOne_waveTimer = 0f; killExcessBlocksPlayer1();} // End If (waveTimer)
  }}} // End waveControl_PlayerOne
 /// <summary>
 /// Removes blocks that sit wholly above the shared play-area top minus 24, lie right of x = 124
 /// and have been alive for more than 1 unit, so leftover pieces above the area are cleared on a
 /// wave change. It checks every Block in the level regardless of owner.
 /// </summary>
 private void killExcessBlocksPlayer1() { foreach(Things.Block bk in this.Things["Block"]){ if(bk.position.Y + bk.height < SuperPuzzlePlatformerDeluxe.zaltazo.Global.PLAY_AREA_OFFSET_Y - 24 && bk.x > 124f && bk.aliveTimer > 1f){removeThing(bk);}}}
 /// <summary>
 /// Uses the same test as killExcessBlocksPlayer1.
 /// </summary>
 private void killExcessBlocksPlayer2() { foreach(Things.Block bk in this.Things["Block"]){ if(bk.position.Y + bk.height < SuperPuzzlePlatformerDeluxe.zaltazo.Global.PLAY_AREA_OFFSET_Y - 24 && bk.x > 124f && bk.aliveTimer > 1f){removeThing(bk);}}}
 /// <summary>
 /// Resolves each player's pending hit list once per play tick. A list is acted on only when every
 /// block in it would reach 0 HP with one more hit; otherwise it is left as is and checked again
 /// next tick.
 /// </summary>
 private void checkHit() {  if(Multiplayer.PLAYER_ONE_HIT_ARRAY.Count > 0) { bool groupBreaks = true; float x = 0f; float y = 0f;
  // A single block with more than 1 HP left keeps the whole group from breaking.
  foreach(SuperPuzzlePlatformerDeluxe.testgame.Things.Block bk in Multiplayer.PLAYER_ONE_HIT_ARRAY){ if(bk.currentHP - 1 > 0){ groupBreaks = false; }}
  // Groups of 3 or more also attack the opponent, and the group size chooses the piece in Attack.
  if(groupBreaks) { if(Multiplayer.PLAYER_ONE_HIT_ARRAY.Count >= 3) { PlayerOneAttacksPlayerTwo(Multiplayer.PLAYER_ONE_HIT_ARRAY.Count);}
   this.hud.adjective1.setWord(Multiplayer.PLAYER_ONE_HIT_ARRAY.Count);
   // Each block loses one HP and adds 1 to the shake amplitude; the check before adding stops
   // growth once the amplitude reaches 20, so a 5-block group from rest adds 5.
   foreach(SuperPuzzlePlatformerDeluxe.testgame.Things.Block bk in Multiplayer.PLAYER_ONE_HIT_ARRAY){ x+=bk.position.X; y+=bk.position.Y; bk.currentHP--; if(Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 20){Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 1f;} }
   // The popup appears at the average block position and shows count squared times the combo
   // multiplier; for example, 4 blocks at multiplier 2 give 32.
   this.addThing(new Things.effects.ScoreEffect(x/Multiplayer.PLAYER_ONE_HIT_ARRAY.Count, y/Multiplayer.PLAYER_ONE_HIT_ARRAY.Count, (Multiplayer.PLAYER_ONE_HIT_ARRAY.Count*Multiplayer.PLAYER_ONE_HIT_ARRAY.Count*Multiplayer.PLAYER_ONE_COMBOMULTIPLIER).ToString(), Multiplayer.PLAYER_ONE_HIT_ARRAY.Count));
   // The same amount goes to the score, then the list is replaced with an empty one so the group
   // is counted only once.
   Multiplayer.PLAYER_ONE_SCORE += Multiplayer.PLAYER_ONE_HIT_ARRAY.Count*Multiplayer.PLAYER_ONE_HIT_ARRAY.Count*Multiplayer.PLAYER_ONE_COMBOMULTIPLIER; Multiplayer.PLAYER_ONE_HIT_ARRAY = new System.Collections.Generic.List<SuperPuzzlePlatformerDeluxe.testgame.Things.Block>();
  } }
  // Player two's list goes through the same steps and attacks player one.
  if(Multiplayer.PLAYER_TWO_HIT_ARRAY.Count > 0) { bool groupBreaks = true; float x = 0f; float y = 0f;
  foreach(SuperPuzzlePlatformerDeluxe.testgame.Things.Block bk in Multiplayer.PLAYER_TWO_HIT_ARRAY){ if(bk.currentHP - 1 > 0){ groupBreaks = false; }}
  if(groupBreaks) { if(Multiplayer.PLAYER_TWO_HIT_ARRAY.Count >= 3) { PlayerTwoAttacksPlayerOne(Multiplayer.PLAYER_TWO_HIT_ARRAY.Count);}
   this.hud.adjective2.setWord(Multiplayer.PLAYER_TWO_HIT_ARRAY.Count);
   foreach(SuperPuzzlePlatformerDeluxe.testgame.Things.Block bk in Multiplayer.PLAYER_TWO_HIT_ARRAY){ x+=bk.position.X; y+=bk.position.Y; bk.currentHP--; if(Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 20){Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 1f;} }
   this.addThing(new Things.effects.ScoreEffect(x/Multiplayer.PLAYER_TWO_HIT_ARRAY.Count, y/Multiplayer.PLAYER_TWO_HIT_ARRAY.Count, (Multiplayer.PLAYER_TWO_HIT_ARRAY.Count*Multiplayer.PLAYER_TWO_HIT_ARRAY.Count*Multiplayer.PLAYER_TWO_COMBOMULTIPLIER).ToString(), Multiplayer.PLAYER_TWO_HIT_ARRAY.Count));
   Multiplayer.PLAYER_TWO_SCORE += Multiplayer.PLAYER_TWO_HIT_ARRAY.Count*Multiplayer.PLAYER_TWO_HIT_ARRAY.Count*Multiplayer.PLAYER_TWO_COMBOMULTIPLIER; Multiplayer.PLAYER_TWO_HIT_ARRAY = new System.Collections.Generic.List<SuperPuzzlePlatformerDeluxe.testgame.Things.Block>();
  } }
 }
 /// <summary>
 /// Pause toggling and screen shake run in any state; timers, cameras, spawning, waves and hit
 /// checks run only in PLAY and while player one's wave is not -1.
 /// </summary>
 public override void Heartbeat(GameTime gameTime) { base.Heartbeat(gameTime);
  // Start from any input profile toggles pause, and unpausing restores PREVIOUSGAMESTATE instead
  // of forcing PLAY.
  if(zaltazo.SPPInput.CheckPressed(zaltazo.SPPKeys.Start,zaltazo.SPPInputProfiles.Any,"")){ if(zaltazo.Global.GAMESTATE != "PAUSED"){ zaltazo.Global.GAMESTATE = "PAUSED"; } else {zaltazo.Global.GAMESTATE = zaltazo.Global.PREVIOUSGAMESTATE;} }
  // Player one's wave gates both players, so -1 there stops spawning and hit checks on both sides.
  if (zaltazo.Global.GAMESTATE == "PLAY" && Multiplayer.PLAYER_ONE_CURRENT_WAVE != -1) {
   zaltazo.Global.totalTimePlayed += (float)gameTime.ElapsedGameTime.TotalSeconds;
   // Each lerp weight is scaled by elapsed seconds times 60, about 0.05 per frame at 60 fps, so
   // the ease from Init's zoom of 5 takes a similar time at other frame rates.
   Main.cameraGame.Zoom = MathHelper.Lerp(Main.cameraGame.Zoom, Main.gameScale, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
   Main.cameraPlayer1.Zoom = MathHelper.Lerp(Main.cameraPlayer1.Zoom, Main.gameScale, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
   Main.cameraPlayer2.Zoom = MathHelper.Lerp(Main.cameraPlayer2.Zoom, Main.gameScale, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
   // Side offsets ease a little faster, 0.08 per 60 fps frame, from Init's -70 and 74 toward -20
   // and 20.
   Main.cameraPlayer1.offset.X = MathHelper.Lerp(Main.cameraPlayer1.offset.X, -20f, 0.08f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f); Main.cameraPlayer2.offset.X = MathHelper.Lerp(Main.cameraPlayer2.offset.X, 20f, 0.08f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
   Main.cameraBackground.Zoom = MathHelper.Lerp(Main.cameraBackground.Zoom, Main.gameScale, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f);
   // A dead player stops spawning and changing waves; because the spawn timer runs before wave
   // control, a timer preloaded on a wave switch fires on the next frame.
   if (zaltazo.Level.playerOne.isAlive) { SpawnBlockTimer_PlayerOne(gameTime); waveControl_PlayerOne(gameTime); }
   if (zaltazo.Level.playerTwo.isAlive) { SpawnBlockTimer_PlayerTwo(gameTime); waveControl_PlayerTwo(gameTime); }
   // checkHit runs once per play tick, after spawning and wave changes.
   zaltazo.Global.GLOBAL_COUNTER++; checkHit(); }
  // Shake keeps running while paused, so the amplitude still decays and rumble still updates.
  screenShakeP1(gameTime); screenShakeP2(gameTime);
 } // Heartbeat
 // Level things
 private void FillRow(int numOfLines) { int rowY1 = (Multiplayer.PLAY_AREA_1_OFFSET_Y + Multiplayer.PLAY_AREA_1_HEIGHT) - (numOfLines * zaltazo.Global.TILE_WIDTH);
  while(rowY1 < Multiplayer.PLAY_AREA_1_HEIGHT + Multiplayer.PLAY_AREA_1_OFFSET_Y){
   // Columns start one tile left of the area offset and step by TILE_WIDTH below
   // PLAY_AREA_1_WIDTH, so each row holds width / tile blocks when the width is a multiple of the
   // tile.
   for (int i = Multiplayer.PLAY_AREA_1_OFFSET_X - zaltazo.Global.TILE_WIDTH; i < Multiplayer.PLAY_AREA_1_WIDTH + Multiplayer.PLAY_AREA_1_OFFSET_X - SuperPuzzlePlatformerDeluxe.zaltazo.Global.TILE_WIDTH; i += zaltazo.Global.TILE_WIDTH) { Things.Block b = new Things.Block(i,rowY1,1); Main.level.addThing(b);}
  rowY1 += zaltazo.Global.TILE_WIDTH;
 } int rowY2 = (Multiplayer.PLAY_AREA_2_OFFSET_Y + Multiplayer.PLAY_AREA_2_HEIGHT) - (numOfLines * zaltazo.Global.TILE_WIDTH);
  while(rowY2 < Multiplayer.PLAY_AREA_2_HEIGHT + Multiplayer.PLAY_AREA_2_OFFSET_Y){
   // Area 2 uses its own offsets, width and height.
   for (int i = Multiplayer.PLAY_AREA_2_OFFSET_X - zaltazo.Global.TILE_WIDTH; i < Multiplayer.PLAY_AREA_2_WIDTH + Multiplayer.PLAY_AREA_2_OFFSET_X - SuperPuzzlePlatformerDeluxe.zaltazo.Global.TILE_WIDTH; i += zaltazo.Global.TILE_WIDTH) { Things.Block b = new Things.Block(i,rowY2,2); Main.level.addThing(b);}
  rowY2 += zaltazo.Global.TILE_WIDTH;
 }
 } // FillRow
 /// <summary>
 /// Sways player one's camera while the amplitude is positive. The phase advances 50 degrees per
 /// 60th of a second and the amplitude decays by 18 per second, so an amplitude of 20 fades in
 /// about 1.1 s. At amplitude 20 the peak vertical offset is 8 pixels and the peak rotation is 0.1.
 /// </summary>
 public void screenShakeP1(GameTime gameTime) {if (Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE > 0) {float sway = (float)Math.Sin(this.shake1 * Math.PI / 180.0); this.shake1 += 50.0f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
   // Offset and rotation use the sine taken before the phase advanced, with multipliers of the
   // same sign, so the camera dips and tilts together.
   Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE -= 18f * (float)gameTime.ElapsedGameTime.TotalSeconds; Main.cameraPlayer1.offset.Y = sway * Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE * -0.4f; Main.cameraPlayer1.Rotation = sway * Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE * -0.005f;
   // Rumble strength is amplitude / 24 capped at 1, about 0.83 at amplitude 20. The return keeps
   // that vibration, and the else branch stops the motor once the amplitude is no longer positive.
   if (zaltazo.Global.enableRumble && zaltazo.SPPInput.GetLastInputDevice(zaltazo.SPPInputProfiles.MPPlayer1).deviceID == "XBOX") {GamePad.SetVibration(PlayerIndex.One, Math.Min(Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE / 24f, 1f), Math.Min(Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE / 24f, 1f)); return;}
  } else { GamePad.SetVibration(PlayerIndex.One, 0f, 0f);}}
 /// <summary>
 /// Same shake and rumble for player two's camera and controller index Two.
 /// </summary>
 public void screenShakeP2(GameTime gameTime) {if (Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE > 0) {float sway = (float)Math.Sin(this.shake2 * Math.PI / 180.0); this.shake2 += 50.0f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
   Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE -= 18f * (float)gameTime.ElapsedGameTime.TotalSeconds; Main.cameraPlayer2.offset.Y = sway * Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE * -0.4f; Main.cameraPlayer2.Rotation = sway * Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE * -0.005f;
   if (zaltazo.Global.enableRumble && zaltazo.SPPInput.GetLastInputDevice(zaltazo.SPPInputProfiles.MPPlayer2).deviceID == "XBOX") {GamePad.SetVibration(PlayerIndex.Two, Math.Min(Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE / 24f, 1f), Math.Min(Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE / 24f, 1f)); return;}
  } else { GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);}}
} }
