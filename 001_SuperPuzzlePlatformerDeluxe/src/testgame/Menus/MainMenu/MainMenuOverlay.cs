/*
 * Moves and resizes one square sprite behind the main menu so it frames whichever submenu is
 * active. The constructor places it a quarter of the way into the game area at 100x100 scale. Each
 * Heartbeat, updatePos reads the menus' states from MainMenuScreen and picks a target scale and
 * position. The sprite then eases toward that target a little more every frame. The target scale
 * is a static field, so every overlay instance shares it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
    class MainMenuOverlay : Thing
    {
        public MainMenuOverlay() : base()
        {
            this.sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            this.spriteOrigin = new Vector2(8, 8);
            this.position.X = Main.gameWidth / 4;
            this.position.Y = Main.gameHeight / 4;

            this.targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 );

            this.spriteAlpha = 1;
            layer = 0.05f;
            
            this.scaleXY.X = 100;
            this.scaleXY.Y = 100;

            // Sets the shared target to the starting 100x100, so the square holds full size until
            // updatePos finds a submenu whose state is "IN".
            targetScale = scaleXY;
        }

        /// <summary>
        /// Static, so every instance shares and overwrites it. If no menu reports "IN", the last
        /// target stays in effect.
        /// </summary>
        private static Vector2 targetScale = new Vector2(26, 2);
        private Vector2 targetPos;

        private void updatePos()
        {
            // The checks run in this fixed order and the first menu in state "IN" wins, so if two
            // menus are "IN" at once, the earlier branch decides the frame.
            if (MainMenuScreen.mainMenu.state == "IN")
            {
                targetScale = new Vector2(6, 6);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 64);
            }
            else if (MainMenuScreen.playMenu.state == "IN")
            {
                targetScale = new Vector2(6, 6);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 180);
            }
            else if (MainMenuScreen.levelSelect.state == "IN")
            {
                targetScale = new Vector2(1, 1);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 160);
            }
            else if (MainMenuScreen.characterSelect.state == "IN")
            {
                if (MainMenuScreen.characterSelect.isMultiplayer)
                {
                    targetScale = new Vector2(7, 18);
                    targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
                }
                else
                {
                    targetScale = new Vector2(9, 18);
                    targetPos = new Vector2(Main.gameWidth / 4 - 56, Main.gameHeight / 4);
                }
            }
            else if (MainMenuScreen.optionsMenu.state == "IN")
            {
                targetScale = new Vector2(32, 13);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
            }
            else if (MainMenuScreen.challengesMenu.state == "IN")
            {
                targetScale = new Vector2(16, 13);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
            }
            else if (MainMenuScreen.albumScreen.state == "IN")
            {
                targetScale = new Vector2(17, 13);
                targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            updatePos();

            // The factor scales with elapsed time, so the easing speed does not depend on frame
            // rate.
            this.spriteAlpha = MathHelper.Lerp(spriteAlpha, 1, 2.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // Eases about 8*dt of the remaining gap per frame. At 60 fps that is about 13%, so a
            // scale of 100 heading for 6 becomes about 87.5 after one frame.
            this.scaleXY.X = MathHelper.Lerp(scaleXY.X, targetScale.X, 8.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            this.scaleXY.Y = MathHelper.Lerp(scaleXY.Y, targetScale.Y, 8.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // Position eases more slowly than scale (6 against 8), so the box resizes a little
            // ahead of its move.
            this.position.X = MathHelper.Lerp(position.X, targetPos.X, 6.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            this.position.Y = MathHelper.Lerp(position.Y, targetPos.Y, 6.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
        }
    }
}
