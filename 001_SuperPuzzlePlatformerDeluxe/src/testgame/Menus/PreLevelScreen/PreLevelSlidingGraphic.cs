/*
 * A menu version of the sliding graphic: it starts faded, turns fully opaque once it reaches its
 * destination, waits there for the hold time, then slides to the exit point and removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    internal class PreLevelSlidingGraphic : SlidingGraphic
    {
        public PreLevelSlidingGraphic(string _graphic, Vector2 _startPos, Vector2 _destination, Vector2 _exitPos, int _speed, float _layer = 0.5f, float _holdTime = 0.85f)
            : base(_graphic, _startPos, _destination, _exitPos, _speed,_layer, _holdTime)
        {
            scaleXY.Y = 1;
            // Centres the sprite vertically on its origin. The graphic name must be non-null,
            // because the sprite's height is read here.
            spriteOrigin.Y=sprite.Height/2;
            spriteAlpha = 0.4f;
        }

        /// <summary>
        /// Does not call base.Heartbeat, so only this copy of the movement, hold and removal steps
        /// runs each frame.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            x = MathHelper.Lerp(x, destination.X, speed * (float)gameTime.ElapsedGameTime.TotalSeconds);
            y = MathHelper.Lerp(y, destination.Y, speed * (float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Math.Round(x) == Math.Round(destination.X) && Math.Round(y) == Math.Round(destination.Y))
            {
                spriteAlpha = 1;

                // If something has set the scale below 1, it grows back to full height at one unit
                // per second.
                if (scaleXY.Y < 1)
                    scaleXY.Y += 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (counter < holdTime)
                {
                    counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    destination = exitPos;
                }
            }


            if (Math.Round(x) == Math.Round(exitPos.X) && Math.Round(y) == Math.Round(exitPos.Y))
            {
                Kill();
            }
        }
    }
}
