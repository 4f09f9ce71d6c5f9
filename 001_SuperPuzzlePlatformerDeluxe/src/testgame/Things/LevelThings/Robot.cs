/*
 * Drives a robot enemy that walks back and forth on blocks, turns at walls and ledges, and
 * explodes once it is provoked. Each frame Heartbeat runs move for horizontal motion and wall
 * handling, then updateCollision for ground detection, gravity, edge turning and hits from the
 * player, bullets and melee. Any of these can set the agro flag. Once agro, the robot stops, and
 * after 1.5 seconds on the ground Boom spawns the blast effects, hurts or detonates the eight
 * surrounding blocks and calls Kill. The onBlink timer runs Blink, which shows a flashing hit pose
 * while isHitTimer is above zero.
 */
using System;

using Microsoft.Xna;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Robot : Thing
    {
        private int direction;
        public Vector2 moveVelocity;
        private float speed = 120;
        public bool onGround;
        /// <summary>
        /// Runs Blink on each tick; Blink disables it again once isHitTimer reaches zero.
        /// </summary>
        public ACTimer onBlink = new ACTimer(90);
        /// <summary>
        /// Frames of grace after losing block contact during which onGround stays true; it is reset
        /// to 16 on every grounded frame.
        /// </summary>
        private float isLandedTimer;
        public float isHitTimer;
        public GraveBlock myGrave;
        /// <summary>
        /// Set by player contact, bullets, melee hits or a block crossing the robot's top; nothing
        /// in this class resets it to false.
        /// </summary>
        private bool agro;
        private float agroTimer;
        /// <summary>
        /// Seconds spent on the ground while agro; Heartbeat calls Boom once this passes 1.5.
        /// </summary>
        private float ohMyGadImGoingToExplodeTimer;

        /// <summary>
        /// Guards Boom so the blast runs once even if Heartbeat or other callers reach it again.
        /// </summary>
        private bool exploded;
        /// <summary>
        /// The eight neighbouring blocks one tile away, looked up only during Boom.
        /// </summary>
        private Block left, right, up, down, upleft, upright, downleft, downright;
        private Thing blockCollide;

        private Thing cObject;

        public Robot(int _x, int _y)
            : base()
        {
            type = "robot";
            sprite = Main.content.Load<Texture2D>("Robot");
            width = 10;
            height = 12;

            spriteWidth = 16;
            spriteHeight = 24;
            spriteOrigin.X = spriteWidth / 2 - 3;
            spriteOffset.X = -3;

            origin.Y = 6;
            spriteOffset.Y = -6;

            x = _x;
            y = _y;
            layer = 0.2f;

            // Faces the robot toward the player's position at spawn; an equal x counts as left.
            if (Level.player.x > x)
                direction = Global.RIGHT;
            else
                direction = Global.LEFT;

            AddAnimation("walk", 24, 0, 1, 2, 3);
            AddAnimation("run", 48, 4, 5, 6, 7);
            AddAnimation("hit", 20, 4);

            onBlink.Elapsed += new TickEventHandler(Blink);
            currentAnim = "walk";
        }

        public override void Added(Level lev)
        {
            base.Added(lev);
        }

        /// <summary>
        /// Nothing moves or counts down unless the game is in PLAY and the player is ALIVE, so the
        /// explosion countdown pauses at other times.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                move(gameTime);
                updateCollision(gameTime);

                if (agro)
                {
                    currentAnim = "run";
                    // The countdown only advances on the ground, so a robot that is provoked in
                    // mid-air counts only its time after landing.
                    if (onGround)
                        ohMyGadImGoingToExplodeTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // A speed of zero cancels move's horizontal displacement, because x changes by
                    // moveVelocity.X times speed, so a provoked robot plays its run animation
                    // while standing still.
                    speed = 0;
                    if (ohMyGadImGoingToExplodeTimer > 1.5f)
                        Boom();
                }

                // Falling more than 114 pixels below the play area's vertical offset also
                // detonates the robot, whether or not it is agro.
                if (y > Global.PLAY_AREA_OFFSET_Y + 108 + 6)
                    Boom();
            }
        }

        /// <summary>
        /// Public so other objects can detonate the robot; the exploded flag makes every later call
        /// do nothing.
        /// </summary>
        public void Boom()
        {
            if (!exploded)
            {
                exploded = true;
                // The cap is checked before adding, so the shake can overshoot 12: an amplitude of
                // 11 becomes 19.
                if (Global.SHAKEAMPLITUDE < 12)
                    Global.SHAKEAMPLITUDE += 8;
                Main.level.addThing(new ScreenFlash());
                // explosion
                Main.level.addThing(new TurretShot((int)x - 8, (int)y - 2, 45));
                Main.level.addThing(new TurretShot((int)x - 8, (int)y - 2, 135));
                Main.level.addThing(new TurretShot((int)x - 8, (int)y - 2, 225));
                Main.level.addThing(new TurretShot((int)x - 8, (int)y - 2, 315));
                // Kill runs before the TNT blast and flares are added, so its debris and rocket
                // explosion are spawned first; x and y are still read afterwards for the remaining
                // effects and block lookups.
                Kill();
                TNTxplostion explosion = new TNTxplostion((int)x - 18, (int)y - 18);
                Main.level.addThing(explosion);
                // Each flare's angle is its base plus -30, 0 or +30 chosen at random, so this
                // second flare gets 230, 260 or 290.
                Main.level.addThing(new FlareEffectBounce((int)x - 4, (int)y - 8, 150 + AC.ChooseInt(-30, 0, 30)));
                Main.level.addThing(new FlareEffectBounce((int)x - 4, (int)y - 8, 260 + AC.ChooseInt(-30, 0, 30)));
                Main.level.addThing(new FlareEffectBounce((int)x - 4, (int)y - 8, 370 + AC.ChooseInt(-30, 0, 30)));
                explosion.checkOtherTNT();

                // Each neighbour is looked up at the robot's position plus or minus
                // Global.TILE_WIDTH on each axis. A block tagged "TNT" is cast to TNT and
                // detonated, and any other block takes a Hurt.
                left = checkBlocks(x - Global.TILE_WIDTH, y);
                if (left != null)
                {
                    if (left.tag != "TNT")
                        left.Hurt();
                    else
                        ((TNT)left).Boom();
                }
                right = checkBlocks(x + Global.TILE_WIDTH, y);
                if (right != null)
                {
                    if (right.tag != "TNT")
                        right.Hurt();
                    else
                        ((TNT)right).Boom();
                }
                up = checkBlocks(x, y - Global.TILE_WIDTH);
                if (up != null)
                {
                    if (up.tag != "TNT")
                        up.Hurt();
                    else
                        ((TNT)up).Boom();
                }
                down = checkBlocks(x, y + Global.TILE_WIDTH);
                if (down != null)
                {
                    if (down.tag != "TNT")
                        down.Hurt();
                    else
                        ((TNT)down).Boom();
                }
                upleft = checkBlocks(x - Global.TILE_WIDTH, y - Global.TILE_WIDTH);
                if (upleft != null)
                {
                    if (upleft.tag != "TNT")
                        upleft.Hurt();
                    else
                        ((TNT)upleft).Boom();
                }
                upright = checkBlocks(x + Global.TILE_WIDTH, y - Global.TILE_WIDTH);
                if (upright != null)
                {
                    if (upright.tag != "TNT")
                        upright.Hurt();
                    else
                        ((TNT)upright).Boom();
                }
                downleft = checkBlocks(x - Global.TILE_WIDTH, y + Global.TILE_WIDTH);
                if (downleft != null)
                {
                    if (downleft.tag != "TNT")
                        downleft.Hurt();
                    else
                        ((TNT)downleft).Boom();
                }
                downright = checkBlocks(x + Global.TILE_WIDTH, y + Global.TILE_WIDTH);
                if (downright != null)
                {
                    if (downright.tag != "TNT")
                        downright.Hurt();
                    else
                        ((TNT)downright).Boom();
                }
            }
        }

        /// <summary>
        /// While isHitTimer is positive, each tick alternates between the normal walk frame and a
        /// translucent hit frame, tilting pi/30 (6 degrees) one way or the other. Each tick spends
        /// one unit of isHitTimer.
        /// </summary>
        private void Blink(object sender, EventArgs e)
        {
            if (isHitTimer > 0)
            {
                if (spriteAlpha < 1)
                {
                    currentAnim = "walk";
                    spriteAlpha = 1;
                    spriteRotation = -1f * (float)Math.PI / 30f;
                }
                else
                {
                    animIndex = 0;
                    currentAnim = "hit";
                    spriteAlpha = 0.82f;
                    spriteRotation = 1f * (float)Math.PI / 30f;
                }
                // For example, isHitTimer 6 gives six ticks, three in each pose, starting with the
                // hit pose, before the reset branch runs.
                isHitTimer--;
            }
            else
            {
                currentAnim = "walk";
                // Stops the timer so the reset runs once and the robot keeps its normal pose until
                // the timer is enabled again.
                onBlink.Enabled = false;
                spriteAlpha = 1;
                spriteRotation = 0;
            }
        }

        /// <summary>
        /// Acts only while onGround. It pushes the robot out of blocks it has walked into and
        /// reverses its direction, then sets moveVelocity.X from direction, so anything
        /// updateCollision added to it is replaced on the next grounded frame.
        /// </summary>
        private void move(GameTime gameTime)
        {
            if (onGround)
            {
                // At the walking values of 0.12 and speed 120, the robot covers 14.4 pixels per
                // second.
                x += moveVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds * speed;

                // left and right collision checks with blocks
                blockCollide = checkBlocks(position.X, position.Y);
                // A block at the robot's own position counts as a wall only if it overlaps the
                // robot vertically.
                if (blockCollide != null && position.Y + height / 2 > blockCollide.position.Y && position.Y - height < blockCollide.position.Y + blockCollide.height)
                {
                    // Overlapping the block's right edge puts the robot just right of it and turns
                    // it right; the next check does the same for the left edge and turns it left.
                    if (position.X - width / 2 < blockCollide.position.X + blockCollide.width && position.X + width / 2 > blockCollide.position.X + blockCollide.width)
                    {
                        position.X = blockCollide.position.X + blockCollide.width + width / 2;
                        moveVelocity.X = 0;
                        direction = Global.RIGHT;
                    }

                    if (position.X + width / 2 > blockCollide.position.X && position.X - width / 2 < blockCollide.position.X)
                    {
                        position.X = blockCollide.position.X - width / 2;
                        moveVelocity.X = 0;
                        direction = Global.LEFT;
                    }
                }
                // left and right collision checks with solids
                blockCollide = checkCollision("Block", position.X, position.Y) as Block;
                if (blockCollide != null)
                {
                    if (x + width / 2 > blockCollide.x || x - width / 2 < blockCollide.x + blockCollide.width)
                    {
                        // A Block straddling the robot's top edge provokes the robot and moves its
                        // position to half its height above that block's top.
                        if (y - height / 2 < blockCollide.y + blockCollide.height && y + height / 2 > blockCollide.y + blockCollide.height)
                        {
                            agro = true;
                            position.Y = blockCollide.position.Y - height / 2;
                        }
                        if (y + height / 2 > blockCollide.y && y - height / 2 < blockCollide.y)
                            y = blockCollide.y - height / 2;
                    }
                }

                // Direction is applied after the collision checks, so a turn made above takes
                // effect in this same frame's velocity and sprite flip.
                if (direction == Global.RIGHT)
                {
                    moveVelocity.X = .12f;
                    spriteEffect = SpriteEffects.None;
                }
                else
                {
                    moveVelocity.X = -.12f;
                    spriteEffect = SpriteEffects.FlipHorizontally;
                }
            }
        }

        /// <summary>
        /// After the base removal, adds four debris pieces at 10, 100, 190 and 280 and a rocket
        /// explosion offset 16 pixels up and left.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            Main.level.addThing(new Debris((int)x + 4, (int)y, 10, 4, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 100, 5, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 190, 14, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 280, 15, true));

            Main.level.addThing(new RocketXplosion(x - 16, y - 16));
        }

        /// <summary>
        /// Runs after move each frame and handles player contact, ground contact, falling, ledges
        /// and hits; the later steps read the onGround value set earlier in the same call.
        /// </summary>
        public virtual void updateCollision(GameTime gameTime)
        {
            Player p = checkCollisionPlayer(position.X, position.Y);
            // Touching a living player only provokes the robot; the blast itself comes later from
            // Boom.
            if (p != null && p.playerState == "ALIVE")
            {
                agro = true;
            }

            // if we're currently standing on a block, save the block to cObject, otherwise we are not on a block
            cObject = checkBlocks(position.X, position.Y + 0.1f);
            // Probes 0.1 pixel below the robot, so a block directly under its feet counts as
            // ground.
            if (cObject != null)
            {
                // The landing effects (two dust puffs and a small shake) fire only on the change
                // from airborne to grounded.
                if (!onGround)
                {
                    onGround = true;
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));

                    // The shake is skipped at y 16 or less and when the amplitude is already 12 or
                    // more.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16 && Global.SHAKEAMPLITUDE < 12)
                        Global.SHAKEAMPLITUDE += 2;
                }

                // Because this resets on every grounded frame, onGround stays true for 16 more
                // frames after the block below disappears.
                isLandedTimer = 16;

                // fixing the sprites overlapping problem / we don't want the robot to fall through the floor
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
                    isLandedTimer--;
            }

            // check to see if we've reached bottom of playing screen
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                // The bottom of the play area acts as a floor: the robot is clamped there and
                // marked as grounded.
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                onGround = true;
            }
            else if (!onGround)
            {
                // moveVelocity.Y is in pixels per second here.
                position.Y = (float)(position.Y + moveVelocity.Y * gameTime.ElapsedGameTime.TotalSeconds);

                // Below a line one tile plus the robot's height above the play area, gravity adds
                // 3 per sixtieth of a second (3 per frame at 60 fps); above that line the fall
                // speed is held at 14.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height)
                {
                    moveVelocity.Y += 3 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    moveVelocity.Y = 14;
                }
            }
            else
            {
                // While grounded, the vertical speed is set to 160, so a robot that loses its
                // floor starts falling at that speed once its grace frames run out.
                moveVelocity.Y = 160;
            }

            // check for falling off edges
            if (onGround)
            {
                if (direction == Global.LEFT)
                {
                    // Turns around only when there is no block 11 pixels ahead just below its feet
                    // and none 10 pixels ahead at its own height; walls are handled in move
                    // instead.
                    Block edge = checkBlocks(position.X - 1 - 10, position.Y + 0.1f);
                    if (edge == null && checkBlocks(position.X - 10, position.Y) == null)
                    {
                        direction = Global.RIGHT;
                    }
                }
                else if (direction == Global.RIGHT)
                {
                    Block edge = checkBlocks(position.X + 1 + 10, position.Y + 0.1f);
                    if (edge == null && checkBlocks(position.X + 10, position.Y) == null)
                    {
                        direction = Global.LEFT;
                    }
                }
            }

            // check for collision with bullets
            Bullet bullet = checkCollision("Bullet", position.X, position.Y + 1) as Bullet;
            if (bullet != null)
            {
                // A bullet adds 2 to moveVelocity.X in its travel direction, is destroyed, and
                // provokes the robot.
                moveVelocity.X += (bullet.dir == Global.RIGHT) ? 2 : -2;
                bullet.Kill();
                agro = true;
            }

            // check for collision with melee damage source
            Things.Weapons.MeleeDamage meleeDamage = checkCollision("Melee", position.X, position.Y + 1) as Things.Weapons.MeleeDamage;
            if (meleeDamage != null)
            {
                // Melee hits are handled the same way as bullets.
                moveVelocity.X += (meleeDamage.dir == Global.RIGHT) ? 2 : -2;
                meleeDamage.Kill();
                agro = true;
            }
        }
    }
}
