/*
 * Builds a fixed portrait of one player type for the menu camera. It picks a frame from a shared
 * sheet of 32-by-32 player images.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    class MultiplayerPlayerImage : Thing
    {
        public MultiplayerPlayerImage(Player.playerTypes playerType, int _x, int _y) : base(0, 0, null)
        {
            x = _x;
            y = _y;
            sprite = Main.content.Load<Texture2D>("Menus/HighScore/playerImages");
            spriteWidth = 32;
            spriteHeight = 32;
            // The 12-by-16 box is smaller than the 32-pixel frame, and the origin of (6, 8) sits
            // at the centre of that box.
            width = 12;
            height = 16;
            layer = 0.001f;
            camera = Global.CAMERAMENU;
            spriteOrigin.X = 6;
            spriteOrigin.Y = 8;
            spriteOffset.X = 0;
            isAnimated = true;
            // Frame order in the sheet does not follow the enum names one to one: Jumpjet is frame
            // 2 and Fighter is frame 3, Rocket is 4 and DuelWield is 5. Any type not listed falls
            // back to frame 0, the same frame as Cape.
            switch (playerType)
            {
                case Player.playerTypes.Cape: spriteIndex = 0; break;
                case Player.playerTypes.Ninja: spriteIndex = 1; break;
                case Player.playerTypes.Fighter: spriteIndex = 3; break;
                case Player.playerTypes.Jumpjet: spriteIndex = 2; break;
                case Player.playerTypes.DuelWield: spriteIndex = 5; break;
                case Player.playerTypes.Laser: spriteIndex = 6; break;
                case Player.playerTypes.Rocket: spriteIndex = 4; break;
                case Player.playerTypes.Red: spriteIndex = 7; break;
                case Player.playerTypes.Astro: spriteIndex = 8; break;
                default: spriteIndex = 0; break;
            }
        }
    }
}
