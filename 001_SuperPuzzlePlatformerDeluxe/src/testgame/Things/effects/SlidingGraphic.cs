/*
 * Moves a menu-camera sprite from a start point toward a destination, waits there for a hold time,
 * then sends it on to an exit point and kills it when it arrives. Heartbeat eases the position
 * each frame and swaps the target to exitPos once the hold counter runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    internal class SlidingGraphic : zaltazo.Thing
    {
        protected Vector2 startPos;
        protected Vector2 destination;
        protected Vector2 exitPos;

        /// <summary>
        /// This is the lerp rate per second. If speed times elapsed seconds goes above 1, Lerp
        /// carries the position past the target.
        /// </summary>
        protected int speed;

        protected float holdTime;
        protected float counter = 0;

        public SlidingGraphic(string _graphic, Vector2 _startPos, Vector2 _destination, Vector2 _exitPos, int _speed, float _layer = 0.5f, float _holdTime = 0.85f)
            : base(0,0)
        {
            camera = zaltazo.Global.CAMERAMENU;
            
            // A null name skips loading and leaves sprite unchanged.
            if (_graphic != null)
            {
                sprite = Main.content.Load<Texture2D>(_graphic);
            }

            startPos = _startPos;
            destination = _destination;
            exitPos = _exitPos;

            speed = _speed;

            layer = _layer;
            holdTime=_holdTime;

            x = startPos.X;
            y = startPos.Y;
        }
        
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            x = MathHelper.Lerp(x, destination.X, speed * (float)gameTime.ElapsedGameTime.TotalSeconds);
            y = MathHelper.Lerp(y, destination.Y, speed * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // Arrival compares positions rounded to whole pixels, so 99.6 against a destination of
            // 100 counts as arrived.
            if (Math.Round(x) == Math.Round(destination.X) && Math.Round(y) == Math.Round(destination.Y))
            {
                if (counter < holdTime)
                {
                    counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    destination = exitPos;
                }
            }

            // Rounded comparison with exitPos, like the check above; removal happens once the
            // lerp is near that point.
            if (Math.Round(x) == Math.Round(exitPos.X) && Math.Round(y) == Math.Round(exitPos.Y))
            {
                // This check runs every frame regardless of the hold. If exitPos rounds to the
                // same point as destination, the graphic is removed as soon as it arrives.
                Kill();
            }
        }
    }
}
