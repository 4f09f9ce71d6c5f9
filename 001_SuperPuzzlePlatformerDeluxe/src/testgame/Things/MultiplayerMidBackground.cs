/*
 * Loads a background texture by name and draws it at layer 0.9999999. X centres it on a quarter of
 * the game width, plus 2 pixels; Y sits 136 pixels above a quarter of the height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class MultiplayerMidBackground : Thing
    {
        public MultiplayerMidBackground (string midBackgroundImage = "MidBackground_01", bool scroll = false) : base(0, 0, null, 0, 0)
        {
            layer = 0.9999999f;
            sprite = Main.content.Load<Texture2D>(midBackgroundImage);

            //POSITION 
            position.X = Main.gameWidth / 4 - (sprite.Width / 2) + 2;
            position.Y = Main.gameHeight / 4 - 136;
        }
    }
}
