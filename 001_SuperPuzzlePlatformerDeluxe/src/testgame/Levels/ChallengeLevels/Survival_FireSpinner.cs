using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Fire Spinners" (level 113, Icy Island): fire spinners, turning toward the middle,
    /// drop in among plain blocks for 60 seconds.
    /// </summary>
    class Survival_FireSpinner : Survival
    {
        public Survival_FireSpinner()
        {
            environment = "Env/Environment04";
            music = MusicManager.IceMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void dropHazard(double rand)
        {
            FireSpinner spinner = Place(new FireSpinner(0, 0, 0), rand);
            spinner.dir = facing(spinner) == 0 ? -1 : 1;
            addThing(spinner);
        }
    }
}
