namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class RuthlessRuins : Level1
    {
    }
}
