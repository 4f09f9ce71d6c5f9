using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Spikes" (level 101, Troublesome Tech): spike blocks drop in among plain blocks for 60
    /// seconds.
    /// </summary>
    class Survival_Spikes : Survival
    {
        public Survival_Spikes()
        {
            environment = "Env/Environment01b";
            music = MusicManager.TechMusic;
            timeLimit = 60;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new SpikeBlock(0, 0, 0), rand));
        }
    }
}
