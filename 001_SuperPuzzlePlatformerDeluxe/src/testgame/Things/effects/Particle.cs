/*
 * A short-lived square fleck, 1 to 3 pixels wide, flies from a point at a given angle, slows,
 * fades and is removed. Heartbeat counts down killTimer and lowers alpha and speed, then moves the
 * fleck and, if collide is set, bounces it off blocks. The timer runs ten times faster than real
 * time, so the default of 4 lasts 0.4 seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class Particle : Thing
    {
        protected float speed = 3;
        protected float angle;
        protected float killTimer;
        protected int frame;
        private bool collide;

        public Particle(float _x, float _y, float _angle, float _killTimer = 4, int _frame = 0, bool _collide = true)
        {
            int psize = AC.ChooseInt(new[] { 1, 2, 3 });

            sprite = Main.content.Load<Texture2D>("Effects/Particles");
            width = psize; height = psize; spriteWidth = psize; spriteHeight = psize; spriteOrigin.X = spriteWidth / 2; spriteOrigin.Y = spriteHeight / 2;
            
            layer = 0.199f;
            // A nonzero Global.specialDepth overrides the default depth.
            if (Global.specialDepth > 0.000001f) layer = Global.specialDepth;
            
            position.X = _x;
            position.Y = _y;

            // Converts degrees to radians. With sin for x and cos for y, 0 degrees moves toward
            // positive y, 90 toward positive x, and 180 toward negative y.
            angle = _angle * 0.017453f;
            killTimer = _killTimer;
            frame = _frame;
            collide = _collide;
            AddAnimation("default", 0, new[] { frame });
        }

        private void updateMovement(GameTime gameTime)
        {
            x += (float)Math.Sin(angle) * speed * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            y += (float)Math.Cos(angle) * speed * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            
            spriteRotation = -angle;
        }

        protected virtual void collisionCheck()
        {
            if (collide)
            {
                Block aBlock = checkBlocks(x, y);
                if (aBlock != null)
                {
                    // Negating speed sends the particle back along its own line; it is not
                    // reflected off the block's surface.
                    speed *= -1;
                }
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            killTimer -= 10 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (killTimer <= 0) Main.level.removeThing(this);
            spriteAlpha -= 2.5f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Speed is multiplied by 0.9 for each sixtieth of a second elapsed, so it loses 10%
            // per frame at 60 fps and 19% per frame at 30 fps.
            speed *= (float)Math.Pow(0.9f, (float)gameTime.ElapsedGameTime.TotalSeconds * 60);
            updateMovement(gameTime);
            collisionCheck();
        }
    }
}
