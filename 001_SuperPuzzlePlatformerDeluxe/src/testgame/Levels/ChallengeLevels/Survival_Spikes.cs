namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_Spikes : Level1
    {
    }
}
