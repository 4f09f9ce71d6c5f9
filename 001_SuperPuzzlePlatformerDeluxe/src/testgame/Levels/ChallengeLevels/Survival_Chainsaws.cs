using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Chainsaws" (level 105, War of the Woods): chainsaw blocks drop in among plain blocks
    /// for 60 seconds.
    /// </summary>
    class Survival_Chainsaws : Survival
    {
        public Survival_Chainsaws()
        {
            environment = "Env/Forest";
            music = MusicManager.ForestMusic;
            timeLimit = 60;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new ChainSawBlock(0, 0, 1, 0), rand));
        }
    }
}
