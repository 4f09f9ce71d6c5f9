/*
 * Falling hazard block that drops into the play area, rests on the floor or on another block, and
 * carries three FireLink objects that it creates in Init and removes in Destroyed. On each update,
 * updateCollision moves it down with growing speed, snaps it onto whatever holds it up, and counts
 * down a short grace timer before treating it as airborne again. A first landing plays a sound,
 * spawns dust, squishes the block below and adds screen shake. Bullets touching it are killed and
 * the shared hit lists are emptied. Blink flashes it between its two single-frame animations.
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
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    internal class FireSpinner : Block   
    {
        /// <summary>
        /// Grace period that keeps isLanded true after support disappears. It is measured in
        /// 60-per-second frame units and refilled to 16 on every contact, so at 60 fps the block
        /// starts falling again after about 16 frames (0.27 s) without support.
        /// </summary>
        float isLandedTimer;
       
        bool isTheOneThatWasHit;
        Vector2 moveVelocity;
        /// <summary>
        /// Starting hit points, copied to currentHP in the constructor.
        /// </summary>
        int maxHP = 3;
        int blinkDuration = 12;
        float newX;
        float newY;
        bool matched;

        /// <summary>
        /// Direction handed to every FireLink in Init, so it must be set before Init runs.
        /// </summary>
        public int dir;

        /// <summary>
        /// The links are created in Init and read in Destroyed, so Destroyed depends on Init having
        /// run first.
        /// </summary>
        public FireLink chainLink01;
        public FireLink chainLink02;
        public FireLink chainLink03;
        public FireLink chainLink04;

        /// <summary>
        /// Origin and sprite offset at 8 centre the 16-px tile, so the tilts in Blink pivot around
        /// its middle. Both animations hold a single frame of BlocksOther.
        /// </summary>
        public FireSpinner(int x, int y, int _id = 0) : base(x, y, _id)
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
          
            origin.X = 8; origin.Y = 8;           
            spriteOffset.X = 8; spriteOffset.Y = 8;

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 29 });
            AddAnimation("hit", 0, new int[] { 35 });
            
            currentAnim = "all";

            color = "all";

            spriteIndex = 0;
            // speedInit keeps the starting fall speed so updateCollision can restore it while the
            // block is still above the play area.
            speedInit = speed;

            currentHP = maxHP;
        }

        public override void Init()
        {
            base.Init();

            // Links sit at offsets -15, -25 and -35 from this block. They are added to the level
            // as separate things, so they update and draw on their own.
            chainLink01 = new FireLink(this, -15, dir);
            chainLink02 = new FireLink(this, -25, dir);
            chainLink03 = new FireLink(this, -35, dir);
            Main.level.addThing(chainLink01);
            Main.level.addThing(chainLink02);
            Main.level.addThing(chainLink03);
        }

        protected override void Blink(object sender, EventArgs e)
        {           
            // Every tick of blinksLeft alternates a tilted hit frame at 0.82 alpha with the normal frame;
            // at zero the timer stops and the block resets to upright and opaque.
            if (blinksLeft > 0)
            {
                if (spriteAlpha < 1)
                {
                    currentAnim = color;
                    spriteAlpha = 1;
                    spriteRotation = -0.10471976f; // -6 degrees in radians   
                }
                else
                {
                    animIndex = 0;
                    currentAnim = "hit";
                    spriteAlpha = 0.82f;
                    spriteRotation = 0.10471976f; // 6 degrees in radians
                }
                
                blinksLeft -= 1;
            }
            else
            {
                currentAnim = color;
                onBlink.Enabled = false;
                spriteAlpha = 1;
                spriteRotation = 0;
            }
            
        }

        public override void updateCollision(GameTime gameTime)
        {    
                  
            // Floor clamp: the block's top may go no lower than the play-area bottom minus its
            // height. The first touch plays the landing sound at a random pitch of 0, 0.1 or -0.1.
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

                // Acceleration starts only once the top passes PLAY_AREA_OFFSET_Y - TILE_WIDTH -
                // height + 6; above that line, speed is held at speedInit. The * 60 makes accel a
                // per-frame amount at 60 fps.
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
               // While landed, speed is preset to 140 for the next fall, and the vertical scale
               // shows the squish as it eases to zero. At 60 fps, a squish of 0.2 becomes 0.16
               // after one frame.
               speed = 140f;
               scaleXY.Y = 1f - bounceSquish;
               bounceSquish = MathHelper.Lerp (bounceSquish, 0 ,(float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            // Probes 0.1 px below the block to find a supporting block.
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

                    // Shake is skipped while the player is dead or when the block lands with Y at
                    // or above 16. The global amplitude rises by 2 only while below 10, so it
                    // stops at 10 or 11; ownerID picks which player's amplitude rises, capped the
                    // same way at 12.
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
                    // While already resting, the block passes 70% of its own squish down, so 0.2
                    // reaches the block below as 0.14.
                    bCollideYDown.bounceSquish = bounceSquish * 0.7f;
                }

                isLandedTimer = 16;
                // Snaps the block onto the top of its support, undoing any overlap left by the
                // last fall step.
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

            // A bullet touching the block is destroyed and all three hit lists are replaced with
            // empty ones; the block itself takes no damage here.
            Thing bulletCollide = checkCollision("Bullet", position.X, position.Y + 1);
   
            if (bulletCollide != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
   
                bulletCollide.Kill();
            }
        }

        void Boom()
        {
            Kill();
        }

        public override void Destroyed(bool coin = false)
        {           
            // Spawns a flare at each link, offset by -4 px, before the links are removed; then
            // base.Destroyed runs with coin false.
            Main.level.addThing(new FlareEffect((int)chainLink01.x - 4, (int)chainLink01.y - 4, 0, 0, 2f, true));   
            Main.level.addThing(new FlareEffect((int)chainLink02.x - 4, (int)chainLink02.y - 4, 0, 0, 2f, true)); 
            Main.level.addThing(new FlareEffect((int)chainLink03.x - 4, (int)chainLink03.y - 4, 0, 0, 2f, true)); 

            Main.level.removeThing(chainLink01);
            Main.level.removeThing(chainLink02);
            Main.level.removeThing(chainLink03);

           

            base.Destroyed(false);
        }

      
        /// <summary>
        /// Only the first frame of the current animation is shown, so the switch between "all" and
        /// "hit" in Blink changes the image at once.
        /// </summary>
        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
