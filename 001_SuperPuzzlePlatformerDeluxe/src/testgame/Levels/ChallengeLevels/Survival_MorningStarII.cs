namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_MorningStarII : Level1
    {
    }
}
