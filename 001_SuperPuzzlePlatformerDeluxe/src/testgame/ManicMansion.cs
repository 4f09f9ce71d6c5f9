namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class ManicMansion : Level1
    {
    }
}
