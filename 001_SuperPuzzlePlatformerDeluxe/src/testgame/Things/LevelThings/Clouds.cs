/*
 * A strip of background clouds that scrolls right forever on the background camera. It starts
 * centred on gameWidth / 4, raised 72 px and then moved by yOffset. Draw paints it twice, one
 * width apart, so the strip never shows a gap.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Clouds : Thing
    {
        public int scrollSpeed;
        private Vector2 startPos;

        private Texture2D layer1;
        private Texture2D layer2;
        private Texture2D layer3;

        public Clouds(Texture2D _sprite, int _scrollSpeed, int yOffset, float _layer) : base()
        {
            sprite = _sprite;
            scrollSpeed = _scrollSpeed;
            layer = _layer;

            width = 256;
            
            x = (Main.gameWidth / 4) - (width/2);            
            y = (Main.gameHeight / 4) - 72 + yOffset;
            camera = Global.CAMERABACKGROUND;
            
            startPos = new Vector2(x, y);
        }

        /// <summary>
        /// Moves scrollSpeed px per second. After one full width past the start it snaps back, and
        /// the jump can't be seen because the left copy was then exactly at the start. With width
        /// 256 and start 0, x runs from 0 to 256 and back to 0.
        /// </summary>
        private void scroll(GameTime gameTime)
        {
            if (x < startPos.X + width)
            {
                x += scrollSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                x = startPos.X;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            scroll(gameTime);
        }

        public override void Draw()
        {
            DrawSprite(sprite, (int)x, (int)y, 1f, 0f, 1f, layer, 1, 1, 1);
            // This left copy fills the space the main copy has scrolled away from.
            DrawSprite(sprite, (int)x - width, (int)y, 1f, 0f, 1f, layer, 1, 1, 1);
        }
    }
}
