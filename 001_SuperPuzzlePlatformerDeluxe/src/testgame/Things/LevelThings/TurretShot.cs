using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Shot fired along a straight line by a TurretBlock when it is hit, and thrown out four ways
    /// by an exploding Robot. It kills a live player on contact, bursts on an invisible wall and
    /// is dropped off screen. Blocks do not stop it.
    /// </summary>
    class TurretShot : Thing
    {
        /// <summary>
        /// Degrees: 0 is right and 90 is down on screen, as for BossShot.
        /// </summary>
        private float angle;
        /// <summary>
        /// Pixels per 60 Hz step.
        /// </summary>
        private float speed = 1.5f;

        public TurretShot(int _x, int _y, float _angle) : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("RedBullets");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 6;
            height = 6;
            x = _x;
            y = _y;
            layer = 0.1991f;

            origin = new Vector2(5, 5);
            spriteOrigin = new Vector2(-5, -5);

            AddAnimation("shot", 30, new int[] { 2, 3 });
            currentAnim = "shot";

            angle = _angle;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (Global.GAMESTATE == "PLAY")
            {
                Main.level.addThing(new fxBlur(this, 0.09f, position.X - origin.X, position.Y - origin.Y, 1f, 0.2f));

                x += (float)Math.Cos(MathHelper.ToRadians(angle)) * speed;
                y += (float)Math.Sin(MathHelper.ToRadians(angle)) * speed;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            Player p = checkCollisionPlayer(position.X, position.Y);
            if (p != null && p.playerState == "ALIVE")
            {
                p.Dying();
            }

            if (checkCollision("InvisibleWall", x, y) != null)
            {
                Main.level.removeThing(this);
                Main.level.addThing(new BulletCharge(x, y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
            }
            // The arena walls stand only at the sides, so a shot going up or down is dropped once
            // it is off the screen.
            else if (y < -64 || y > Main.gameHeight / 2 + 64)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
