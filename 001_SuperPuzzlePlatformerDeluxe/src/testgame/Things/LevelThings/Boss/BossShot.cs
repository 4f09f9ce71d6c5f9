/*
 * Moves a boss orb in a straight line at a fixed angle and speed on each fixed update while the
 * game state is "PLAY". It plays its shot sound when added to the level. Each step it checks for a
 * living player, which it kills, and then for the horizontal arena bounds and for blocks. In any
 * of these cases it removes itself and spawns a RocketXplosion 8 pixels up and left of its
 * position. A touching Bullet destroys both the bullet and the orb, and on every other step the
 * orb leaves a fading blur trail.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss {
    class BossShot : Thing {

        /// <summary>
        /// Heading in degrees, converted at the point of use. Since y grows downward, 90 moves
        /// straight down.
        /// </summary>
        float angle = 90;
        float speed;

        /// <summary>
        /// Counts fixed updates only so the trail can be spawned on even steps.
        /// </summary>
        int counter = 0;


        SoundEffect shootSFX;
        Block col;
        Block col2;

        /// <summary>
        /// The speed is in pixels per fixed update. With the default 0.75, an orb at angle 0 gains
        /// 0.75 on x each step.
        /// </summary>
        public BossShot(int _x, int _y, float _angle, float _speed = 0.75f) : base(0, 0, null, 0, 0) {

            sprite = Main.content.Load<Texture2D>("Effects/BossOrb");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 8;
            height = 8;
            x = _x;
            y = _y;
            layer = 0.189f;
            spriteOrigin.X = -4;
            spriteOrigin.Y = -4;
            spriteOffset.X = -4;
            spriteOffset.Y = -4;
            AddAnimation("Idle", 60, new int[] { 0, 1, 8, 9 });
            currentAnim = "Idle";
            angle = _angle;
            speed = _speed;
            shootSFX = Main.content.Load<SoundEffect>("audio/shoot_p4");
        }

        public override void Init()
        {
            base.Init();
            // Playing the sound in Init rather than in the constructor ties it to the moment the
            // orb enters the level.
            shootSFX.Play(Global.sfxVolume, 0.0f, 0.0f);
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (Global.GAMESTATE == "PLAY")
            {
                Player p = checkCollisionPlayer(position.X, position.Y);
                if (p != null)
                {
                    if (p.playerState == "ALIVE")
                    {
                        p.Dying();
                        Main.level.removeThing(this);

                        Main.level.addThing(new RocketXplosion(x - 8, y - 8, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    }
                }

                // The blur starts 0.3 fainter than the orb and is clamped at 0. For example, alpha
                // 0.35 gives a 0.05 blur, and trails stop once the orb's alpha drops to 0.1 or
                // below.
                if ((counter % 2 == 0) && (spriteAlpha > 0.1f)) {
                    Main.level.addThing(new fxBlur(this, 0.2f, x, y, 0.75f, Math.Max((spriteAlpha - 0.3f),0)));
                }
                counter++;

                // Hard-coded left and right limits of the boss arena: the orb is removed outside x
                // 90 to 214.
                if ((x > 214) || (x < 90))
                {
                    Main.level.removeThing(this);

                    Main.level.addThing(new RocketXplosion(x - 8, y - 8, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }

                col = checkBlocks(x, y);
                if (col != null) {
                    Main.level.removeThing(this);
                    Main.level.addThing(new RocketXplosion(x - 8, y - 8, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }

                if (checkCollision("Bullet", position.X, position.Y) is Bullet b)
                {
                    b.Kill();
                    Kill();

                }

                // Cosine drives x and sine drives y. At angle 180 and speed 0.75, x drops by 0.75
                // and y is unchanged.
                x += (float)Math.Cos(MathHelper.ToRadians(angle)) * speed;
                y += (float)Math.Sin(MathHelper.ToRadians(angle)) * speed;

            }

        }
    }
}
