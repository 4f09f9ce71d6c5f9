namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_CavesII : Level1
    {
    }
}
