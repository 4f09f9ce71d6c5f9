namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival : Level1
    {
    }
}
