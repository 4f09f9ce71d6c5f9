using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Drills" (level 104, War of the Woods): drills drop in among plain blocks for 60
    /// seconds.
    /// </summary>
    class DrillChallenge : Survival
    {
        public DrillChallenge()
        {
            environment = "Env/Forest";
            music = MusicManager.ForestMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new Drill(0, 0), rand));
        }
    }
}
