using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss
{
    /// <summary>
    /// Left fist of the final boss; BossHandRight only swaps its frames and starting spot. While
    /// not dropping it eases toward destination by the fraction speed each step. Once dropped it
    /// falls until it lands on a landed block or the play area floor. A collidable fist is a
    /// "Block" to the player (it crushes from above and can be stood on once landed); any other
    /// fist kills the player it touches.
    /// </summary>
    class BossHandLeft : Thing
    {
        public SoundEffect swipeSFX;
        private SoundEffect landSFX;

        /// <summary>
        /// Target of the easing while not dropping; BossHead sets X and Y apart.
        /// </summary>
        public Vector2 destination;

        /// <summary>
        /// Cleared by BossHead when the hands blow up at the end of phase one; the fist then
        /// leaves the level.
        /// </summary>
        public bool alive = true;

        /// <summary>
        /// Set by BossHead just before a Drop. A fist stays collidable until it stops dropping.
        /// </summary>
        public bool isCollidable;
        public bool isDropping;
        public bool isLanded;

        /// <summary>
        /// Fraction of the distance to destination covered each fixed step (0.1 slow, 0.26 fast).
        /// </summary>
        public float speed = 0.1f;

        public int collidableSpriteIndex;
        public int nonCollidableSpriteIndex;

        /// <summary>
        /// Falling speed in pixels per fixed step; it grows by accel each step up to maxSpeed, so
        /// a fist never skips a whole block.
        /// </summary>
        private float dropSpeed;
        private float accel = 0.4f;
        private float speedInit = 0.4f;
        private float maxSpeed = 6f;

        public BossHandLeft(BossHead _owner) : base(0, 0)
        {
            sprite = Main.content.Load<Texture2D>("FinalBoss");
            spriteWidth = 64;
            spriteHeight = 64;
            // A 24 by 24 box at position, with the 64 by 64 frame drawn centred on it.
            width = 24;
            height = 24;
            origin.X = 32;
            origin.Y = 32;
            spriteOffset.X = 12;
            spriteOffset.Y = 12;

            spriteIndex = 1;
            collidableSpriteIndex = spriteIndex;
            nonCollidableSpriteIndex = 5;
            layer = 0.24f;

            // Mirrors the right fist's start: a quarter of the screen in, 60 left of centre.
            x = Main.gameWidth / 4 - 60;
            y = Main.gameHeight / 4 + 40;

            type = "notBlock";

            swipeSFX = Main.content.Load<SoundEffect>("audio/beezleblock_swipe");
            landSFX = Main.content.Load<SoundEffect>("audio/block_land");
        }

        /// <summary>
        /// The fist holds still until BossHead gives it a destination; this runs after
        /// BossHandRight has moved it to its own start.
        /// </summary>
        public override void Init()
        {
            base.Init();
            destination = position;
        }

        /// <summary>
        /// Starts a slam from where the fist is.
        /// </summary>
        public void Drop()
        {
            isDropping = true;
            isLanded = false;
            dropSpeed = speedInit;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (!alive)
            {
                Main.level.removeThing(this);
                return;
            }

            if (Global.GAMESTATE == "PLAY")
            {
                if (isDropping)
                {
                    Falling();
                }
                else
                {
                    isLanded = false;
                    isCollidable = false;
                    x = MathHelper.Lerp(x, destination.X, speed);
                    y = MathHelper.Lerp(y, destination.Y, speed);
                }

                type = isCollidable ? "Block" : "notBlock";
                spriteIndex = isCollidable ? collidableSpriteIndex : nonCollidableSpriteIndex;

                // A fist that is not solid hurts instead; a faded one (hiding) does not.
                if (!isCollidable && spriteAlpha > 0.5f)
                {
                    Player p = checkCollisionPlayer(x, y);
                    if (p != null && p.playerState == "ALIVE")
                    {
                        p.Dying();
                    }
                }
            }
        }

        private void Falling()
        {
            float floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
            Block below = checkBlocks(x, y + 0.1f);

            if (y >= floor)
            {
                y = floor;
                Land();
            }
            else if (below != null && below.isLanded)
            {
                y = below.position.Y - below.spriteOrigin.Y - height;
                Land();
            }
            else
            {
                isLanded = false;
                y += dropSpeed;
                dropSpeed = Math.Min(dropSpeed + accel, maxSpeed);
            }
        }

        private void Land()
        {
            if (!isLanded)
            {
                isLanded = true;
                dropSpeed = speedInit;
                landSFX.Play(Global.sfxVolume, -0.5f, 0);
                Main.level.addThing(new DustEffect(x + 8, y + 16, 0));
                Main.level.addThing(new DustEffect(x, y + 16, 2));
                if (Global.PLAYERSTATE != "DEAD" && Global.SHAKEAMPLITUDE < 12)
                {
                    Global.SHAKEAMPLITUDE += 4;
                }
            }
        }
    }
}
