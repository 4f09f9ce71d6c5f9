using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Tower Up" (level 110, Cookin' Caves): plain blocks fall twice as often as on a
    /// level, and the player has to climb them to stand on the top row within 90 seconds. The HUD
    /// shows the seconds taken and the best time, Global.tower2Best, which is saved. Blocks drop
    /// no coins on this level (Block.Destroyed). Time running out adds FAIL.
    /// </summary>
    class Survival_TowerUp : Survival
    {
        public Survival_TowerUp()
        {
            environment = "Env/Environment03c";
            music = MusicManager.CaveMusic;
            timeLimit = 90;
            blockSpawnSpeed = 60;
            Global.towerScore = 0;
        }

        protected override void levelSetup()
        {
            base.levelSetup();
            addThing(new TowerBest(Main.gameWidth / 4 - 100, Main.gameHeight / 4 - 96, Global.tower2Best));
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new Block(0, 0, 0), rand));
        }

        /// <summary>
        /// Standing on a block of the top row; a faster time than the best (0 is none yet) becomes
        /// the best and is saved.
        /// </summary>
        protected override bool cleared()
        {
            Global.towerScore = (int)timePlayed;
            if (Level.player.onGround && Level.player.y + Level.player.height / 2 <= Global.PLAY_AREA_OFFSET_Y + Global.TILE_WIDTH)
            {
                if (Global.tower2Best == 0 || Global.towerScore < Global.tower2Best)
                {
                    Global.tower2Best = Global.towerScore;
                    Main.SaveGame();
                }
                return true;
            }
            return false;
        }

        protected override bool failed()
        {
            return timePlayed >= timeLimit;
        }
    }
}
