#define two

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class SmokeEffectB : SPPSpriteEffect
    {
        public SmokeEffectB(float _x, float _y, int _direction = 0, Animation _animation = Animation.none,
            AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none,
            Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Effects/Smoke");
            if (Global.currentLevel == 5)
            {
                sprite = Main.content.Load<Texture2D>("Effects/SnowSmoke");
            }
            spriteWidth = 16; spriteHeight = 16;
            spriteOrigin.X = 6; spriteOrigin.Y = 6;
            spriteAlpha = 1;
            width = 12; height = 12;
            isAnimated = true;
            layer = 0.1f;
            killTime = 0.27f;
            switch (AC.ChooseInt(0, 1, 2, 3))
            {
                case 0: AddAnimation("default", 30, 0, 1, 2, 3); break;
                case 1: AddAnimation("default", 30, 1, 2, 3, 0); break;
                case 2: AddAnimation("default", 30, 2, 3, 0, 1); break;
                case 3: AddAnimation("default", 30, 3, 0, 1, 2); break;
            }
            currentAnim = "default";
            angle = _direction * 0.017453f;

            x -= 2;
            y -= 2;

            scale = AC.ChooseInt(2, 3, 1) * 0.11f;
        }
        protected float angle;
        protected float speedHor = 0.5f;
        protected float speedVer = 0.5f;
        int hit = 0;
        Block blockCollide;
        public float killTime;
        void updateMovement()
        {
        }
        protected virtual void collisionCheck(GameTime gameTime)
        {
            x += (float)Math.Sin(angle) * speedHor;
            if (hit < 4)
            {
                blockCollide = checkBlocks(position.X, position.Y);
                if (blockCollide != null && position.Y + height / 2 > blockCollide.position.Y && position.Y - height < blockCollide.position.Y + blockCollide.height)
                {
                    if (position.X - width / 2 < blockCollide.position.X + blockCollide.width && position.X + width / 2 > blockCollide.position.X + blockCollide.width)
                    {
                        position.X = blockCollide.position.X + blockCollide.width + width/2;
                        speedHor *= -0.9f;
                        hit++;
                    }
                    if (position.X + width / 2 > blockCollide.position.X && position.X - width / 2  < blockCollide.position.X)
                    {
                        position.X = blockCollide.position.X - width / 2;
                        speedHor *= -0.9f;
                        hit++;
                    }
                }
                y += (float)Math.Cos(angle) * speedVer;
                blockCollide = checkBlocks(position.X, position.Y);
                if (blockCollide != null && position.X + width / 2 > blockCollide.position.X && position.X - width / 2 < blockCollide.position.X + blockCollide.width)
                {
                    if (position.Y + height / 2 > blockCollide.position.Y && position.Y - height / 2 < blockCollide.position.Y)
                    {
                        position.Y = blockCollide.position.Y - height / 2;
                        speedVer *= -0.9f;
                        hit++;
                    }
                    if (position.Y - height / 2 < blockCollide.position.Y + blockCollide.height && position.Y + height / 2 > blockCollide.position.Y + blockCollide.height)
                    {
                        position.Y = blockCollide.position.Y + blockCollide.height + height / 2;
                        speedVer *= -0.9f;
                        hit++;
                    }
                }
            }
            else
            {
                layer = 0.4f;
            }
        }
        public override void FixedUpdate(GameTime gameTime)
        {
            killTime -= 16.66666668f * 0.001f;
            if (killTime > 0)
            {
                scale += 0.08f;
                speedHor *= 0.9995f;
                speedVer *= 0.9995f;
            }
            else
            {
                scale -= 0.02f;
                speedHor *= 0.98f;
                speedVer *= 0.98f;
            }
            updateMovement();
            collisionCheck(gameTime);
            if (scale < 0.1)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
