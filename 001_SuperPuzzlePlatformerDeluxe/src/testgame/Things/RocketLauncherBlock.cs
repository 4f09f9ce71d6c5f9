/*
 * Implements a falling block that fires a homing rocket upward every few seconds. All per-frame
 * work is in updateCollision. It shakes the sprite before each shot, counts time to the next shot,
 * and falls with growing speed until it meets the floor or another block. It plays landing effects
 * and screen shake once per landing, and reacts to a bullet by clearing the shared hit lists and
 * removing the bullet. Animate pins the sprite to the first frame of the current animation.
 */
#region

using System.Collections.Generic;
using System.Linq;
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    public class RocketLauncherBlock : Block
    {
        private float counter;
        private float isHitTimer;
        private float isLandedTimer;
        private bool isTheOneThatWasHit;
        private Vector2 moveVelocity;
        private bool matched;
        private float newX;
        private float newY;

        private int blinkDuration = 12;
        /// <summary>
        /// A single hit point; the constructor copies it into currentHP.
        /// </summary>
        private int maxHP = 1;
        /// <summary>
        /// Measured in seconds, because counter grows by elapsed seconds.
        /// </summary>
        private int shootDelay = 3;

        /// <summary>
        /// Uses a 16x16 frame from BlockSheet04 with origin and offset at its centre (8, 8).
        /// speedInit records the inherited starting speed so the fall can reset to it.
        /// </summary>
        public RocketLauncherBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            type = "Block";
            sprite = Main.content.Load<Texture2D>("BlockSheet04");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 16;
            height = 16;
            isAnimated = true;
            position.X = x;
            position.Y = y;
            layer = 0.201f;
            origin.X = 8;
            origin.Y = 8;
            spriteOffset.X = 8;
            spriteOffset.Y = 8;

            ClearAnimations();
            // Two one-frame animations are defined: frame 0 for normal and frame 4 for hit.
            AddAnimation("all", 0, new[] {0});
            AddAnimation("hit", 0, new[] {4});
            spriteIndex = 0;
            currentAnim = "all";
            color = "all";
            speedInit = speed;

            currentHP = maxHP;
        }

        public override void Init()
        {
            base.Init();
        }

        public override void updateCollision(GameTime gameTime)
        {
            // During the last half second before a shot, rotation is redrawn every frame from six
            // angles (±3.5, ±2 and ±3 degrees), converted to radians, which gives a shake. At all
            // other times the block stays upright.
            if (shootDelay - counter < 0.5f)
            {
                spriteRotation = AC.ChooseFloat(0.2f*17.5f, -0.2f*17.5f, 0.1f*20, -0.1f*20, 0.15f*20, -0.15f*20)
                                 *(float) System.Math.PI/180;
            }
            else
            {
                spriteRotation = 0;
            }
            counter += 1*(float) gameTime.ElapsedGameTime.TotalSeconds;
            // A rocket fires only when y is above 16 and checkBlocks finds nothing 8 pixels above
            // the centre. The counter resets either way, so a blocked shot waits a full shootDelay
            // again.
            if (counter >= shootDelay)
            {
                var blockAbove = checkBlocks(position.X, position.Y - 8);
                if (y > 16 && blockAbove == null)
                {
                    Main.level.addThing(new HomingRocket((int) x + 8, (int) y - 10, 270, ownerID));
                }
                counter = 0;
            }
            // A block reaching the bottom of the play area is pinned there. The landing sound
            // plays only on first contact, and the landing timer is set to 16.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                if (!isLanded)
                {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(0f, 0.1f, -0.1f), 0);
                }
                isLandedTimer = 4*4;
            }
            else if (!isLanded)
            {
                // While falling, speed accelerates only once the block is past the line one tile
                // plus its height above PLAY_AREA_OFFSET_Y (plus 6). Above that line speed is held
                // at speedInit.
                position.Y += (float) (speed*gameTime.ElapsedGameTime.TotalSeconds);
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                {
                    speed += accel*(0.75f + (deltaAccel/4.0f))*(float) gameTime.ElapsedGameTime.TotalSeconds*fpsToFrame;
                }
                else
                {
                    speed = speedInit;
                }
            }
            else
            {
                // Once landed, speed is preset to 140 for the next fall. The vertical squish eases
                // toward zero by a fraction of elapsed seconds times 12 each frame.
                speed = 35*4;

                scaleXY.Y = 1 - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float) gameTime.ElapsedGameTime.TotalSeconds*12);
            }

            // A block 0.1 below counts as support. First contact triggers the bounce, squish on
            // the supporter, sound, two dust puffs and shake. Shake adds 2 while under its cap
            // (global under 10, per-player under 12), and only when the player is not dead and the
            // block is below y 16. On later frames, 70% of the remaining squish passes down to the
            // supporter.
            var blockY = checkBlocks(position.X, position.Y + 0.1f);
            if (blockY != null)
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    blockY.bounceSquish = 0.2f;
                    isLanded = true;
                    landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(0f, 0.1f, -0.1f), 0);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10)
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }
                        if (ownerID == 1)
                        {
                            if (Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                            {
                                Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                            }
                        }
                        else if (ownerID == 2)
                        {
                            if (Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                            {
                                Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                            }
                        }
                    }
                }
                else if (bounceSquish > 0)
                {
                    blockY.bounceSquish = bounceSquish*0.7f;
                }
                // Every frame of contact refreshes the 16-step grace timer and snaps the block on
                // top of its supporter.
                isLandedTimer = 4*4;
                position.Y = blockY.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else
            {
                isLandedTimer -= 1*(float) gameTime.ElapsedGameTime.TotalSeconds*fpsToFrame;
            }

            // A bullet touching 1 pixel below the block resets the global and both players' hit
            // lists to new empty lists, and the bullet is killed.
            var bullet = checkCollision("Bullet", position.X, position.Y + 1);
            if (bullet != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                bullet.Kill();
            }
        }

        public override void Animate(GameTime gameTime)
        {
            // Always shows the first frame of the current animation, so frames never advance.
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
