/*
 * A boulder block that drops slowly above the play area, speeds up once inside it, spins while
 * airborne and settles on the floor or on another block. updateCollision runs the whole cycle on
 * each update. It crushes or pushes the player underneath, then moves and accelerates the boulder
 * and snaps it onto whatever holds it up. A short grace timer runs before it is allowed to fall
 * again. Landing on a block plays a sound, spawns dust and adds screen shake for the shared view
 * and the owning player. A bullet touching the boulder clears the shared hit lists and is
 * destroyed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using System.Collections.Generic;
using System.Linq;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Boulder : Block
    {
        /// <summary>
        /// Copied into currentHP by the constructor.
        /// </summary>
        int maxHP = 1;

        int blinkDuration = 12;
        /// <summary>
        /// Counts down in 1/60 s units once support is lost; isLanded stays true until it reaches
        /// zero.
        /// </summary>
        float isLandedTimer;
        float isHitTimer;
        bool isTheOneThatWasHit;


        Vector2 moveVelocity;

        float newX;
        float newY;
        bool matched;


        public Boulder(int x, int y, int _id = 0)
            : base(x, y, _id)
        {
            // Tagged "Block" so type checks such as the lava's block.type == "Block" test treat it
            // as an ordinary block.
            type = "Block";
            sprite = Main.content.Load<Texture2D>("BlockSheet03");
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
            //update the animations
            ClearAnimations();
            AddAnimation("all", 0, new int[] { 13 });
            AddAnimation("hit", 0, new int[] { 12 });
            spriteIndex = 0;
            currentAnim = "all";

            color = "all";

            // speedInit keeps this 41 so the boulder can drop back to the slow entry speed while
            // it is still above the level.
            speed = 41f;
            maxSpeed = 300;
            accel = 6f;
            speedInit = speed;
            currentHP = maxHP;
        }
        public override void updateCollision(GameTime gameTime)
        {

            // Probes one pixel below: a grounded living player is crushed, and an airborne one is
            // pushed down to the boulder's bottom edge.
            Player p = checkCollisionPlayer(position.X, position.Y + 1);
            if (p != null && p.playerState == "ALIVE")
            {
                if (p.onGround)
                {
                    p.Dying();
                }
                else
                {
                    p.y = y + height;
                }
            }

            //if isn't landed, spin, otherwise, don't
            if (!isLanded)
            {
                // Spin per update grows with fall speed; at the entry speed of 41 it is about
                // 0.068 radians.
                spriteRotation = spriteRotation + speed / 600f;
            }
            else
            {
                spriteRotation = 0;
            }


            //if touching the bottom of the play area, don't go any further down
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;

                //if landed, set the wasLanded variable
                isLandedTimer = 16;
                if (!isLanded)
                {
                    isLanded = true;
                    
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.10f), 0);
                    
                    //play the sound
                }
            }
            else if (!isLanded)//if it's not on the ground, it should fall
            {
                // Fall distance scales with elapsed seconds, so it does not depend on frame rate.
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);


                //when above the top of the scrolling level it should be moving slowly, until it enters the level area
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                {
                    // Speed grows per 1/60 s. With deltaAccel at 0 it gains 6 * 0.75 = 4.5 each
                    // frame, so from 41 it reaches 86 after ten frames.
                    speed = speed + accel * (0.75f + (deltaAccel / 4f)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                }
                else
                {
                    // Above the entry line the boulder keeps the slow starting speed.
                    speed = speedInit;
                }
            }
            else  //if landed, increase its speed so that it falls off the screen when land again
            {
                // When it next loses support, it falls from 140 rather than from the slow entry
                // speed.
                speed = 140;
            }

            //if touches another block, rest directly on top of it, and if was falling before, play the sound again
            Thing blockBelow = checkBlocks(position.X, position.Y + 0.1f);
            if (blockBelow != null)
            {

                if (!isLanded)
                {
                    isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.10f), 0);

                    //landed dust
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));

                   // Shake only while the player is alive and the boulder is below y 16. The
                   // shared amplitude gains 2 while under 10 (at most 11), and each player's gains
                   // 2 while under 12 (at most 13).
                   if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10)
                            Global.SHAKEAMPLITUDE += 2;

                        if (this.ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        else if (this.ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        
                    }
                }

                isLandedTimer = 16;
                // Sits exactly on the supporting block's top edge.
                position.Y = blockBelow.position.Y - height;
            }
            else if (isLandedTimer <= 0)  //not touching any block, then
            {
                // Support lost for the full 16-frame grace period, so it starts falling on the
                // next update.
                isLanded = false;
            }
            else
            {
                isLandedTimer = isLandedTimer - 1f * (float)gameTime.ElapsedGameTime.TotalSeconds*60f;
            }

            //check to see if it was hit
            Thing hitBullet = checkCollision("Bullet", position.X, position.Y + 1);
            if (hitBullet != null)
            {
                // A bullet hit clears the shared and both players' hit lists and destroys the
                // bullet; the boulder itself takes no damage here.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                hitBullet.Kill();
            }
        }
        void Boom()
        {
            Kill();
        }

        public override void Animate(GameTime gameTime)
        {
            // Only the first frame of the current animation is shown, so the frame never advances.
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }



    }
}
