using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Explosion of a rocket, a shot or a destroyed enemy: a 32 px blast from the melee effects
    /// sheet that throws four particles. It does no damage itself.
    /// </summary>
    public class RocketXplosion : SPPSpriteEffect
    {
        public RocketXplosion(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/MeleeEffects");
            spriteWidth = 32;
            spriteHeight = 32;
            isAnimated = true;
            layer = 0.09f;

            AddAnimation("boom", 60, new[] { 6, 7, 8, 9, 10, 11 });
            currentAnim = "boom";
        }

        public override void Init()
        {
            base.Init();

            // The same four-way particle burst as the other blasts, from the frame's centre.
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 90 + AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 180 + AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 270 + AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
        }
    }
}
