namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class IceChallenge : Level1
    {
    }
}
