/*
 * Shows a melee hit sprite whose animation and starting frame are picked from Global.BULLET_POWER
 * at construction time. A Global.specialDepth above a tiny threshold moves it onto the menu camera
 * at that depth.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class PunchEffect : SPPSpriteEffect
    {
        #region Constructors

        public PunchEffect(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";

            sprite = Main.content.Load<Texture2D>("Effects/MeleeEffects");
            spriteWidth = 16;
            spriteHeight = 16;

            isAnimated = true;

            layer = 0.09f; //on top of everything

            // The 0.000001 threshold treats zero and near-zero depths as "no special depth".
            if (Global.specialDepth > 0.000001)
            {
                layer = Global.specialDepth;
                camera = Global.CAMERAMENU;
            }

            

            // Pwr1, Pwr2 and Pwr4 share frames 0 and 1, while Pwr3 uses frames 3 and 4 from the
            // larger cell size set below.
            AddAnimation("Pwr1", 60, new int[] {0, 1});

            AddAnimation("Pwr2", 60, new int[] { 0, 1 });

            AddAnimation("Pwr3", 60, new int[] { 3, 4});

            AddAnimation("Pwr4", 60, new int[] { 0, 1 });

            // For any power outside 1 to 4, no animation is chosen here, and the values set by the
            // base constructor remain.
            if (Global.BULLET_POWER == 1)
            {
                currentAnim = "Pwr1";
                spriteIndex = 1;
            }
            else if (Global.BULLET_POWER == 2)
            {
                currentAnim = "Pwr2";
                spriteIndex = 1;
            }
            else if (Global.BULLET_POWER == 3)
            {
                // A 32×32 cell shifted by −8, −8 keeps its centre at 8, 8, the same centre as a
                // 16×16 cell.
                spriteWidth = 32;
                spriteHeight = 32;
                spriteOffset.X = -8;
                spriteOffset.Y = -8;

                currentAnim = "Pwr3";
                spriteIndex = 4;
            }
            else if (Global.BULLET_POWER == 4)
            {
                currentAnim = "Pwr4";
                spriteIndex = 4;
            }
        }
        #endregion Constructors
    }
}
