using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Morningstar II" (level 117, Mansion Mania): morning stars drop in among plain blocks,
    /// more often than in "Morningstar", for 90 seconds.
    /// </summary>
    class Survival_MorningStarII : Survival
    {
        public Survival_MorningStarII()
        {
            environment = "Env/Environment05";
            music = MusicManager.CastleMusic;
            timeLimit = 90;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new MorningStarBlock(0, 0, 0, 1), rand));
        }
    }
}
