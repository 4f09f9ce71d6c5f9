using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// Distant scenery on the background camera, behind the perspective floors, centred on the
    /// play area and shifted by the offsets. The scroll flag and speed are accepted but not read.
    /// </summary>
    class MidBackground : Thing
    {
        public MidBackground(string midBackgroundImage, int yOffset = 0, int xOffset = 0, bool scroll = false, int scrollSpeed = 0)
            : base(0, 0, null, 0, 0)
        {
            layer = 0.99f;
            sprite = Main.content.Load<Texture2D>(midBackgroundImage);
            camera = Global.CAMERABACKGROUND;
            position.X = Main.gameWidth / 4 - sprite.Width / 2 + xOffset;
            position.Y = Main.gameHeight / 4 - 136 + yOffset;
        }
    }
}
