namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class GlassBreakLevel : Level1
    {
    }
}
