namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_TowerFall : Level1
    {
    }
}
