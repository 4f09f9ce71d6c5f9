/*
 * A menu-camera sprite that slides from a start point to a target at a fixed pace and removes
 * itself on arrival.
 */
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions
{
    class Swipe : Thing
    {
        /// <summary>
        /// Target point for the sprite centre, fixed at construction.
        /// </summary>
        Vector2 destination;

        public Swipe(int _x, int _y, int _targetX, int _targetY) : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Effects/SprikeTransition");
            x = _x;
            y = _y;
            // Draws centred on its position, so the start and target points are where the sprite's
            // centre travels.
            spriteOrigin = new Vector2(sprite.Width / 2, sprite.Height / 2);
            destination = new Vector2(_targetX, _targetY);
            camera = Global.CAMERAMENU;
            layer = 0.001f;
            
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Steps are 16 per 60th of a second horizontally and 15 vertically, clamped so a
            // target that is not on the step grid is reached rather than overshot.
            if (x < destination.X)
            {
                x = Math.Min(x + (16f * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60f, destination.X);
            }
            else if (x > destination.X)
            {
                x = Math.Max(x - (16f * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60f, destination.X);
            }

            // Each axis closes on its target independently, so a diagonal swipe finishes one axis
            // first. For example, from (0,0) to (320,150) at 60 frames a second, X arrives after
            // 20 frames and Y after 10.
            if (y < destination.Y)
            {
                y = Math.Min(y + (15f * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60f, destination.Y);
            }
            else if (y > destination.Y)
            {
                y = Math.Max(y - (15f * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60f, destination.Y);
            }

            // Removal uses Manhattan distance under 8; the clamped steps above always get there.
            if (Math.Abs(destination.X - x) + Math.Abs(destination.Y - y) < 8)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
