using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Tower Down" (level 107, Retro Relic): the player starts on a tower of six rows
    /// and has to dig down to stand on the bottom row within 90 seconds, while plain blocks keep
    /// falling. The HUD shows the seconds taken and the best time, Global.towerBest, which is
    /// saved. Blocks drop no coins on this level (Block.Destroyed). Time running out adds FAIL.
    /// </summary>
    class Survival_TowerFall : Survival
    {
        public Survival_TowerFall()
        {
            environment = "Env/Environment02b";
            music = MusicManager.RuinsMusic;
            timeLimit = 90;
            startingRows = 6;
            Global.towerScore = 0;
        }

        protected override void levelSetup()
        {
            base.levelSetup();
            addThing(new TowerBest(Main.gameWidth / 4 - 100, Main.gameHeight / 4 - 96, Global.towerBest));
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new Block(0, 0, 0), rand));
        }

        /// <summary>
        /// Standing on the bottom row; a faster time than the best (0 is none yet) becomes the
        /// best and is saved.
        /// </summary>
        protected override bool cleared()
        {
            Global.towerScore = (int)timePlayed;
            if (Level.player.onGround && Level.player.y + Level.player.height / 2 >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - Global.TILE_WIDTH - 1)
            {
                if (Global.towerBest == 0 || Global.towerScore < Global.towerBest)
                {
                    Global.towerBest = Global.towerScore;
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
