/*
 * A still midground picture: loads the texture named by midgroundImage, Midground_01 by default,
 * at layer 0.29, and leaves drawing to Thing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Midground : Thing
    {       

        public Midground(string midgroundImage = "Midground_01", bool scroll = false)
            : base()
        {
            layer = 0.29f;
            sprite = Main.content.Load<Texture2D>(midgroundImage);
        }
    }
}
