namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class DrillChallenge : Level1
    {
    }
}
