/*
 * A cannon shot that travels horizontally at a fixed speed while bobbing on a sine wave. It kills
 * a living player on contact and bursts into a BulletCharge effect when it reaches an
 * InvisibleWall. Each fixed update during play leaves a blur trail. Movement happens in Heartbeat
 * and only while the player is alive and the game is in play, so otherwise the shot stops moving.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class SinCanonBall : Thing
    {
        private int dir;
        private Thing col;
        /// <summary>
        /// Horizontal speed in units per second; it is negated for leftward shots, so a LEFT ball
        /// moves at -30.
        /// </summary>
        private float velocity = 30;
        /// <summary>
        /// Wave phase; Heartbeat lowers it by 3 per second and multiplies it by 50 degrees, so the
        /// angle turns 150 degrees a second and one bob lasts 2.4 seconds.
        /// </summary>
        private float wave = 135F;

        public SinCanonBall(int _x, int _y, int _dir) : base()
        {
            sprite = Main.content.Load<Texture2D>("RedBullets");

            layer = 0.1991F;

            position.X = _x;
            position.Y = _y;

            spriteWidth = 16;
            spriteHeight = 16;

            height = 6;
            width = 6;

            origin = new Vector2(5, 5);
            spriteOrigin = new Vector2(-5, -5);

            AddAnimation("fireball", 30, new int[] { 0, 1 });
            currentAnim = "fireball";

            dir = _dir;
            if (dir == Global.LEFT)
            {
                velocity *= -1F;
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (Global.GAMESTATE == "PLAY")
            {
                Main.level.addThing(new fxBlur(this, 0.09F, position.X - origin.X,
                                                position.Y - origin.Y, 1F,
                                                0.20F));
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            Player p = checkCollisionPlayer(position.X, position.Y);

            if (p != null)
            {
                // Only a player in the ALIVE state is killed, so a player already dying is not hit
                // again.
                if (p.playerState == "ALIVE")
                {
                    p.Dying();
                }
            }

            col = checkCollision("InvisibleWall", x, y);

            // The ball removes itself and spawns the burst at its current coordinates.
            if (col != null)
            {
                Main.level.removeThing(this);
                Main.level.addThing(new BulletCharge(x,y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
            }
 
            if (Global.PLAYERSTATE == "ALIVE" && Global.GAMESTATE == "PLAY")
            {
                wave -= 1 * (float)(gameTime.ElapsedGameTime.TotalSeconds)*3;
                // Example: at the start wave is 135, which gives 6750 degrees, or 270 modulo 360,
                // so sin is -1 and yStep is -0.7. Scaled by elapsed seconds times 60, that is -0.7
                // units per 1/60 second.
                float yStep = (float)(Math.Sin(wave * 50 * (Math.PI / 180)) * 0.7F);
                y += yStep * (float)(gameTime.ElapsedGameTime.TotalSeconds) * 60;

                position.X += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }
}
