namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_Icicles : Level1
    {
    }
}
