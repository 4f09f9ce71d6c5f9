using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels
{
    /// <summary>
    /// Plays one special challenge stage. The file name picks the stage's stream from
    /// SpecialChallenges; the stage sets the outfit, the power (the combo multiplier, 1 when not
    /// given), the blocks standing at the start (startup rows, bottom row first) and the rows that
    /// then drop in, one every spawndelay/240 s. Lasting the stage's time in seconds adds CLEAR;
    /// dying goes to the challenge end screen, with the stage music still playing.
    /// </summary>
    class ChallengeTemplate : Level1
    {
        /// <summary>
        /// Set while the main menu is up, so the next stage started from it starts its music; a
        /// retry from the challenge end screen keeps the music that is playing.
        /// </summary>
        public static bool replay;

        public string theme;
        /// <summary>
        /// Seconds the stage lasts.
        /// </summary>
        public int time;
        public List<int[]> initial;
        public List<int[]> rows;

        private int nextRow;
        private float timePlayed;
        private bool over;

        public ChallengeTemplate(string fileName)
        {
            // The HUD without score and combo meter.
            levelHud = new Hud(true);

            MemoryStream stage = stageStream(fileName);
            // A stream read before is left at its end.
            stage.Seek(0, SeekOrigin.Begin);
            XElement challenge = XDocument.Load(stage).Root;

            theme = (string)challenge.Element("theme");
            time = (int)challenge.Element("time");
            int power = 1;
            if (challenge.Element("power") != null)
            {
                power = (int)challenge.Element("power");
            }
            blockSpawnSpeed = (int)challenge.Element("spawndelay");
            initial = challenge.Element("initial").Elements("startup").Select(row).ToList();
            rows = challenge.Element("rows").Elements("row").Select(row).ToList();

            Global.COMBOMULTIPLIER = power;
            Global.currentPlayerType = outfitType((string)challenge.Element("outfit"));
        }

        /// <summary>
        /// The stream SpecialChallenges.Initialize built for a stage file name (the names
        /// Global.loadCurrentLevel passes).
        /// </summary>
        private static MemoryStream stageStream(string fileName)
        {
            switch (fileName)
            {
                case "factoryspecial.txt": return SpecialChallenges.factorySpecial;
                case "forestspecial2.txt": return SpecialChallenges.forestSpecial;
                case "ruinsspecial.txt": return SpecialChallenges.ruinsSpecial;
                case "rockspecial2.txt": return SpecialChallenges.rockSpecial;
                case "icespecial3.txt": return SpecialChallenges.iceSpecial;
                case "mansionspecial.txt": return SpecialChallenges.castleSpecial;
                case "moonspecial.txt": return SpecialChallenges.moonSpecial;
                case "glitchspecial.txt": return SpecialChallenges.glitchSpecial;
            }
            return null;
        }

        /// <summary>
        /// Eight comma-separated cell codes, column 0 (left) first.
        /// </summary>
        private static int[] row(XElement element)
        {
            return element.Value.Split(',').Select(int.Parse).ToArray();
        }

        private static Player.playerTypes outfitType(string outfit)
        {
            switch (outfit)
            {
                case "ninja": return Player.playerTypes.Ninja;
                case "fighter": return Player.playerTypes.Fighter;
                case "cyborg": return Player.playerTypes.Laser;
                case "dualwield": return Player.playerTypes.DuelWield;
                case "rocket": return Player.playerTypes.Rocket;
                case "space": return Player.playerTypes.Astro;
            }
            return Player.playerTypes.Cape;
        }

        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01", 0));
            if (theme == "glitch")
            {
                addThing(new GlitchLevelEnv(0, 0));
            }
            else
            {
                addThing(new LevelEnvironment(environment(theme)));
            }
            addThing(levelHud);

            for (int i = 0; i < initial.Count; i++)
            {
                placeRow(initial[i], Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - (i + 1) * Global.TILE_WIDTH);
            }

            if (replay)
            {
                replay = false;
                Main.musicManager.playMusic(music(theme), 1f, false);
            }
        }

        private static string environment(string theme)
        {
            switch (theme)
            {
                case "forest": return "Env/Forest";
                case "ruins": return "Env/Environment02b";
                case "rock": return "Env/Environment03c";
                case "ice": return "Env/Environment04";
                case "mansion": return "Env/Environment05";
                case "moon": return "Env/MoonLevel";
            }
            return "Env/Environment01b";
        }

        private static string music(string theme)
        {
            switch (theme)
            {
                case "forest": return MusicManager.ForestMusic;
                case "ruins": return MusicManager.RuinsMusic;
                case "rock": return MusicManager.CaveMusic;
                case "ice": return MusicManager.IceMusic;
                case "mansion": return MusicManager.CastleMusic;
                case "moon": return MusicManager.MoonMusic;
                case "glitch": return MusicManager.GlitchMusic;
            }
            return MusicManager.TechMusic;
        }

        /// <summary>
        /// Puts a row's blocks at height y, column 0 in the play area's first tile column.
        /// </summary>
        private void placeRow(int[] cells, float y)
        {
            for (int column = 0; column < cells.Length; column++)
            {
                Thing thing = cell(cells[column], column);
                if (thing != null)
                {
                    thing.position.X = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH + column * Global.TILE_WIDTH;
                    thing.position.Y = y;
                    // Robots stand in the middle of their tile, as MoonLevel drops them.
                    if (thing is Robot)
                    {
                        thing.position.X += 8;
                    }
                    addThing(thing);
                }
            }
        }

        /// <summary>
        /// The block a cell code stands for; 0 and unused codes are empty. The stages name no
        /// blocks, so the codes were matched to blocks by the themes that use them (1-6 factory,
        /// 8-11 forest, 16-19 ruins, 20-22 rock, 24-27 ice, 28-30 mansion, 31-35 moon, 36 glitch)
        /// and by where they sit: 1, 13 and 23 make whole floors and platforms, so they are plain
        /// blocks; codes found only on a stage's left or right edge come in pairs aimed inward
        /// (3/4, 17/18, 25/26, 31/32, facing left/right), and an unpaired shooter faces the wider
        /// side as the levels aim theirs.
        /// </summary>
        private static Thing cell(int code, int column)
        {
            bool rightHalf = column >= 4;
            switch (code)
            {
                case 1:
                case 13:
                case 23: return new Block(0, 0, 0);
                case 2: return new SpikeBlock(0, 0, 0);
                case 3: return new ShootBlock(0, 0, 0, 0);
                case 4: return new ShootBlock(0, 0, 0, 1);
                case 5: return new TNT(0, 0, 0);
                case 6: return new LaserBlock(0, 0, 0) { dir = rightHalf ? 0 : 1 };
                case 8: return new SawBlock(0, 0, 0);
                case 9: return new ChainSawBlock(0, 0, 1, 0);
                case 10: return new CanonBlock(0, 0, 0, 3);
                case 11: return new Drill(0, 0);
                case 16: return new TurretBlock(0, 0, 0);
                case 17: return new TikiLaserBlock(0, 0, 0) { dir = 0 };
                case 18: return new TikiLaserBlock(0, 0, 0) { dir = 1 };
                case 19: return new MorningStarBlock(0, 0, 0, 1);
                case 20: return new Boulder(0, 0, 0);
                case 21: return new FireSpinner(0, 0, 0) { dir = rightHalf ? -1 : 1 };
                case 22: return new AshBlock(0, 0, 0);
                case 24: return new IceBall(0, 0, 0);
                case 25: return new LaserBlock(0, 0, 0) { dir = 0 };
                case 26: return new LaserBlock(0, 0, 0) { dir = 1 };
                case 27: return new RocketLauncherBlock(0, 0, 0);
                case 28: return new GhostGraveBlock(0, 0, 0);
                case 29: return new VaseBlock(0, 0, 0);
                case 30: return new CastleDebris(0, 0, 0);
                case 31: return new SinShootBlock(0, 0, 0, 0);
                case 32: return new SinShootBlock(0, 0, 0, 1);
                case 33: return new UpLaserBlock(0, 0, 0, 1, 0);
                case 34: return new Robot(0, 0);
                case 35: return new TreasureBlock(0, 0);
                case 36: return new BounceBlock(0, 0);
            }
            return null;
        }

        /// <summary>
        /// The stage has no waves.
        /// </summary>
        public override void waveControl(GameTime gameTime)
        {
        }

        /// <summary>
        /// spawnBlockTimer counts 240 a second against the stage's spawndelay, held in
        /// blockSpawnSpeed: with the stages' 70 that is a row every 0.29 s, so each stage's last
        /// blocks (rows 64 to 77) are in before its 30 s are up, a column's blocks (at least 4
        /// rows apart) clear the drop point before the next arrives, and the rows outlast the time.
        /// </summary>
        protected override void SpawnBlockACTimer(GameTime gameTime)
        {
            spawnBlockTimer += (float)gameTime.ElapsedGameTime.TotalSeconds * 240;
            if (spawnBlockTimer > blockSpawnSpeed)
            {
                spawnBlockTimer -= blockSpawnSpeed;
                SpawnBlock(gameTime);
            }
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            if (nextRow < rows.Count)
            {
                placeRow(rows[nextRow], Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32);
                nextRow++;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (!over && Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                timePlayed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timePlayed >= time)
                {
                    over = true;
                    addThing(new CLEAR());
                }
            }
        }
    }
}
