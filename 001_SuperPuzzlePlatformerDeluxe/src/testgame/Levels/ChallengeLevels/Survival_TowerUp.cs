namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Survival_TowerUp : Level1
    {
    }
}
