/*
 * A lava bubble flickers between two frames for 1.2 seconds of play, then switches to the fireball
 * sheet and flies up under gravity. It stops when it falls back below its starting height. Init
 * records that height, so the position must be set before Init runs. Nothing advances outside the
 * PLAY state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// A bubble in the lava that flickers for 1.2 seconds, then leaps out as a fireball about 100
    /// px high and falls back in, where it ends. The fireball sets the player on fire.
    /// </summary>
    class FireballSpawner : SPPSpriteEffect
    {
        private float timer;
        private bool launched;
        private float startY;
        /// <summary>
        /// Upward speed in px per 60 Hz frame. With gravity 0.15 the rise is 5.5²/(2·0.15) ≈ 101
        /// px, reached after about 37 frames.
        /// </summary>
        private float velocityY = -5.5f;
        private float gravity = 0.15f;

        public FireballSpawner(int x, int y, int direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(x, y, direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            sprite = Main.content.Load<Texture2D>("FireballSpawner");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 12;
            height = 12;
            layer = 0.198f;
        }

        public override void Init()
        {
            base.Init();
            // Callers place the spawner before adding it.
            startY = position.Y;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PLAY")
            {
                return;
            }
            // Converts elapsed time to 60 Hz frames, so a 1/60 s step counts as 1 and the
            // per-frame speed and gravity hold at other frame rates.
            float frames = (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Truncating timer*8 mod 2 flips the frame every 0.125 s.
            spriteIndex = (int)(timer * 8) % 2;
            if (!launched)
            {
                if (timer > 1.2f)
                {
                    launched = true;
                    sprite = Main.content.Load<Texture2D>("Fireball");
                }
                return;
            }

            velocityY += gravity * frames;
            position.Y += velocityY * frames;

            Player p = checkCollisionPlayer(position.X, position.Y);
            if (p != null && p.playerState == "ALIVE")
            {
                p.onFire = true;
                p.Dying();
            }

            // Requiring a fall ends it only once it passes its start height on the way down.
            if (velocityY > 0 && position.Y > startY)
            {
                Kill();
            }
        }
    }
}
