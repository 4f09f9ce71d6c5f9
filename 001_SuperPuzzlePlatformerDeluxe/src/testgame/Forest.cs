namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Forest : Level1
    {
    }
}
