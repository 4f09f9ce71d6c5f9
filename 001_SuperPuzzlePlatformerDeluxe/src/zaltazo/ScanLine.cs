using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// One line of a mode-7 floor: the screen row it is drawn on, the texture row it shows, its
    /// horizontal scale and its colour.
    /// </summary>
    class ScanLine
    {
        public float y;
        public int row;
        public float scale;
        public Color color;
    }
}
