using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The level's environment image for one play area in versus mode, the counterpart of
    /// LevelEnvironment: a multiplayer level adds one per area, shifted left or right of centre.
    /// </summary>
    class MultiplayerForeground : Thing
    {
        public MultiplayerForeground(string foregroundImage, int xOffset, int yOffset, float _scale)
            : base(0, 0, null, 0, 0)
        {
            layer = 0.19f; // between blocks and art, as LevelEnvironment
            sprite = Main.content.Load<Texture2D>(foregroundImage);
            scale = _scale;
            // Centred on a quarter of the game size, then moved by the offsets, so -102 and 98
            // put the two copies over the two play areas.
            position.X = Main.gameWidth / 4 - sprite.Width / 2 + xOffset;
            position.Y = Main.gameHeight / 4 - sprite.Height / 2 + yOffset;
        }
    }
}
