#define two

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BulletDestroyBig : SPPSpriteEffect
    {
        public BulletDestroyBig(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot,
            AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none,
            Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Bullet");
            spriteWidth = 32; spriteHeight = 32;
            isAnimated = true;
            layer = 0.09f;
            spriteOrigin = new Vector2(8, 8);
            AddAnimation("Pwr1", 60, 10, 7, 8, 9);
            AddAnimation("Pwr2", 60, 10, 7, 8, 9);
            AddAnimation("Pwr3", 60, 10, 7, 8, 9);
            AddAnimation("Pwr4", 60, 10, 7, 8, 9);
            if (Global.BULLET_POWER == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (Global.BULLET_POWER == 2)
            {
                currentAnim = "Pwr2";
            }
            else if (Global.BULLET_POWER == 3)
            {
                currentAnim = "Pwr3";
            }
            else if (Global.BULLET_POWER == 4)
            {
                currentAnim = "Pwr4";
            }

            if (_direction == Global.LEFT)
            {
                position.X -= 4;
            }
            else
            {
                position.X += 4;
            }
            position.Y -= 2;
        }

        public override void Init()
        {
            base.Init();
            Main.level.addThing(new Particle(x + spriteWidth/2, y + spriteWidth/2, AC.ChooseInt(0, 10, -10, 5, -5, 20, -20, 15, -15), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 90 + AC.ChooseInt(0, 10, -10, 5, -5, 20, -20, 15, -15), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 180 + AC.ChooseInt(0, 10, -10, 5, -5, 20, -20, 15, -15), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 270 + AC.ChooseInt(0, 10, -10, 5, -5, 20, -20, 15, -15), 4f, 0, true));
        }
    }
}
