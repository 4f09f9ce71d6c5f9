/*
 * A ground enemy that walks slowly along blocks, turns round at walls and ledges, falls when
 * unsupported, kills a living player on contact, and is shoved by bullets and melee hits.
 * Heartbeat runs move and then updateCollision, and only while the game is in PLAY and the player
 * is ALIVE. updateCollision owns onGround and all vertical motion, and move acts only while
 * onGround is true. Both rewrite direction, which move turns into moveVelocity.X. The hit flash
 * runs separately, on the onBlink timer, through Blink.
 */
using System;

using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SuperPuzzlePlatformerDeluxe.zaltazo;

using zaltazo = SuperPuzzlePlatformerDeluxe.zaltazo;
using self = SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Skeleton : zaltazo.Thing
    {
        private int direction = 0;

        public Vector2 moveVelocity;

        public bool onGround = false;

        /// <summary>
        /// Grace count in update calls, refilled to 16 whenever support is found. A missing block
        /// below clears onGround only once this has reached zero, so short gaps do not start a
        /// fall.
        /// </summary>
        private float isLandedTimer = 0;
        /// <summary>
        /// Blink ticks left in the hit flash, one used per tick; a value of 6 gives three hit/walk
        /// alternations before the look is reset.
        /// </summary>
        public float isHitTimer = 0;

        public zaltazo.ACTimer onBlink = new zaltazo.ACTimer(90);

        public GraveBlock myGrave;

        zaltazo.Thing blockCollide;
        zaltazo.Thing cObject;

        /// <summary>
        /// The base is built at (0,0) and moved afterwards. Level.player must already exist, since
        /// the skeleton starts out facing the player's side.
        /// </summary>
        public Skeleton(int _x, int _y) : base(0, 0, null)
        {
            type = "skeleton";
            sprite = Main.content.Load<Texture2D>("Skeleton");
            
            width = 10;
            height = 12;
            spriteWidth = 16;
            spriteHeight = 16;
            spriteOrigin.X = 5;
            spriteOffset.X = -3;
            origin.Y = 6;
            spriteOffset.Y = 2;

            x = _x;
            y = _y;

            layer = 0.2f;

            if (Level.player.x > x)
            {
                direction = Global.RIGHT;
            }
            else
            {
                direction = Global.LEFT;
            }

            AddAnimation("walk", 20, 0, 1, 2, 3);
            AddAnimation("hit", 20, 4);

            onBlink.Elapsed += new zaltazo.TickEventHandler(Blink);

            currentAnim = "walk";
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                move(gameTime);
                updateCollision(gameTime);
            }
        }

        private void Blink(object sender, EventArgs e)
        {
            // spriteAlpha below 1 marks that the hit look is showing (hit animation, 82% alpha,
            // tilted one way). Each tick swaps it for the walk look tilted the other way, or back
            // again.
            if (isHitTimer > 0)
            {
                if (spriteAlpha < 1)
                {
                    currentAnim = "walk";
                    spriteAlpha = 1;
                    spriteRotation = -0.1f * (float)Math.PI;
                }
                else
                {
                    animIndex = 0;
                    currentAnim = "hit";
                    spriteAlpha = .82f;
                    spriteRotation = 0.1f * (float)Math.PI;
                }
                isHitTimer--;
            }
            else
            {
                // Once the ticks are used up, restore the upright, opaque walk look and disable
                // the timer so Blink stops firing.
                currentAnim = "walk";
                onBlink.Enabled = false;
                spriteAlpha = 1;
                spriteRotation = 0;
            }
        }

        private void move(GameTime gameTime)
        {
            if (onGround)
            {
                // moveVelocity.X is in pixels per 1/60 s, so the walking value 0.12 moves about 7
                // px per second at any frame rate.
                x += moveVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

                // Push-out from an overlapping block: when the vertical spans overlap, the block
                // edge the body sticks into decides where the body is placed and which way it then
                // faces.
                blockCollide = checkBlocks(position.X, position.Y);
                if (blockCollide != null)
                {
                    if (position.Y + height / 2 > blockCollide.position.Y &&
                        position.Y - height < blockCollide.position.Y + blockCollide.height)
                    {
                        // Stuck in the block's right edge: put the left edge (position.X - 5 for
                        // width 10) on that edge and face right, away from the block.
                        if (position.X - width / 2 < blockCollide.position.X + blockCollide.width &&
                            position.X + width / 2 > blockCollide.position.X + blockCollide.width)
                        {
                            position.X = blockCollide.position.X + blockCollide.width + width / 2;
                            moveVelocity.X = 0;
                            direction = Global.RIGHT;
                        }
                        if (position.X + width / 2 > blockCollide.position.X &&
                            position.X - width / 2 < blockCollide.position.X)
                        {
                            position.X = blockCollide.position.X - width / 2;
                            moveVelocity.X = 0;
                            direction = Global.LEFT;
                        }
                    }
                }

                // A second lookup by type Block corrects only the vertical position, when the body
                // overlaps the block's bottom or top edge.
                blockCollide = checkCollision("Block", position.X, position.Y) as Block;
                if (blockCollide != null)
                {
                    if (x + width / 2 > blockCollide.x || x - width / 2 < blockCollide.x + blockCollide.width)
                    {
                        if (y - height / 2 < blockCollide.y + blockCollide.height &&
                            y + height / 2 > blockCollide.y + blockCollide.height)
                        {
                            position.Y = blockCollide.position.Y - height / 2;
                        }
                        if (y + height / 2 > blockCollide.y && y - height / 2 < blockCollide.y)
                        {
                            y = blockCollide.y - height / 2;
                        }
                    }
                }

                // Velocity is rebuilt from direction at the end of every grounded step. This
                // overrides the zeroing above and limits knockback from updateCollision to a
                // single step.
                if (direction == Global.RIGHT)
                {
                    moveVelocity.X = 0.12f;
                    spriteEffect = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    moveVelocity.X = -0.12f;
                    spriteEffect = SpriteEffects.None;
                }
            }
        }

        public override void Kill()
        {
            // Effects spawn after base.Kill, from the last position: debris 4 px right of x, and
            // the explosion 16 px up and to the left.
            base.Kill();

            Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Debris((int)x + 4, (int)y, 10, 4, true));
            Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Debris((int)x + 4, (int)y, 100, 5, true));
            Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Debris((int)x + 4, (int)y, 190, 14, true));
            Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Debris((int)x + 4, (int)y, 280, 15, true));

            Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.RocketXplosion(x - 16, y - 16));
        }

        public virtual void updateCollision(GameTime gameTime)
        {
            zaltazo.Player pObject = checkCollisionPlayer(position.X, position.Y);
            if (pObject != null)
            {
                // Only an ALIVE player is killed, so Dying is not called again on a player who is
                // already dying.
                if (pObject.playerState == "ALIVE")
                {
                    pObject.Dying();
                }
            }

            cObject = checkBlocks(position.X, position.Y + 0.1f);
            if (cObject != null)
            {
                // On the landing transition only: dust 10 px to either side, plus +2 shake when
                // the player is not dead, the skeleton is below y 16 and shake is under 12, so the
                // shake tops out at 13.
                if (!onGround)
                {
                    onGround = true;

                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.DustEffect(position.X + 10, position.Y + 4));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.DustEffect(position.X - 10, position.Y + 4, 2));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16 && Global.SHAKEAMPLITUDE < 12)
                        Global.SHAKEAMPLITUDE += 2;
                }
                isLandedTimer = 16;
                // Rest on the block's top, except on invisible walls, which count as ground but do
                // not move the skeleton.
                if (cObject.tag != "InvisibleWall")
                    position.Y = cObject.position.Y - height;
            }
            else
            {
                if (isLandedTimer <= 0)
                {
                    onGround = false;
                }
                else
                {
                    isLandedTimer--;
                }
            }

            // The play-area bottom is ground regardless of blocks. The state is set directly here,
            // with no dust or shake.
            if(position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                onGround = true;
            }
            else
            {
                if (onGround)
                {
                    moveVelocity.Y = 160;
                }
                else
                {
                    // Falling, with moveVelocity.Y in pixels per second. Below the band just above
                    // the play area it gains 3 per 1/60 s, so 160 becomes about 340 after one
                    // second. Above that band it is held at 14.
                    position.Y += (float)(moveVelocity.Y * gameTime.ElapsedGameTime.TotalSeconds);

                    if (position.Y > (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height))
                        moveVelocity.Y += 3 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    else
                        moveVelocity.Y = 14;

                }
            }

            if (onGround)
            {
                // Ledge check: if there is no block 11 px ahead and 0.1 px below, and none 10 px
                // ahead at body height either, reverse. A block at body height is left to move's
                // push-out.
                if (direction == Global.LEFT)
                {
                    Block leftObject = checkBlocks(position.X - 1 - 10, position.Y + 0.1f);
                    if (leftObject == null)
                    {
                        if (checkBlocks(position.X - 10, position.Y) == null)
                        {
                            direction = Global.RIGHT;
                        }
                    }
                }
                else if (direction == Global.RIGHT)
                {
                    Block rightObject = checkBlocks(position.X + 1 + 10, position.Y + 0.1f);
                    if (rightObject == null)
                    {
                        if (checkBlocks(position.X + 10, position.Y) == null)
                        {
                            direction = Global.LEFT;
                        }
                    }
                }
            }

            Bullet bObject = checkCollision("Bullet", position.X, position.Y + 1) as Bullet;
            if (bObject != null)
            {
                // Adds a shove of 2 in the hit's direction, used up by the next grounded move.
                // Pushed along the walking direction, the skeleton travels 2.12 px that frame at
                // 60 fps, then walks at 0.12 again.
                moveVelocity.X += bObject.dir == Global.RIGHT ? 2 : -2;

                bObject.Kill();
            }

            MeleeDamage mObject = checkCollision("Melee", position.X, position.Y + 1) as MeleeDamage;
            if (mObject != null)
            {
                moveVelocity.X += mObject.dir == Global.RIGHT ? 2 : -2;

                mObject.Kill();
            }
        }
    }
}
