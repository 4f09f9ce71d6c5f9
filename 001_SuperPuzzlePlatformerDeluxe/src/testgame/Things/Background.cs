/*
 * Loads the named texture as a backdrop on layer 0.5, drawn through the background camera and
 * placed once in the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Nuclex.Input;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Tutorial;
namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Background : Thing
    {
        public Background(string backgroundImage = "Background_01", int _yOffset = 0, bool scroll = false, int _xOffset = 0) : base(0, 0, null)
        {
            layer = 0.5f;
            sprite = Main.content.Load<Texture2D>(backgroundImage);
            camera = Global.CAMERABACKGROUND;
            // Centres the image on a quarter of the game width and then applies the offset; Y sits
            // 96 above a quarter of the height.
            position.X = Main.gameWidth / 4 - sprite.Width/2  + _xOffset;
            position.Y = Main.gameHeight/4 - 96 + _yOffset;
        }
    }
}
