namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_ShootBlock : Level1
    {
    }
}
