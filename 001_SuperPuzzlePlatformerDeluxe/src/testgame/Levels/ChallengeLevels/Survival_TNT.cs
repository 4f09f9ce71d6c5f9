namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_TNT : Level1
    {
    }
}
