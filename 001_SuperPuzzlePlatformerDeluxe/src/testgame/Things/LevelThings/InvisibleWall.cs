using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Undrawn box at the side of a play area. Bullets, rockets and lasers look it up by its type
    /// and stop on it, so shots cannot leave one player's area into the other's.
    /// </summary>
    class InvisibleWall : Thing
    {
        public InvisibleWall(int _x, int _y, int _width, int _height)
            : base(_x, _y, null, 0, 0)
        {
            type = "InvisibleWall";
            width = _width;
            height = _height;
        }
    }
}
