using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
    /// <summary>
    /// A strip along the bottom of the main and play menus that scrolls the lifetime totals from
    /// right to left. It slides up while state is "IN" and down out of view while "OUT";
    /// MainMenuScreen sets both state and visible.
    /// </summary>
    class MainMenuTicker : Thing
    {
        public string state = "OUT";

        private SpriteFont font;
        private Texture2D strip = Main.content.Load<Texture2D>("Menus/BlackSquare");
        private string text = "";
        private float scroll = 0;
        private float scrollSpeed = 30;
        private int moveSpeed = 6;
        private Vector2 destination = new Vector2(0, Main.gameHeight / 2 - 10);
        private Vector2 startPos = new Vector2(0, Main.gameHeight / 2 + 10);

        public MainMenuTicker() : base(0, 0)
        {
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            position = startPos;
            layer = 0.1f;
            camera = Global.CAMERAMENU;
        }

        /// <summary>
        /// The totals are read each time the menu is entered, so they include the last run.
        /// </summary>
        public override void Init()
        {
            base.Init();

            text = "BLOCKS DESTROYED: " + Global.totalBlocksDestroyed
                + "     COINS: " + Global.totalCoinsCollected
                + "     JEWELS: " + Global.totalJewlsCollected
                + "     STARS: " + Global.totalStarsCollected
                + "     DEATHS: " + Global.totalDeaths
                + "     COMPLETE: " + (int)(Global.calculatePercentComplete() * 100) + "%     ";
            scroll = 0;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            Vector2 target = state == "IN" ? destination : startPos;
            position.Y = MathHelper.Lerp(position.Y, target.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // One text width scrolled brings the second copy to where the first began.
            scroll += scrollSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            float width = font.MeasureString(text).X;
            if (scroll > width)
            {
                scroll -= width;
            }
        }

        public override void Draw()
        {
            if (visible)
            {
                float width = font.MeasureString(text).X;
                int lineHeight = font.LineSpacing;

                SPPGraphics.Draw(strip, new Vector2(0, (int)position.Y), null, Color.White * 0.6f, 0, Vector2.Zero,
                    new Vector2(Main.gameWidth / 2f / strip.Width, (float)lineHeight / strip.Height), SpriteEffects.None, layer + 0.001f);

                for (float textX = -scroll; textX < Main.gameWidth / 2; textX += width)
                {
                    SPPGraphics.DrawString(font, text, new Vector2((int)textX, (int)position.Y), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, layer);
                }
            }
        }
    }
}
