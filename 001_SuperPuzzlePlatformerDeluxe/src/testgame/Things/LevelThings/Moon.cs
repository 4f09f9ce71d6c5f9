/*
 * A static moon backdrop placed at a quarter of the game width plus 22 and a quarter of the height
 * minus 80, drawn with the background camera at a very low layer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Moon:Thing
    {
        public Moon():base(0,0,null){
            sprite = Main.content.Load<Texture2D>("Env/bg/Moon");
            x = (Main.gameWidth / 4) + 22;
            y = (Main.gameHeight / 4) - 80;
            camera = Global.CAMERABACKGROUND;
            layer = 0.001f;
        }
    }
}
