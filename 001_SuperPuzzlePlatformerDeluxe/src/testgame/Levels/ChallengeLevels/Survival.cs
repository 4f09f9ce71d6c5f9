using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "TNT II" (level 108), and the rules the other regular challenges build on. One
    /// hazard drops in among plain blocks, with no waves, and lasting timeLimit seconds of play
    /// adds CLEAR. A challenge with a goal adds FAIL when failed says so. Dying ends the run
    /// through Player.Kill, which goes to the challenge end screen above level 100.
    /// </summary>
    class Survival : Level1
    {
        /// <summary>
        /// Seconds of play the challenge lasts.
        /// </summary>
        protected float timeLimit = 90;

        /// <summary>
        /// Seconds played so far; it only counts while in play with the player alive.
        /// </summary>
        protected float timePlayed;

        /// <summary>
        /// One drop in hazardRarity is the hazard and the rest are plain blocks; 1 makes every
        /// drop the hazard.
        /// </summary>
        protected int hazardRarity = 2;

        /// <summary>
        /// Rows of plain blocks the challenge starts with.
        /// </summary>
        protected int startingRows = 2;

        /// <summary>
        /// Art and music of the level the challenge is unlocked on.
        /// </summary>
        protected string environment = "Env/Environment02b";
        protected string music = MusicManager.RuinsMusic;

        private bool over;

        public Survival()
        {
            // The HUD without score and combo meter.
            levelHud = new Hud(true);
        }

        public override void Init()
        {
            base.Init();
            // Lifted above the extra starting rows, as the multiplayer arenas do.
            Level.player.y -= (startingRows - 2) * Global.TILE_WIDTH;
        }

        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01", 0));
            addThing(new LevelEnvironment(environment));
            addThing(levelHud);
            FillRow(startingRows);
            // Challenges start straight from the menu, with no pre-level screen to start the music.
            Main.musicManager.playMusic(music, 1f, false);
        }

        /// <summary>
        /// A challenge keeps to its one hazard, so the waves never change.
        /// </summary>
        public override void waveControl(GameTime gameTime)
        {
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            double rand = AC.RandomDouble();
            if (AC.RandomInt(hazardRarity) == 0)
            {
                dropHazard(rand);
            }
            else
            {
                addThing(Place(new Block(0, 0, 0), rand));
            }
        }

        /// <summary>
        /// Drops the hazard the challenge is built around in the column rand picks.
        /// </summary>
        protected virtual void dropHazard(double rand)
        {
            addThing(Place(new TNT(0, 0, 0), rand));
        }

        /// <summary>
        /// 0 (facing left) for a placed shooter right of the middle and 1 (facing right) for the
        /// others, so it faces the wider side, as the levels aim theirs.
        /// </summary>
        protected static int facing(Thing placed)
        {
            return placed.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (!over && Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                timePlayed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (cleared())
                {
                    over = true;
                    addThing(new CLEAR());
                }
                else if (failed())
                {
                    over = true;
                    addThing(new FAIL());
                }
            }
        }

        protected virtual bool cleared()
        {
            return timePlayed >= timeLimit;
        }

        protected virtual bool failed()
        {
            return false;
        }
    }
}
