using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Cannons" (level 102, Troublesome Tech): shooting blocks, each aimed across the wider
    /// side, drop in among plain blocks for 60 seconds.
    /// </summary>
    class Survival_ShootBlock : Survival
    {
        public Survival_ShootBlock()
        {
            environment = "Env/Environment01b";
            music = MusicManager.TechMusic;
            timeLimit = 60;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            ShootBlock shooter = Place(new ShootBlock(0, 0, 0), rand);
            shooter.dir = facing(shooter);
            addThing(shooter);
        }
    }
}
