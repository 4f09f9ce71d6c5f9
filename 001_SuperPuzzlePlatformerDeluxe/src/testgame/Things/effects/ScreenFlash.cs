/*
 * A brief white overlay: a white texture scaled by 350 sits on the menu camera at a quarter of the
 * game size with 0.75 alpha. Heartbeat removes it after 0.1 seconds of elapsed game time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class ScreenFlash : Thing
    {
        private float killTime = 0.1f;

        public ScreenFlash()
            : base()
        {
            sprite = Main.content.Load<Texture2D>("Effects/White");
            spriteOrigin = new Vector2(1, 1);

            scale = 350;
            camera = Global.CAMERAMENU;
            layer = 0.00001f;
            
            x = Main.gameWidth / 4;
            y = Main.gameHeight / 4;

            spriteAlpha = 0.75f;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            killTime -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (killTime < 0)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
