/*
 * A bullet-impact effect that plays a short break-up animation from the bullet sheet and, once
 * initialised, throws four particles outward in a rough cross.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class BulletDestroy : SPPSpriteEffect
    {

        public BulletDestroy(float _x, float _y, int _direction = 0, SPPSpriteEffect.Animation _animation = SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects _effect = SPPSpriteEffect.Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Bullet");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.09f;

            // All four power animations use the same frames, so the bullet power only picks a
            // name; a power outside 1 to 4 sets no animation.
            AddAnimation("Pwr1", 80, new int[] { 25, 24, 21, 22, 23 });
            AddAnimation("Pwr2", 80, new int[] { 25, 24, 21, 22, 23 });
            AddAnimation("Pwr3", 80, new int[] { 25, 24, 21, 22, 23 });
            AddAnimation("Pwr4", 80, new int[] { 25, 24, 21, 22, 23 });

            // The power is read from the shared global at construction time, not passed in as a
            // parameter.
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

            // Shifts the effect 4 pixels left for Global.LEFT and 4 pixels right for any other
            // direction, then 2 pixels up.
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
            // Each particle starts at the sprite centre with speed 4. The base angles 0, 90, 180
            // and 270 each get a random offset of 0, 5, 10, 15 or 20 either way, so the second
            // particle may fly at anywhere from 70 to 110.
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, AC.ChooseInt(new int[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 90 + AC.ChooseInt(new int[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 180 + AC.ChooseInt(new int[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4f, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 270 + AC.ChooseInt(new int[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4f, 0, true));
        }
    }
}
