using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Burst at the far end of a laser beam, where it meets a block or a wall or runs out. The
    /// enemy flag (set by LaserBlock, clear for the player's LaserGun) tints it red.
    /// </summary>
    public class LaserDestroy : SPPSpriteEffect
    {
        public LaserDestroy(float _x, float _y, int _direction = 0, bool _enemy = false, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Bullet");
            spriteWidth = 16;
            spriteHeight = 16;
            isAnimated = true;

            layer = 0.09f;

            AddAnimation("burst", 80, new int[] { 25, 24, 21, 22, 23 });
            currentAnim = "burst";

            if (_enemy)
            {
                g = 80;
                b = 80;
            }
        }
    }
}
