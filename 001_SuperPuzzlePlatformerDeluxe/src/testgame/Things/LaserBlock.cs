/*
 * Falling laser turret block. After landing, it runs a repeating four-second cycle driven by
 * counter: idle, then a warning beam, then a firing beam. Each beam is a row of up to eight
 * EnemyLaser segments 16 px apart, cut short at the first Block or InvisibleWall. The firing beam
 * also adds a LaserDestroy at its end and a BulletCharge at the muzzle, in bursts paced by
 * sparkTimer. Facing is picked at random in the constructor and mirrored in Init. The fall,
 * landing, shake and bullet handling repeat the steps used by FireSpinner.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    public class LaserBlock : Block   
    {
        /// <summary>
        /// Grace timer in 60-per-second frame units; it keeps the block landed for about 16 frames
        /// after losing support.
        /// </summary>
        float isLandedTimer;
  
        float isHitTimer;
        bool isTheOneThatWasHit;
        Vector2 moveVelocity;
        /// <summary>
        /// A single hit point, copied to currentHP in the constructor.
        /// </summary>
        int maxHP = 1;
        int blinkDuration = 12;
        float newX;
        float newY;
        bool matched;
        /// <summary>
        /// Cycle length in seconds of landed time; counter returns to 0 on reaching it.
        /// </summary>
        int shootDelay = 4;
        /// <summary>
        /// Seconds into the cycle. Up to 2.5 the block is idle, from 2.5 to 3.25 it shows the
        /// warning beam, and from 3.25 to 4 it fires.
        /// </summary>
        float counter;
        public int dir;
        /// <summary>
        /// Fills toward 0.08 and is emptied on each firing burst.
        /// </summary>
        float sparkTimer = 0;

        /// <summary>
        /// Holds the last obstacle found by a beam scan; it is reused by every loop and phase.
        /// </summary>
        Thing cBlock;

        public LaserBlock(int x, int y, int _id = 0, int _dir = 1, float _delay = 0)
            : base(x, y, _id)
        {
            type = "Block";
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 16; 
            height = 16;

            isAnimated = true;

            position.X = x;
            position.Y = y;

            layer = 0.201f;

            // counter starts at 2 - _delay. With no delay, the warning begins after 0.5 s of
            // landed time and firing after 1.25 s; a delay of 1 moves these to 1.5 s and 2.25 s.
            counter = counter - _delay + 2;
            // Facing: 0 fires to the left, 1 to the right.
            dir = AC.ChooseInt(new int[]{0, 1});

            origin.X = 8; origin.Y = 8
                ;
            spriteOffset.X = 8; spriteOffset.Y = 8;               

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 41 });
            AddAnimation("hit", 0, new int[] { 46 });
            
            spriteIndex = 0;
            currentAnim = "all";
            color = "all";

           
            speedInit = speed;

            currentHP = maxHP;
        }

       
        public override void Init()
        {
            base.Init();

            // dir 0 flips the sprite horizontally so the block faces the same way as its
            // left-going beam.
            if (dir == 0)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;              
            }
        }
     
        public override void updateCollision(GameTime gameTime)
        {    
            // The cycle advances only while the block is landed and below the top of the play
            // area, so a falling block keeps its phase.
            if (isLanded && y > Global.PLAY_AREA_OFFSET_Y)
            {
                counter += 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            // sparkTimer refills at 1.4 per second, so with the 0.08 threshold a new burst starts
            // about every 0.057 seconds while firing.
            if (sparkTimer < 0.08f)
            {
                sparkTimer += (1.4f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            // Firing phase: counter is above 3.25.
            if ((shootDelay - counter ) < 0.75f)
            {
                // The left neighbour gates dir 0 firing and the right neighbour gates dir 1, so a
                // block touching the facing side does not fire.
                Thing blockOnLeft = checkBlocks(position.X - Global.TILE_WIDTH, position.Y);
                Thing blockOnRight = checkBlocks(position.X + Global.TILE_WIDTH, position.Y);

                // At 60 fps sparkTimer gains about 0.023 per frame and crosses 0.08 on the fourth
                // frame, so a burst is spawned every fourth update.
                if (sparkTimer > 0.08f)
                {
                    // The muzzle charge appears 10 px to the facing side.
                    int tx = (dir == 0) ? -10 : 10;
                    Main.level.addThing(new BulletCharge((int)x + tx, (int)y - 1, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    sparkTimer = 0;

                    // Each step r adds a segment and probes the next tile; for dir 0 the probe is
                    // at x - 16r - 18. A hit puts the LaserDestroy at the obstacle's x + 10 and
                    // sets r to 8 to end the loop. With no hit through r = 7, the end effect goes
                    // at x - 134, the beam's full reach.
                    for (int r = 0; r < 8; r++)
                    {
                        if (dir == 0 && blockOnLeft == null)
                        {                           
                            // The third argument is true here, where the warning phase passes
                            // false.
                            Main.level.addThing(new EnemyLaser(this, (r * 16) + 8, true, 0, true));

                            cBlock = checkCollision("Block", x - 16 * r - 18, y - 4);
                            if (cBlock == null)
                            {
                                cBlock = checkCollision("InvisibleWall", x - 16 * r - 18, y - 4);
                            }

                            if (cBlock != null)
                            {
                                Main.level.addThing(new LaserDestroy(cBlock.x + 18 - 8, y + 1, dir, true, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                r = 8;
                            }
                            else if (r >= 7)
                            {
                                Main.level.addThing(new LaserDestroy(x - 16 * r - 14 - 8, y + 1, dir, true, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                            }
                        }

                        // Mirror of the dir 0 case: the segment offset is -16r - 24 and the probe
                        // is at x + 16r + 16. A hit ends the beam at the obstacle's x - 10; with
                        // no hit, it ends at x + 120.
                        if (dir == 1 && blockOnRight == null)
                        {
                            Main.level.addThing(new EnemyLaser(this, (-r * 16) - 24, true, 0, true));
                            cBlock = checkCollision("Block", x + 16 * r + 16, y - 4);
                            if (cBlock == null)
                            {
                                cBlock = checkCollision("InvisibleWall", x + 16 * r + 16, y - 4);
                            }

                            if (cBlock != null)
                            {
                                Main.level.addThing(new LaserDestroy(cBlock.x - 18 + 8, y + 1, dir, true, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                r = 8;
                            }
                            else if (r >= 7)
                            {
                                Main.level.addThing(new LaserDestroy(x + 16 * r + 8, y + 1, dir, true, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                            }
                        }
                    }
                }
            }
            else if ((shootDelay - counter) < 1.5f)
            {
                if (dir == 0)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Main.level.addThing(new EnemyLaser(this, (i * 16) + 8, false, 0, true));
                        cBlock = checkCollision("Block", x - 16 * i - 18, y - 4);
                        if (cBlock == null)
                        {
                            cBlock = checkCollision("InvisibleWall", x - 16 * i - 18, y - 4);
                        }

                        if (cBlock != null)
                        {                         
                            i = 8;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Main.level.addThing(new EnemyLaser(this, (-i * 16) - 24, false, 0, true));
                        cBlock = checkCollision("Block", x + 16 * i + 16, y - 4);
                        if (cBlock == null)
                        {
                            cBlock = checkCollision("InvisibleWall", x + 16 * i + 16, y - 4);
                        }

                        if (cBlock != null)
                        {                            
                            i = 8;
                        }
                    }
                }   
            }
            else
            {
                // The idle phase clears any rotation.
                spriteRotation = 0;
            }
                         
            // Runs after the phase checks, so the update that reaches 4 still fires before the
            // cycle restarts.
            if (counter >= shootDelay)
            {
                counter = 0;
            } 
        
            // Floor clamp at the play-area bottom, with the landing sound on the first touch only.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height; ;
                isLandedTimer = 16;
                if (!isLanded)
                {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new float[]{0, 0.1f, -0.1f}), 0f);
                }
            }
            else if (!isLanded)
            {
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // Accelerates only past the line just above the play area; higher up, speed stays
                // at speedInit.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                {
                    speed += accel * (0.75f + (deltaAccel / 4)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    speed = speedInit;
                }                
            }
            else
            {
               // While landed, speed is preset to 140 for the next drop, and the vertical squish
               // eases toward zero at a rate of 12 per second.
               speed = 140f;

               scaleXY.Y = 1f - bounceSquish;
               bounceSquish = MathHelper.Lerp (bounceSquish, 0 ,(float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            // Support probe 0.1 px below the block.
            Block bCollideYDown = checkBlocks(position.X, position.Y + 0.1f);
            if (bCollideYDown != null) 
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    bCollideYDown.bounceSquish = 0.2f;

                    isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new float[] { 0, 0.1f, -0.1f }), 0f);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new DustEffect(position.X -10, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));

                    // Shake is skipped while the player is dead or near the top; the global
                    // amplitude stops at 10 or 11 and each player's at 12 or 13, picked by
                    // ownerID.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10)
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                        {
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        }
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                        {
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        }

                        
                    }
                }
                else if (bounceSquish > 0)
                {
                    // A resting block hands 70% of its squish to the block beneath it.
                    bCollideYDown.bounceSquish = bounceSquish * 0.7f;
                }

                isLandedTimer = 16f;
                // Snaps onto the support so the block never stays sunk into it.
                position.Y = bCollideYDown.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else
            {
                isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }

            // Bullets touching the block are destroyed and all hit lists are emptied; the block
            // loses no hit points here.
            Thing bulletCollide = checkCollision("Bullet", position.X, position.Y + 1);
   
            if (bulletCollide != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
   
                bulletCollide.Kill();
            }

        }
      
        /// <summary>
        /// Shows only the first frame of the current animation.
        /// </summary>
        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
