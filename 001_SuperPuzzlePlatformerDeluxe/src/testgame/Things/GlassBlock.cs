/*
 * Makes a 16x16 falling block that breaks after a player stands on it long enough or after bullets
 * hit it. Each updateCollision call runs four steps in order: it counts down when a player stands
 * on top, snaps to or falls toward the floor of the play area, lands on other blocks, and checks
 * for bullets. killTime is the single countdown that both players and bullets lower. When killTime
 * reaches zero, the block shows a crack frame, then scatters debris and is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class GlassBlock : Block
    {
        private float isLandedTimer;
        private float isHitTimer;
        private bool isTheOneThatWasHit;

        int maxHP = 2;

        int blinkDuration = 12;

        private Vector2 moveVelocity;
        private float newX, newY;
        private bool matched;

        /// <summary>
        /// Countdown to breaking. Standing lowers it by 5 per second and each bullet lowers it by
        /// 1, so 3 gives about 0.6 seconds of standing or three bullet hits.
        /// </summary>
        float killTime = 3;

        public GlassBlock(int x, int y, int _id = 0): base(x, y, _id)
        {
            //tag
            type = "Block";
            tag = "AshBlock";

            //SpriteSheet
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 16;
            spriteHeight = 16;

            //hitbox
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

            //AddAnimation
            ClearAnimations();
            AddAnimation("blue", 0, new int[4]{0,1,6,7});
            AddAnimation("hit", 0, new int[4] { 0, 1, 6, 7 });
            spriteIndex = 0;
            currentAnim = "blue";
            color = "none";

            speedInit = speed;

            //HP
            currentHP = maxHP;

            givesTreasure = false;
        }
        public override void Init()
        {
            base.Init();
        } 

        public override void updateCollision(GameTime gameTime)
        {

            #region player
            // Checks one pixel above the block, so only a player touching the top surface counts.
            Player standingPlayer = checkCollisionPlayer(position.X, position.Y - 1);
            if (standingPlayer != null)
            {
                if (standingPlayer.onGround)
                {
                    killTime -= 5f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // Picks a new tilt each frame from ±2, ±3 or ±3.5 degrees, converted to
                    // radians, so the block shakes while it is being stood on.
                    spriteRotation = AC.ChooseFloat(new float[] { 3.5f, -3.5f, 2f, -2f, 3f, -3f })*((float)Math.PI/180);
                }
            }
            else
            {
                spriteRotation = 0f;
            }

            // Picks the crack frame from how much time is left. Below 3 it shows frame 1, below 2
            // frame 6, below 1 frame 7. For example, 1.4 falls in the "below 2" band and shows
            // frame 6.
            if (killTime < 1)
            {
                spriteIndex = 7;
            }
            else if (killTime < 2)
            {
                spriteIndex = 6;
            }
            else if (killTime < 3)
            {
                spriteIndex = 1;
            }

            // If a bullet brings killTime to zero, it only breaks on the next update, because this
            // check runs before the bullet check.
            if (killTime <= 0)
            {
                spriteIndex = 0;
                Boom();
            }
            #endregion


            #region ground
            // Clamps the block to the bottom of the play area and marks it landed.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                isLanded = true;
            }
            else if (!isLanded)
            {
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // ACCEL
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                    speed += accel * (0.75f + deltaAccel/4f) * (float)gameTime.ElapsedGameTime.TotalSeconds * 75;
                else
                    speed = speedInit;
            }
            else
            {
                // A landed block keeps speed 140, so it falls at that speed once it loses support.
                speed = 140;
            }
            #endregion


            #region blocks
            // Probes 0.1 pixel below the block to find a block it is resting on.
            Block checkBlock = checkBlocks(position.X, position.Y + 0.1f);
            if (checkBlock != null)
            {
                if (!isLanded)
                {
                    isLanded = true;

                    Main.level.addThing(new DustEffect(position.X + 10f, position.Y + 4, 0));  
                    Main.level.addThing(new DustEffect(position.X - 10f, position.Y + 4, 2));

                    // impact
                    if (Global.PLAYERSTATE != "DEAD")
                    {
                        // impact trauma
                        if (position.Y > 16)
                        {
                            // Only adds 2 while the value is under 10, so the shake can reach at
                            // most 11. For example, 9 becomes 11 and the next landing adds
                            // nothing.
                            if (Global.SHAKEAMPLITUDE < 10)
                                Global.SHAKEAMPLITUDE += (float)2;

                            // PLAYER TRAUMA
                            if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                                Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2f;
                            else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                                Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2f;
                        }
                    }
                }
                // Keeps resetting the grace timer and snaps the block flush onto the one below
                // while it is supported.
                isLandedTimer = 16;
                position.Y = checkBlock.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else
            {
                // Counts down about 60 per second, so 16 is roughly 16 frames without support
                // before the block starts falling again.
                isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }
            #endregion

            #region bullet hit check
            Thing checkBullet = checkCollision("Bullet", position.X, position.Y + 1);
            if (checkBullet != null)
            {
                // Clears the global and per-player hit lists before removing the bullet, then
                // lowers the break countdown by one.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                checkBullet.Kill();
                killTime--;
            }
            #endregion
        }

        private void Boom()
        {
            // Throws four debris pieces from the same point at 10, 100, 190 and 280, each with its
            // own frame number, before destroying the block.
            Main.level.addThing(new Debris((int)x+4, (int)y,10f, 6));
            Main.level.addThing(new Debris((int)x+4, (int)y,100f, 7));
            Main.level.addThing(new Debris((int)x+4, (int)y,190f, 16));
            Main.level.addThing(new Debris((int)x+4, (int)y,280f, 17));
            Destroyed();
        }
        public override void Animate(GameTime gameTime)
        {
            // Sets the index to the first frame of the current animation instead of stepping
            // through the frames.
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
