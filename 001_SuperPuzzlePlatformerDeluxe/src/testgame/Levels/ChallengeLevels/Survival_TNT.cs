using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "TNT" (level 103, Troublesome Tech): TNT drops in among plain blocks for 60 seconds;
    /// "TNT II" (Survival) drops more of it for longer.
    /// </summary>
    class Survival_TNT : Survival
    {
        public Survival_TNT()
        {
            environment = "Env/Environment01b";
            music = MusicManager.TechMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new TNT(0, 0, 0), rand));
        }
    }
}
