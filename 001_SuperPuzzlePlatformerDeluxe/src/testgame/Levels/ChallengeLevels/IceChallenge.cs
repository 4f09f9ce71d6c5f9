using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Homing Missile" (level 115, Icy Island): rocket launchers, whose missiles home in on
    /// the player, drop in among plain blocks for 60 seconds.
    /// </summary>
    class IceChallenge : Survival
    {
        public IceChallenge()
        {
            environment = "Env/Environment04";
            music = MusicManager.IceMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new RocketLauncherBlock(0, 0, 0), rand));
        }
    }
}
