using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Background fog strip: a Clouds strip that scrolls and wraps the same way. Several strips
    /// at different speeds, heights and depths give the fog its depth.
    /// </summary>
    class Fog : Clouds
    {
        public Fog(Texture2D _sprite, int _scrollSpeed, int yOffset, float _layer)
            : base(_sprite, _scrollSpeed, yOffset, _layer)
        {
        }
    }
}
