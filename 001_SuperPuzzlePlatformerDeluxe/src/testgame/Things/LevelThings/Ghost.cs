/*
 * A hazard that walks toward the player's side at spawn, paces at a fixed speed and turns back at
 * invisible walls. Heartbeat moves it and checks contact only while the game is in PLAY and the
 * player is ALIVE, so otherwise it stands still. A living player who touches it dies, and Kill
 * leaves an explosion where it was. On a hit, the onBlink timer swaps the sprite between a tilted
 * walk pose and a faded hit frame until isHitTimer runs out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Ghost : Thing
    {
        int direction;
        public Vector2 moveVelocity;
        public bool onGround;
        float isLandedTimer;
        /// <summary>
        /// Number of onBlink ticks left in the hit flash. Blink lowers it by one per tick and
        /// disables the timer once it is no longer positive.
        /// </summary>
        public float isHitTimer;
        public ACTimer onBlink = new ACTimer(90);
        public GhostGraveBlock myGrave;
        Thing blockCollide;
        Thing cObject;

        public Ghost(int _x, int _y)
            : base(0, 0, null, 0, 0)
        {
            // Identity
            type = "ghost";
            sprite = Main.content.Load<Texture2D>("Ghost");

            // Sprite dimensions
            width = 10;
            height = 12;
            spriteWidth = 16;
            spriteHeight = 16;

            // Sprite origin and offset
            spriteOrigin.X = 5;
            spriteOffset.X = -3;
            origin.Y = 6;
            spriteOffset.Y = 3;

            // Transform
            x = _x;
            y = _y;
            layer = .1f;

            // On generate, adjust left-right spawn
            if (Level.player.x > x)
            {
                direction = Global.RIGHT;
            }
            else
            {
                direction = Global.LEFT;
            }

            // Animation
            AddAnimation("walk", 20, new int[] { 0, 1, 2, 3 });
            AddAnimation("hit", 20, new int[] { 4 });
            onBlink.Elapsed += new TickEventHandler(Blink); // Emit on tick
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

        /// <summary>
        /// Runs on each onBlink tick. While isHitTimer is positive, it alternates between the walk
        /// pose at full alpha tilted by -π/30 (about 6 degrees) and the hit frame at .82 alpha
        /// tilted by +π/30, so two ticks make one flash. At zero it disables the timer and resets
        /// alpha and rotation.
        /// </summary>
        void Blink(object sender, EventArgs e)
        {
            if (isHitTimer > 0)
            {
                if (spriteAlpha < 1)
                {
                    currentAnim = "walk";
                    spriteAlpha = 1f;
                    spriteRotation = -1.57079633f / 15;
                }
                else
                {
                    animIndex = 0;
                    currentAnim = "hit";
                    spriteAlpha = .82f;
                    spriteRotation = 1.57079633f / 15;
                }

                isHitTimer--;
            }
            else
            {
                currentAnim = "walk";
                onBlink.Enabled = false;
                spriteAlpha = 1f;
                spriteRotation = 0;
            }
        }

        /// <summary>
        /// Moves by the velocity set on the previous call, scaled to 60 updates per second. At .3
        /// with 1/60 s elapsed that is .3 px per frame; at 1/30 s it is .6 px. On the first call
        /// moveVelocity is still zero, so the ghost starts moving one call later.
        /// </summary>
        private void move(GameTime gameTime)
        {
            // Horizontal
            x += moveVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            // Invisible wall hit
            blockCollide = this.checkCollision("InvisibleWall", this.position.X + 1, this.position.Y);
            // A wall one pixel to the right only counts while heading right. The ghost then turns
            // and is placed 8 px left of the wall's x.
            if (blockCollide != null)
            {
                if (direction == Global.RIGHT)
                {
                    direction = Global.LEFT;
                    x = blockCollide.x - 8;
                }
            }
            // Mirror check one pixel to the left. While heading left, the ghost turns and is
            // placed 8 px past the wall's right edge (x + width).
            blockCollide = this.checkCollision("InvisibleWall", this.position.X - 1, this.position.Y);
            if (blockCollide != null)
            {
                if (direction == Global.LEFT)
                {
                    direction = Global.RIGHT;
                    x = blockCollide.x + 8 + blockCollide.width;
                }
            }

            // Horizontal flip according to move direction
            if (direction == Global.RIGHT)
            {
                moveVelocity.X = .3f;
                spriteEffect = SpriteEffects.None;
            }
            else
            {
                moveVelocity.X = -.3f;
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            // Flips visibility on every fixed step, so the ghost is shown only on alternate steps.
            visible = visible == true ? false : true; // Blink
        }

        // Explode when destroyed
        public override void Kill()
        {
            base.Kill();
            // The explosion is placed 16 px up and to the left of the ghost's x and y.
            Main.level.addThing(new RocketXplosion(x - 16, y - 16, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
        }

        public virtual void updateCollision(GameTime gameTime)
        {
            // Player kill on touch
            Player playerGhost = this.checkCollisionPlayer(position.X, position.Y);
            if (playerGhost != null)
            {
                // Only an ALIVE player is sent to Dying; contact with a player in any other state
                // is ignored.
                if (playerGhost.playerState == "ALIVE")
                {
                    playerGhost.Dying();
                }
            }

            // Fall off...
            if(position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                onGround = true;
            }
        }
    }
}
