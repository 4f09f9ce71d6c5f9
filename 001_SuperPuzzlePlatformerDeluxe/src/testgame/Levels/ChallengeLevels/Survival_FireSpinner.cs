namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_FireSpinner : Level1
    {
    }
}
