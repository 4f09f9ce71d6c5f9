using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Morningstar" (level 109, Retro Relic): morning stars drop in among plain blocks for
    /// 60 seconds.
    /// </summary>
    class Survival_MorningStar : Survival
    {
        public Survival_MorningStar()
        {
            environment = "Env/Environment02b";
            music = MusicManager.RuinsMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new MorningStarBlock(0, 0, 0, 1), rand));
        }
    }
}
