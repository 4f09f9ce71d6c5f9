/*
 * Defines a 16-by-16 sprite for the menu camera. It loops frames 0 to 3 of the "Jewl" texture as
 * the animation "normal". Everything is set in the constructor.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect
{
    class LevelSelectJewl : Thing
    {
        public LevelSelectJewl()
            : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Jewl");
            width = 16;
            height = 16;
            spriteWidth = 16;
            spriteHeight = 16;
            AddAnimation("normal", 24, new int[4] { 0, 1, 2, 3 });
            currentAnim = "normal";
            camera = Global.CAMERAMENU;
            layer = 0.041f;

        }

    }
}
