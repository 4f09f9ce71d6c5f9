using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Icicles" (level 114, Icy Island): icicles fall three at a time, each in a column of
    /// its own and a little higher than the last, among plain blocks for 60 seconds.
    /// </summary>
    class Survival_Icicles : Survival
    {
        public Survival_Icicles()
        {
            environment = "Env/Environment04";
            music = MusicManager.IceMusic;
            timeLimit = 60;
            hazardRarity = 2;
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new IceBall(0, 0, 0), rand));
            addThing(Place(new IceBall(0, 0, 0), AC.RandomDouble(), 32 + 18));
            addThing(Place(new IceBall(0, 0, 0), AC.RandomDouble(), 32 + 36));
        }
    }
}
