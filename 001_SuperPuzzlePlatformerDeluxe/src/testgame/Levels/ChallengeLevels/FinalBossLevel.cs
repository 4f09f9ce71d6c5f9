namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class FinalBossLevel : Level1
    {
    }
}
