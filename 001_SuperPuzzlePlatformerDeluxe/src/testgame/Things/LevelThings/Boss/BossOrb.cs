using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss
{
    /// <summary>
    /// One of the three orbs circling the boss head in phase one. Bullets that hit a shown orb
    /// take their power off the boss's health; BossHead zeroes an orb's health at each quarter
    /// lost, and the orb then bursts and sends the head into hiding. Touching a shown orb kills
    /// the player.
    /// </summary>
    class BossOrb : Thing
    {
        private BossHead owner;

        /// <summary>
        /// Angle around the head in radians; the three orbs start 2 apart.
        /// </summary>
        private float angle;
        private float distance = 1;

        public bool alive = true;
        public float rotateSpeed = 0.025f;
        /// <summary>
        /// The orbs start hidden inside the head; BossHead shows them and spreads them out.
        /// </summary>
        public float targetAlpha;
        public int targetDistance = 1;
        /// <summary>
        /// A quarter of the boss's health; only BossHead changes it.
        /// </summary>
        public int health = 25;

        public BossOrb(BossHead _owner, float _angle, int _index) : base(0, 0)
        {
            owner = _owner;
            angle = _angle;

            sprite = Main.content.Load<Texture2D>("Effects/BossOrb");
            spriteWidth = 16;
            spriteHeight = 16;
            // A 12 by 12 box centred on position, with the frame centred there too.
            width = 12;
            height = 12;
            origin.X = 8;
            origin.Y = 8;
            spriteOrigin.X = 6;
            spriteOrigin.Y = 6;
            spriteOffset.X = 6;
            spriteOffset.Y = 6;
            layer = 0.34f;
            spriteAlpha = 0;

            // Each orb pulses between its own pair of frames: 2-3, 4-5 and 6-7.
            AddAnimation("Idle", 60, new int[] { _index * 2, _index * 2 + 1 });
            currentAnim = "Idle";

            Circle();
        }

        /// <summary>
        /// Places the orb on its circle around the middle of the head's 64 by 64 frame.
        /// </summary>
        private void Circle()
        {
            x = owner.x + 32 + (float)Math.Cos(angle) * distance;
            y = owner.y + 32 + (float)Math.Sin(angle) * distance;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (Global.GAMESTATE == "PLAY")
            {
                angle += rotateSpeed;
                distance = MathHelper.Lerp(distance, targetDistance, 0.05f);
                spriteAlpha = MathHelper.Lerp(spriteAlpha, targetAlpha, 0.05f);
                Circle();

                if (health <= 0)
                {
                    alive = false;
                    Main.level.addThing(new RocketXplosion(x - 8, y - 8));
                    // Losing an orb sends the head into hiding; after the last one the head is
                    // already dying.
                    if (owner.state == "PHASEONE")
                    {
                        owner.state = "HIDE";
                    }
                    Main.level.removeThing(this);
                    return;
                }

                // Only a shown orb can be hit or hurt.
                if (spriteAlpha > 0.5f)
                {
                    Bullet bullet = checkCollision("Bullet", x, y) as Bullet;
                    if (bullet != null && !bullet.dead)
                    {
                        bullet.dead = true;
                        bullet.Kill();
                        BossHead.bossHealth -= bullet.power;
                    }

                    Player p = checkCollisionPlayer(x, y);
                    if (p != null && p.playerState == "ALIVE")
                    {
                        p.Dying();
                    }
                }
            }
        }
    }
}
