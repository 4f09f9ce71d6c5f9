/*
 * A trailing cape for a player, built from one-pixel-high strips. Unless the game is paused or the
 * player dead, each heartbeat appends strips behind the owner according to its speed, then drops
 * the oldest so at most 24 remain. Draw renders each strip as one row of the cape texture and fans
 * older strips out. It also makes every strip sag a little, so the cape trails a moving player.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings
{
    class CapeB : Thing
    {
        private float killTime = 0.0001f;
        private float killTimer;
        private float counter;

        private Player owner;

        /// <summary>
        /// Oldest strip first; Heartbeat appends at the end and trims from the front.
        /// </summary>
        List<capePeice> capePeices = new List<capePeice>();

        int maxLength = 24;
        int minLength = 12;

        public CapeB(float _x, float _y, Player _owner) : base(0,0,null,0,0) {
            sprite = Main.content.Load<Texture2D>("Cape");

            // Each strip draws a single pixel row.
            spriteHeight = 1;
            spriteWidth = 12;

            layer = 0.3f;

            position.X = _x;
            position.Y = _y;


            owner = _owner;
            visible = owner.visible;

            killTimer = killTime;
        }
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.PLAYERSTATE != "DEAD" && Global.GAMESTATE != "PAUSED")
            {

                // At least 1, so a standing player still adds a strip. A Y speed of 2.5 gives 3.5,
                // and the loop adds strips at 3.5, 2.5, 1.5 and 0.5, four in all.
                float vertMovement = Math.Abs(owner.moveVelocity.Y)+1;
                float xMovement = Math.Abs(owner.moveVelocity.X); 
                // Shifts strips one pixel toward the player's back: -1 when facing right, +1
                // otherwise.
                int adjust = (owner.direction == Global.RIGHT ? -1 : 1);
                
                for (;vertMovement > 0; vertMovement--)
                {
                    if (owner.moveVelocity.Y >= 0) {
                        // Falling or still: strips stack above the owner's position.
                        capePeices.Add(new capePeice(owner.position.X - 5 - xMovement + adjust, owner.position.Y - vertMovement, 0.85f));
                    }
                    else if(owner.moveVelocity.Y < 0)
                    {
                        // Rising: strips are offset by the upward velocity so they trail below.
                        capePeices.Add(new capePeice(owner.position.X - 5 - xMovement + adjust, owner.position.Y + vertMovement + owner.moveVelocity.Y, 0.85f));
                    }
                    else
                    {
                        capePeices.Add(new capePeice(owner.position.X - 5 - xMovement + adjust, owner.position.Y - vertMovement, 0.85f));
                    }
                }
                // One strip per whole unit of X speed; a speed of 3 gives strips at X-9, X-8 and
                // X-7 before adjust.
                while (Math.Floor(xMovement) > 0)
                {
                    capePeices.Add(new capePeice(owner.position.X - 6 - xMovement + adjust, owner.position.Y - vertMovement, 0.85f));
                    xMovement--;
                }
                // Drops the oldest strips until only maxLength remain.
                while(capePeices.Count > maxLength)
                {
                    capePeices.RemoveAt(0);
                }




            }

            // Follows the owner's visibility even while paused or dead.
            visible = owner.visible;
        }
        public override void Draw() {
            float offset = 0.0f;
            int index = 0;
            int direction = (owner.direction == Global.LEFT ? 1 : -1);
            foreach (capePeice peice in capePeices) {
                index++;
                // Strip k (counting from 1) shifts (24 - k) / 4 px by integer division, 5 px for
                // the first and 0 for the 24th, and samples texture row 16 - k.
                SPPGraphics.Draw(sprite, new Vector2((int)peice.position.X + (int)spriteOffset.X + (((24 - index) / 4) * direction), (int)peice.position.Y + (int)spriteOffset.Y), new Rectangle((int)SpriteBoxOffset.X, 16 - index, sprite.Width, 1), new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(peice.scale.X, peice.scale.Y), spriteEffect, layer - offset);
                // Each later strip is drawn 0.0001 lower in layer than the one before.
                offset+=0.0001f;
                if (Global.GAMESTATE != "PAUSED")
                {
                    // The sag happens per draw, so its speed follows the draw rate; pausing
                    // freezes it.
                    peice.position.Y += 0.26f;
                }
            }
        }

        



    }

    /// <summary>
    /// One cape strip: a position and a scale whose X is the width factor; the cape passes 0.85,
    /// narrowing each strip.
    /// </summary>
    class capePeice
    {
        internal Vector2 position;
        internal Vector2 scale = new Vector2 (1,1);
        internal capePeice(float _x, float _y, float _width = 1.0f)
        {
            position.X = _x;
            position.Y = _y;
            scale.X = _width;

        }
    }
}
