/*
 * Draws a menu frame centred on its position, built from corner, edge, title and backing textures,
 * and animates it open and shut by easing its width and height each frame. Heartbeat grows the
 * width to targetSize first and then the height, and sets finishedOpening once both are within one
 * unit. Clearing opened shrinks both back toward 8 together at double speed. Draw uses the same
 * Width and Height to place each piece, so a frame drawn mid-animation appears at its current
 * size.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    internal class UIBox : Thing
    {
        Texture2D TL = Main.content.Load<Texture2D>("Menus/UIBox_TL");
        Texture2D TR = Main.content.Load<Texture2D>("Menus/UIBox_TR");
        Texture2D BL = Main.content.Load<Texture2D>("Menus/UIBox_BL");
        Texture2D BR = Main.content.Load<Texture2D>("Menus/UIBox_BR");
        Texture2D H = Main.content.Load<Texture2D>("Menus/UIBox_H");
        Texture2D V = Main.content.Load<Texture2D>("Menus/UIBox_V");
        Texture2D TopSmall = Main.content.Load<Texture2D>("Menus/UIBox_Top_Small");
        Texture2D TopLarge = Main.content.Load<Texture2D>("Menus/UIBox_Top_Large");
        Texture2D Top;

        Texture2D blackBack = Main.content.Load<Texture2D>("Menus/BlackSquare");

        public bool finishedOpening = false;
        public Vector2 targetSize = new Vector2(32, 32);
        public bool opened=true;

        public float speed = 9f;
        float Width = 8;
        float Height = 8;

        /// <summary>
        /// A value of 1 picks the small title texture and 2 picks the large one; any other value
        /// keeps the last choice.
        /// </summary>
        public int topSize = 1;

        /// <summary>
        /// When this is false, Heartbeat leaves visible alone, so showing and hiding are controlled
        /// elsewhere.
        /// </summary>
        public bool inCharge = true;

        public UIBox()
            : base(0,0)
        {
            camera = Global.CAMERAMENU;
            // x and y are the centre of the frame. They start at a quarter of the game's width and
            // height.
            x = Main.gameWidth / 4;
            y = Main.gameHeight / 4;

            Top = TopSmall;

            layer = 0.7f;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (topSize == 1)
                Top = TopSmall;
            else if (topSize == 2)
                Top = TopLarge;

            //Manage opening animation
            if (opened)
            {
                finishedOpening = true;
                if(inCharge)
                    visible = true;

                // Lerp with an amount of speed times elapsed seconds closes a fixed share of the
                // gap each frame. At 60 fps and speed 9 that share is 0.15, so a width of 8 aiming
                // for 32 becomes 11.6 on the first frame.
                if (Math.Abs(targetSize.X - Width) > 1)
                {
                    Width=MathHelper.Lerp(Width, targetSize.X, speed*(float)gameTime.ElapsedGameTime.TotalSeconds);
                    finishedOpening = false;
                }
                else
                {
                    // Snaps to the truncated target, so a target of 32.7 gives 32. That is within
                    // 1 of the target, so the width stays put.
                    Width = (int)targetSize.X;
                    if (Math.Abs(targetSize.Y - Height) > 1)
                    {
                        Height = MathHelper.Lerp(Height, targetSize.Y, speed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                        finishedOpening = false;
                    }
                    else
                    {
                        Height = (int)targetSize.Y;
                    }
                }
            }
            else
            {
                finishedOpening = false;
                Width = MathHelper.Lerp(Width, 8, speed*2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                Height = MathHelper.Lerp(Height, 8, speed*2 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Only the width is tested here, and the box is hidden once the width is within
                // 0.1 of the closed size.
                if (Math.Abs(Width-8) < 0.1f && inCharge == true)
                {
                    visible = false;
                }
            }
        }
        
        public override void Draw()
        {
            if (visible)
            {
                base.Draw();

                        //back
                        DrawSprite((int)x - (int)Width / 2 + 3, (int)y - (int)Height / 2 + 2, blackBack, 1, 0, Width, Height, layer + 0.2f, 1, 1, 1);

                        //sides
                        DrawSprite((int)x + TL.Width - (int)Width / 2, (int)y - (int)Height / 2, H, 1, 0, (int)Width - 7, 1, layer, 1, 1, 1);
                        // Edges start one corner's size in from the left or top and span the size
                        // less 7. The casts truncate first, so a width of 31.6 gives a half-width
                        // of 15. The bottom and right edges are shifted 1 pixel outward.
                        DrawSprite((int)x + BL.Width - (int)Width / 2, (int)y + 1 + (int)Height / 2, H, 1, 0, (int)Width - 7, 1, layer, 1,1,1);
                        DrawSprite((int)x - (int)Width / 2, (int)y + TL.Height - (int)Height / 2, V, 1, 0, 1, (int)Height - 7, layer, 1, 1, 1);
                        DrawSprite((int)x + 1 + (int)Width / 2, (int)y + TR.Height - (int)Height / 2, V, 1, 0, 1, (int)Height - 7, layer, 1, 1, 1);

                        //corners
                        DrawSprite(TL, (int)x - (int)Width / 2, (int)y - (int)Height / 2, 1, 0, 1, layer, 1, 1, 1);
                        DrawSprite(TR, (int)x + (int)Width / 2, (int)y - (int)Height / 2, 1, 0, 1, layer, 1, 1, 1);
                        DrawSprite(BL, (int)x - (int)Width / 2, (int)y + (int)Height / 2, 1, 0, 1, layer, 1, 1, 1);
                        DrawSprite(BR, (int)x + (int)Width / 2, (int)y + (int)Height / 2, 1, 0, 1, layer, 1, 1, 1);

                        //title
                        DrawSprite(Top, (int)x - (Top.Width/2)+3, (int)y-((int)Height / 2 + Top.Height), 1, 0, 1, layer - 0.0001f, 1, 1, 1);
                    
            }
        }
    }
}
