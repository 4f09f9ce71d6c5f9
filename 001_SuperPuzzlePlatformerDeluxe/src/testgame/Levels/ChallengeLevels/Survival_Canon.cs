namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_Canon : Level1
    {
    }
}
