/*
 * A small cloud sprite effect. The constructor sets its 32x32 frames and a five-frame animation,
 * and nudges it 4 px toward its direction (left only for Global.LEFT, right for any other value)
 * and 2 px up. Init runs the base setup first and then adds four Particles at the sprite's centre.
 * Their third arguments are 0, 90, 180 and 270, each with a random offset of up to ±20 in steps of
 * 5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    //------------------------------------------------------
    // MushroomCloudSmall Thing class

    // handles the small mushroom cloud effect
    //------------------------------------------------------
    public class MushroomCloudSmall : SPPSpriteEffect
    {
        //-------------------------------------------------------------------
        // constructor
        //-------------------------------------------------------------------
        public MushroomCloudSmall(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {

            this.type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/MeleeEffects");
            spriteWidth = 32;
            spriteHeight = 32;
            isAnimated = true;
            layer = 0.09f;

            // The origin is offset 8 px from the frame's top-left corner, so the drawn image sits
            // up and left of position.
            spriteOrigin = new Vector2(8, 8);

            AddAnimation("Pwr1", 60, new[] { 6, 7, 8, 10, 11 });

            currentAnim = "Pwr1";

            // Any direction other than Global.LEFT, including the default 0, shifts the cloud
            // right.
            if (_direction == Global.LEFT) {
                position.X -= 4;
            } else {
                position.X += 4;
            }

            position.Y -= 2;
        }

        //------------------------------------------------------
        // Init function

        // called right after the constructor during initial creation
        //------------------------------------------------------
        public override void Init() {
            base.Init();

            // Uses spriteWidth / 2 (16) for both axes. The frame is square, so this is its centre.
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, global::zaltazo.AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 90 + global::zaltazo.AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 180 + global::zaltazo.AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
            Main.level.addThing(new Particle(x + spriteWidth / 2, y + spriteWidth / 2, 270 + global::zaltazo.AC.ChooseInt(new[] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
        }
    }
}
