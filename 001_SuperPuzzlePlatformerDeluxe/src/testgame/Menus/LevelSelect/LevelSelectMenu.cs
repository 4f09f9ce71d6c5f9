/*
 * Runs a carousel of level-environment cards for the level select menu, driven by a string state
 * of "IN" or "OUT". While IN, the carousel eases toward its destination, fades in and follows
 * left/right input, and makeSelections handles cancel and confirm. While OUT, it drifts back to a
 * start point 220 pixels lower, fades, tilts and shrinks to nothing. Draw shows the selected card
 * with one dimmer, smaller neighbour on each side, wrapped around the list, plus the selected name
 * beneath it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect
{
    class LevelSelectMenu : Thing
    {
        /// <summary>
        /// Looked up with currentSelection, which wraps over spriteList.Length, so only the first
        /// spriteList.Length names are shown.
        /// </summary>
        string[] names = new string[] { "troublesome tech", "ruthless ruins", "cookin caves", "a valley adventure", "mansion mania",
                                        "outrageous ocean", "sugar skys", "outrageous ocean", "time tunnel" };
        Texture2D[] spriteList;
        /// <summary>
        /// Index into spriteList, wrapped into 0..Length-1 after every move.
        /// </summary>
        int currentSelection;

        /// <summary>
        /// On-screen resting point taken from the constructor x and y.
        /// </summary>
        Point destination;

        /// <summary>
        /// Vertical distance below the destination where the carousel starts and returns to.
        /// </summary>
        float outOffset = 220;
        int moveSpeed = 6;
        float rotationOut = 2;

        /// <summary>
        /// Off-screen start position; OUT eases back here.
        /// </summary>
        Vector2 startPos;

        /// <summary>
        /// Horizontal slide added after a move; it starts at one card spacing and eases to 0.
        /// </summary>
        float selectionOffset = 0;

        float scalestart = 0.75f;
        float scaleOut = 0;

        float wave = 90;

        SpriteFont font;

        public bool canSelect = true;

        /// <summary>
        /// "IN" animates and reads input; "OUT" animates away; any other value leaves Heartbeat
        /// idle.
        /// </summary>
        public string state = "OUT";

        public LevelSelectMenu(int x, int y)
        {
            spriteList = new Texture2D[]
            {
                Main.content.Load<Texture2D>("Env/Environment01b"),
                Main.content.Load<Texture2D>("Env/Environment02b"),
                Main.content.Load<Texture2D>("Env/Environment03b"),
                Main.content.Load<Texture2D>("Env/Environment04"),
                Main.content.Load<Texture2D>("Env/Environment05")
            };

            spriteWidth = 204;
            spriteHeight = 192;

            width = 204;
            height = 192;

            spriteOrigin.Y = spriteHeight / 2;
            spriteOrigin.X = spriteWidth / 2;

            position.X = x;
            // Starts 220 pixels below the destination so entering slides it upward.
            position.Y = y + outOffset;

            destination = new Point(x, y);

            camera = Global.CAMERAMENU;

            layer = 0.5f;

            spriteAlpha = 0.2f;

            startPos = position;

            // The resting scale is 0.75, and IN eases back toward it.
            scale = scalestart;

            font = Main.content.Load<SpriteFont>("font_SuperNew");
        }

        private void makeSelections()
        {
            // Cancel is checked even after canSelect is cleared; it hands control back by sending
            // this menu and the title out and bringing the character select in.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer))
            {
                state = "OUT";
                MainMenuScreen.title.state = "OUT";
                MainMenuScreen.characterSelect.state = "IN";
            }

            if (canSelect)
            {
                if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
                {
                    // Cleared so a second confirm cannot start another Transition.
                    canSelect = false;

                    // Global.currentLevel is 1-based, so card 0 becomes level 1.
                    Global.currentLevel = currentSelection + 1;

                    Main.level.addThing(new Transition(Global.loadLevel<PreLevelScreen.PreLevelScreen>(), Transition.TransitionType.boxesFromTop));
                }
            }
        }

        

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (state == "IN")
            {
                if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
                {
                    currentSelection--;
                    // At scale 0.75 this is 204*0.75*0.75 = 114.75 pixels, so the new card slides
                    // in from that side.
                    selectionOffset = -(spriteWidth * scale) * scale;
                }
                else if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                {
                    currentSelection++;
                    selectionOffset = (spriteWidth * scale) * scale;
                }

                // With 5 sprites, moving left from 0 gives -1, which wraps to 4.
                while (currentSelection < 0)
                    currentSelection += (spriteList.Length);
                while (currentSelection > (spriteList.Length - 1))
                    currentSelection -= (spriteList.Length);

                // Factor moveSpeed*dt closes 10% of the gap per tick at 60 fps.
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                selectionOffset = MathHelper.Lerp(selectionOffset, 0, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                spriteAlpha = MathHelper.Lerp(spriteAlpha, 1, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);

                spriteRotation = MathHelper.Lerp(spriteRotation, 0, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                scale = MathHelper.Lerp(scale, scalestart, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                makeSelections();
            }
            else if (state == "OUT")
            {
                // moveSpeed/2 is integer division (3), so leaving moves at half the entry rate.
                position.X = MathHelper.Lerp(position.X, startPos.X, (moveSpeed / 2) * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, (moveSpeed / 2) * ((float)gameTime.ElapsedGameTime.TotalSeconds));

                spriteAlpha = MathHelper.Lerp(spriteAlpha, 0, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Tilts toward rotationOut (2) while shrinking to scale 0.
                spriteRotation = MathHelper.Lerp(spriteRotation, rotationOut, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                scale = MathHelper.Lerp(scale, scaleOut, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }

        public override void Draw()
        {
            base.Draw();

            int usedSprite = 0;

            // i = -1, 0 and 1 draw the left neighbour, the selected card and the right neighbour.
            for (int i = -1; i <= 1; i++)
            {
                float columnOffset = 0;
                
                // Neighbour indices wrap the same way as the selection, so the list loops around.
                usedSprite = i + currentSelection;

                while (usedSprite < 0)
                    usedSprite += (spriteList.Length);
                while (usedSprite > spriteList.Length - 1)
                    usedSprite -= (spriteList.Length);

                int columns = spriteList[usedSprite].Width / spriteWidth;

                // Row and column are always 0, so each card uses the top-left 204x192 frame of its
                // texture.
                int row = 0 / columns;
                int column = ((0) - (row * columns));

                spriteBox = new Rectangle(column * spriteWidth, row * spriteHeight, spriteWidth, spriteHeight);

                // Neighbours sit one scaled card width away, with their colour halved and their
                // scale reduced by 0.3, so at scale 0.75 they are drawn at 0.45.
                SPPGraphics.Draw(spriteList[usedSprite], new Vector2((int)position.X + spriteWidth * scale * i + selectionOffset, (int)position.Y + (int)spriteOffset.Y), spriteBox,
                                                           new Color(r / (1 + Math.Abs(i)), g / (1 + Math.Abs(i)), b / (1 + Math.Abs(i))) * (float)(0.75 / Math.Abs(i)) * spriteAlpha, spriteRotation + columnOffset / 6, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * (scale - ((Math.Abs(i)) * 0.3f)), scaleXY.Y * (scale - ((Math.Abs(i)) * 0.3f))), spriteEffect, layer);
            }

            string displayName = names[currentSelection].ToUpperInvariant();

            // The name is centred with MeasureString and placed 92 right and 160 down from the
            // carousel position, fading and scaling with it.
            SPPGraphics.DrawString(font, displayName, new Vector2(position.X - (font.MeasureString(displayName).X / 2) + 92, position.Y + 160), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer);
        }
    }
}
