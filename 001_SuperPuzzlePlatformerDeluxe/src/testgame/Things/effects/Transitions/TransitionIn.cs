/*
 * A screen-covering wipe drawn with the menu camera: a grid of scaled square sprites that all
 * shrink and spin away together once a timer fires, after which the object removes itself. The
 * constructor arms the timer, Init builds the grid, Heartbeat animates it once the fade flag is
 * set, and Draw renders every square with the one shared texture. Init must run before Heartbeat
 * or Draw matter, since the square list starts empty.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions
{
    class TransitionIn : Thing
    {
        bool fade;
        ACTimer clear = new ACTimer(100);
        List<Square> spritePieces = new List<Square>();
        /// <summary>
        /// 20 rows by 15 columns gives 300 squares. Each cell is spaced 32 apart (squareWidth 16
        /// times 2), so the grid spans 480 across and 640 down.
        /// </summary>
        int rows = 20;
        int maxwidth = 15;
        
        int squareWidth = 16;
        int maxHeight = 20;

        public TransitionIn() : base(0,0)
        {
            type = "transition";
            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            spriteOrigin = new Vector2(8, 8);
            position.X = Main.gameWidth / 4 - 240;
            camera = Global.CAMERAMENU;
            Main.cameraMenu.ScaleY = 1f;
            // When the timer fires, goAway only raises fade; the shrinking itself happens in
            // Heartbeat.
            clear.Elapsed += new TickEventHandler(goAway);
            clear.Enabled = true;
            layer = 0.000f;

        }

        void goAway(object sender, System.EventArgs e)
        {
            fade = true;
        }

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < maxwidth; j++)
                {
                    Square square = new Square(position.X + (j * squareWidth * 2), position.Y + (i * squareWidth * 2));
                    square.scale = 2f;

                    spritePieces.Add(square);
                }
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (fade)
            {
                foreach (Square sq in spritePieces)
                {
                    // Every square starts at scale 2 and shrinks by the same amount, so the first
                    // square reaching 0.1 ends the whole transition. At 60 fps that takes about (2
                    // - 0.1) / 0.046, or roughly 42 frames.
                    if (sq.scale > 0.1)
                    {
                        // Multiplying by elapsed seconds times 60 makes these per-frame amounts at
                        // 60 fps, so the wipe lasts the same time at any frame rate.
                        sq.scale -= 0.0460f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        sq.rotation -= 0.09599311f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }
                    else
                    {
                        Main.level.removeThing(this);
                        // Stops iterating once the transition has removed itself.
                        break;
                    }
                }
            }
        }

        public override void Draw()
        {
            foreach (Square sq in spritePieces)
            {
                DrawSprite(sprite, (int)sq.position.X, (int)sq.position.Y, spriteAlpha, sq.rotation, sq.scale, layer);
            }
        }
    }
}
