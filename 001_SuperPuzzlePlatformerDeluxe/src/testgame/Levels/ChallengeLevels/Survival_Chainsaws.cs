namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_Chainsaws : Level1
    {
    }
}
