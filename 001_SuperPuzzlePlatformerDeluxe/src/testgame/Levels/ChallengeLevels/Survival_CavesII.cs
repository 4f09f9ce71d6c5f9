namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Fireballs II" (level 112, Cookin' Caves): the "Fireballs" challenge with a
    /// spawner for every other drop, for 90 seconds.
    /// </summary>
    class Survival_CavesII : Survival_Caves
    {
        public Survival_CavesII()
        {
            timeLimit = 90;
            hazardRarity = 2;
        }
    }
}
