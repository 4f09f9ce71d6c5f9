namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_MorningStar : Level1
    {
    }
}
