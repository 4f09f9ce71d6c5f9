namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Level2 : Level1
    {
    }
}
