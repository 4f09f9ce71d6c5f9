/*
 * Drives a slide-in panel that edits the multiplayer settings held in static fields of
 * Multiplayer.Multiplayer. The public state string controls it: "IN" eases the panel and a dimming
 * backdrop toward their targets and reads input, and "OUT" eases them back and hides the panel
 * once it is home. Heartbeat calls makeSelections only after the panel has nearly reached its
 * destination, so key presses made mid-slide are ignored. Draw reads the same static fields each
 * frame, so a change shows up in the following draw. All input comes from the single-player input
 * profile.
 */
using SuperPuzzlePlatformerDeluxe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Options
{
    class MultiplayerOptionsMenu : zaltazo.Thing
    {
        /// <summary>
        /// Only "IN" and "OUT" are tested, so any other value freezes the panel where it is.
        /// </summary>
        public string state = "OUT";
        Vector2 startPos;
        Vector2 destination;
        /// <summary>
        /// Used as the lerp rate per second; at a step of about 0.0167 s the panel covers about one
        /// sixth of its remaining distance each Heartbeat.
        /// </summary>
        int moveSpeed = 10;
        /// <summary>
        /// One-based index of the highlighted row; Draw places the selector by this value.
        /// </summary>
        int selection = 1;
        Texture2D selector;
        SpriteFont font;
        Texture2D backSprite;
        /// <summary>
        /// Opacity of the dimming backdrop, eased toward 0.75 while the panel is in and toward 0
        /// while it is out.
        /// </summary>
        float backAlpha;
        public MultiplayerOptionsMenu() : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/Options/OptionsMenu");
            selector = Main.content.Load<Texture2D>("Menus/Options/Selector");
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            // SpriteFont draws this character in place of any character the font lacks.
            font.DefaultCharacter = '[';
            backSprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            camera = Global.CAMERAMENU;
            // Starts to the left of the screen so the panel can slide in from off-screen.
            x = -260;
            y = Main.gameHeight / 4 - 75;
            layer = 0.008f;

            destination = new Vector2(Main.gameWidth / 4 - 120, Main.gameHeight / 4 - 78);
            // Remembered so that the "OUT" state can ease the panel back to where it began.
            startPos = new Vector2(x, y);
        }

        /// <summary>
        /// Applies one frame's input: Up and Down move the row, Right and Left change that row's
        /// value, and Confirm flips the on/off rows.
        /// </summary>
        private void makeSelections()
        {
            if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer, ""))
            {
                selection--;
            }
            else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer, ""))
            {
                selection++;
            }
            // Right and Left are an if/else-if pair, so Right wins if both are pressed in the same
            // frame.
            if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer, ""))
            {
                if(selection == 1)
                {
                    // Rows step by one and stop at 8; at 8, Right leaves the value at 8.
                    Multiplayer.Multiplayer.startingRows = Multiplayer.Multiplayer.startingRows < 8 ? Multiplayer.Multiplayer.startingRows + 1 : Multiplayer.Multiplayer.startingRows;
                }
                if (selection == 2)
                {
                    Multiplayer.Multiplayer.startingPower = Multiplayer.Multiplayer.startingPower < 4 ? Multiplayer.Multiplayer.startingPower + 1 : Multiplayer.Multiplayer.startingPower;
                }
                if (selection == 3)
                {
                    // Round time steps 30 → 60 → 99 → -1, where -1 is drawn as "INF"; Right at -1
                    // changes nothing, and any value outside these four is left alone.
                    if (Multiplayer.Multiplayer.roundTime == 30)
                    {
                        Multiplayer.Multiplayer.roundTime = 60;
                    }
                    else if (Multiplayer.Multiplayer.roundTime == 60)
                    {
                        Multiplayer.Multiplayer.roundTime = 99;
                    }
                    else if (Multiplayer.Multiplayer.roundTime == 99)
                    {
                        Multiplayer.Multiplayer.roundTime = -1;
                    }
                }
                if (selection == 4)
                {
                    // Right, Left and Confirm all flip this flag, so either arrow changes it.
                    Multiplayer.Multiplayer.specialBlocks = Multiplayer.Multiplayer.specialBlocks ? false : true;
                }
                if (selection == 5)
                {
                    Multiplayer.Multiplayer.paintBallMode = Multiplayer.Multiplayer.paintBallMode ? false : true;
                }
            }
            else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer, ""))
            {
                if (selection == 1)
                {
                    // The lower bound is 1 for both rows and power; Left at 1 keeps the value at
                    // 1.
                    Multiplayer.Multiplayer.startingRows = Multiplayer.Multiplayer.startingRows > 1 ? Multiplayer.Multiplayer.startingRows - 1 : Multiplayer.Multiplayer.startingRows;
                }
                if (selection == 2)
                {
                    Multiplayer.Multiplayer.startingPower = Multiplayer.Multiplayer.startingPower > 1 ? Multiplayer.Multiplayer.startingPower - 1 : Multiplayer.Multiplayer.startingPower;
                }
                if (selection == 3)
                {
                    // Walks the same cycle backwards and stops at 30.
                    if(Multiplayer.Multiplayer.roundTime == -1)
                    {
                        Multiplayer.Multiplayer.roundTime = 99;
                    }
                    else if (Multiplayer.Multiplayer.roundTime == 99)
                    {
                        Multiplayer.Multiplayer.roundTime = 60;
                    }
                    else if (Multiplayer.Multiplayer.roundTime == 60)
                    {
                        Multiplayer.Multiplayer.roundTime = 30;
                    }
                }
                if (selection == 4)
                {
                    Multiplayer.Multiplayer.specialBlocks = Multiplayer.Multiplayer.specialBlocks ? false : true;
                }
                if (selection == 5)
                {
                    Multiplayer.Multiplayer.paintBallMode = Multiplayer.Multiplayer.paintBallMode ? false : true;
                }
            }
            if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer, ""))
            {
                if (selection == 4)
                {
                    Multiplayer.Multiplayer.specialBlocks = Multiplayer.Multiplayer.specialBlocks ? false : true;
                }
                if (selection == 5)
                {
                    Multiplayer.Multiplayer.paintBallMode = Multiplayer.Multiplayer.paintBallMode ? false : true;
                }
            }
            // Wraps the row index: Down past 4 returns to 1 and Up below 1 goes to 4.
            selection = selection > 4 ? 1 : selection < 1 ? 4 : selection;
        }

        /// <summary>
        /// Runs every frame and moves the panel and backdrop toward the targets for the current
        /// state.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (state == "IN")
            {
                visible = true;
                // The backdrop eases at twice the panel's rate, so it fades in faster than the
                // panel slides.
                backAlpha = MathHelper.Lerp(backAlpha, 0.75f, (moveSpeed * 2) * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer, ""))
                {
                    // Cancel only changes the state; the "OUT" branch does the slide-out over the
                    // following frames.
                    state = "OUT";
                }
                // Input is read only within 8 units of the destination height, so the selection
                // cannot change while the panel is still moving in.
                if(Math.Abs(y - destination.Y) < 8)
                {
                    makeSelections();
                }
            }
            else if (state == "OUT")
            {
                // Mirrors the "IN" easing, heading back to startPos with the backdrop fading to 0.
                backAlpha = MathHelper.Lerp(backAlpha, 0, (moveSpeed * 2) * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Lerp only approaches its target and never reaches it exactly, so the panel is
                // hidden once it is within 0.1 units vertically.
                if (Math.Abs((position.Y) - startPos.Y) < 0.1)
                {
                    visible = false;
                }
            }
        }

        /// <summary>
        /// Draws the panel, the selector, the labels and current values, then the backdrop, all
        /// placed relative to the panel's moving position.
        /// </summary>
        public override void Draw()
        {
            base.Draw();
            // Selector rows sit 22 units apart (16 + 6), starting 46 units below the panel's top:
            // 46, 68, 90 and 112.
            if (selection == 1)
            {
                DrawSprite(selector, (int)x + 16, (int)y + 46, 1, 0, 1, layer - 0.001f);
            }
            else if (selection == 2)
            {
                DrawSprite(selector, (int)x + 16, (int)y + 46 + 16 + 6, 1, 0, 1, layer - 0.001f);
            }
            else if (selection == 3)
            {
                DrawSprite(selector, (int)x + 16, (int)y + 46 + 16 + 16 + 6 + 6, 1, 0, 1, layer - 0.001f);
            }
            else if (selection == 4)
            {
                DrawSprite(selector, (int)x + 16, (int)y + 46 + 16 + 16 + 16 + 6 + 6 + 6, 1, 0, 1, layer - 0.001f);
            }
           // Text is drawn only while the panel is in, so labels vanish at once when Cancel is
           // pressed, while the panel itself slides away.
           if (state == "IN")
            {
                // Labels start 49 units down and also step by 22, three units below their selector
                // row.
                SPPGraphics.DrawString(font, "STARTING ROWS", new Vector2((int)position.X + 30, (int)position.Y + 49), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                SPPGraphics.DrawString(font, "STARTING POWER", new Vector2((int)position.X + 30, (int)position.Y + 49 + 16 + 6), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                SPPGraphics.DrawString(font, "ROUND TIME", new Vector2((int)position.X + 30, (int)position.Y + 49 + 16 + 16 + 6 + 6), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                SPPGraphics.DrawString(font, "SPECIAL BLOCKS", new Vector2((int)position.X + 30, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);


                // Values sit in a column at x + 162; their layer differs slightly from the labels'
                // layer so the two sort apart.
                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.startingRows + "", new Vector2((int)position.X + 2*80 + 2, (int)position.Y + 49), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);
                SPPGraphics.DrawString(font, Multiplayer.Multiplayer.startingPower + "", new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 6), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);
                // The -1 round time is shown as "INF"; any other value is shown as its number.
                string roundTime = Multiplayer.Multiplayer.roundTime == -1 ? "INF" : Multiplayer.Multiplayer.roundTime.ToString().ToUpperInvariant();
                SPPGraphics.DrawString(font, roundTime, new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 16 + 6 + 6), Color.LightGreen * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);


                // Both choices are drawn every frame, and colour marks the active one: light green
                // for the active choice and orange-red for the other.
                if (Multiplayer.Multiplayer.specialBlocks)
                {
                    SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.LightGreen * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.OrangeRed * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                }
                else
                {
                    SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.OrangeRed * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.LightGreen * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                }
                // This block is drawn only when paintBallModeUnlocked is set; it uses the same
                // on/off colouring at the same position as the block above.
                if (Multiplayer.Multiplayer.paintBallModeUnlocked)
                {
                    if (Multiplayer.Multiplayer.paintBallMode)
                    {
                        SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.LightGreen * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                        SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.OrangeRed * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    }
                    else
                    {
                        SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 2 * 80 + 2, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.OrangeRed * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                        SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + 49 + 16 + 16 + 16 + 6 + 6 + 6), Color.LightGreen * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    }
                }
            }
            // The backdrop's x is scaled by 1.5 before the offset, so it moves half again as far
            // as the panel while sliding; its alpha comes from backAlpha.
            DrawSprite(backSprite, (int)(x * 1.5f) - 260, (int)y - 48, backAlpha, 0, 36, layer + 0.00001f);
        }
    }
}
