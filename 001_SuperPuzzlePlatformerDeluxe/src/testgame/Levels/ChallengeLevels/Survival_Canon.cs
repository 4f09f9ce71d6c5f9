using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Cannons II" (level 106, War of the Woods): cannon blocks drop in among plain blocks
    /// for 90 seconds.
    /// </summary>
    class Survival_Canon : Survival
    {
        public Survival_Canon()
        {
            environment = "Env/Forest";
            music = MusicManager.ForestMusic;
            timeLimit = 90;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new CanonBlock(0, 0, 0, 3), rand));
        }
    }
}
