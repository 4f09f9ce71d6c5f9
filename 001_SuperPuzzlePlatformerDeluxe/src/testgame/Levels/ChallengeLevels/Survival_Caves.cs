namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_Caves : Level1
    {
    }
}
