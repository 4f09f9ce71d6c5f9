#define two

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class Debris : Thing
    {
        private float angle = 90;
        private float speed = 1.25f;
        Vector2 velocity = new Vector2(0, 0);
        int counter;
        protected float killTime = 13;
        bool isCollidable = true;
        Thing cBlock;
        int floor = 252;
        protected float weight = 0.05f;
        float terminalVelocity = 3;
        protected float bounceAmount = 0.7f;
        public Debris(int _x, int _y, float _angle, int _spriteIndex, bool _collidable = true)
            : base()
        {
            sprite = Main.content.Load<Texture2D>("DebrisBlocks");
            spriteWidth = 8; spriteHeight = 8;
            width = 4; height = 4;
            x = _x;
            y = _y;
            layer = 0.489f;
            origin.X = 4;
            origin.Y = 4;
            spriteOffset.X = 0;
            spriteOffset.Y = 0;
            spriteIndex = _spriteIndex;
            AddAnimation("normal", 24, new int[]{_spriteIndex});
            AddAnimation("blink", 24, new int[] {64, _spriteIndex });

            currentAnim = "normal";
            isCollidable = _collidable;
            angle = _angle;
        }
        public override void Init()
        {
            base.Init();
            velocity.X += (float)Math.Cos(MathHelper.ToRadians(angle)) * speed * 2;
            velocity.Y += (float)Math.Sin(MathHelper.ToRadians(angle)) * speed * 2;
        }
        private void applyFriction()
        {
            velocity.X *= 0.98f;
            velocity.Y *= 0.98f;
        }
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                killTime -= 0.06666667f;
                applyFriction();
                if (isCollidable)
                {
                    cBlock = checkCollision("Block", x, y + 0.1f);
                    if (cBlock != null)
                    {
                        velocity.Y *= -bounceAmount;
                        y = cBlock.y - height;
                    }
                    else if (velocity.Y < terminalVelocity)
                    {
                        velocity.Y += weight;
                    }
                    cBlock = checkCollision("Block", x + 1.1f, y);
                    if (cBlock != null)
                    {
                        velocity.X *= -bounceAmount;
                        x = cBlock.x - width - 1;
                    }
                    cBlock = checkCollision("Block", x - 1.1f, y);
                    if (cBlock != null)
                    {
                        velocity.X *= -bounceAmount;
                        x = cBlock.x + cBlock.width + width;
                    }
                }
                else
                {
                    if (velocity.Y < terminalVelocity)
                    {
                        velocity.Y += weight;
                    }
                }
                if (Math.Abs(velocity.X) < 0.0151f && velocity.X > 0)
                {
                    velocity.X = 0;
                    spriteRotation = (float)Math.Ceiling(spriteRotation / 90) * 90; 
                }
                else
                {
                    spriteRotation += velocity.X / 10;
                }
                if (Math.Abs(velocity.Y) < 0.0151f && velocity.Y > 0)
                {
                    velocity.Y = 0;
                    spriteRotation = (float)Math.Ceiling(spriteRotation / 90) * 90;
                }
                else
                {
                    spriteRotation += velocity.Y / 10;
                }
                position.Y += velocity.Y;
                position.X += velocity.X;
                if (killTime <= 0)
                {
                    Kill();
                }
                if (killTime < 3)
                {
                    currentAnim = "blink";
                }
            }
        }
    }
}
