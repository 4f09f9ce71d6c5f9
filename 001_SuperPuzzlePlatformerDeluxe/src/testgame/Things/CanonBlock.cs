/*
 * A block that falls into the play area, settles on the floor or on other blocks, and fires
 * cannonballs sideways on a timer. Each updateCollision call first runs the shot countdown, then
 * the falling and landing logic, which ends by dropping the landed state only after isLandedTimer
 * runs out. Bullets touching the block are removed and the shared hit lists are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Nuclex.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using Microsoft.Xna.Framework.Audio;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    public class CanonBlock : Block
    {

        //core
        float isLandedTimer;
        float isHitTimer;
        bool isTheOneThatWasHit;
        Vector2 moveVelocity;
        float newX;
        float newY;
        bool matched;
        public float counter;
        int maxHP = 1;
        int blinkDuration = 12;
        public float shootDelay = 3;
        SoundEffect shootSFX;

        public CanonBlock(int x, int y, int _id = 0, float _delay = 3)
            : base(x, y, _id)
        {
            type = "Block";
            this.sprite = Main.content.Load<Texture2D>("BlockSheet05");
            this.spriteWidth = 16;
            this.spriteHeight = 16;
            this.width = 16;
            this.height = 16;
            this.isAnimated = true;
            position.X = (float)x;
            position.Y = (float)y;
            layer = 0.201f;
            // counter starts at zero, and _delay is both subtracted here and used as shootDelay,
            // so the first shot comes after twice the delay. With _delay 3, counter begins at -3
            // and reaches 3 after 6 seconds. After that it resets to 0, so shots come every 3
            // seconds.
            counter -= _delay;
            shootDelay = _delay;

            origin.X = 8;
            origin.Y = 8;
            spriteOffset.X = 8;
            spriteOffset.Y = 8;

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 0 });
            AddAnimation("hit", 0, new int[] { 4 });
            spriteIndex = 0;
            currentAnim = "all";
            this.color = "all";
            speedInit = speed;
            currentHP = maxHP;
            shootSFX = Main.content.Load<SoundEffect>("audio/shoot_p4");
        }



        public override void updateCollision(GameTime gameTime)
        {
            #region CANON
            counter += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            if(shootDelay - counter < 0.5f)
            {
                // Picks one of six small angles in degrees and converts it to radians, so 3.5
                // becomes about 0.061. A new pick every frame in the last half second makes the
                // block tremble before it fires.
                spriteRotation = AC.ChooseFloat(3.5f, -3.5f, 2, -2, 3, -3) * (float)(Math.PI / 180);
            }
            else
            {
                spriteRotation = 0;
            }

            if (counter >= shootDelay)
            {
                // Probes 8 pixels either side of the position. A side with a block stays silent,
                // and each open side gets its own sound and ball, so one shot fires 0, 1 or 2
                // balls.
                var blockBack = checkBlocks(this.position.X - 8, this.position.Y + 0);
                var blockFront = checkBlocks(this.position.X + 8, this.position.Y + 0);
                if (blockBack == null)
                {
                    shootSFX.Play(Global.sfxVolume, 0, 0);
                    Main.level.addThing(new LevelThings.CanonBall((int)x - 12, (int)y, Global.LEFT));
                }
                if (blockFront == null)
                {
                    shootSFX.Play(Global.sfxVolume, 0, 0);
                    Main.level.addThing(new LevelThings.CanonBall((int)x + 12, (int)y, Global.RIGHT));
                }
                counter = 0;
            }
            #endregion



            #region EXTRA FOR FALLBLOCK
            // The lowest allowed Y is the play area's bottom minus the block height. The land
            // sound plays only on the frame the block changes from airborne to landed.
            if (this.position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height)
            {
                this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height;
                this.isLandedTimer = 16;

                if (!this.isLanded)
                {
                    this.isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                }

            }


            else if (!this.isLanded)
            {
                this.position.Y += (float)(this.speed * gameTime.ElapsedGameTime.TotalSeconds);
                // Acceleration starts only below a line one tile plus the block height above the
                // play area, shifted 6 pixels down; above that line speed stays at speedInit. The
                // increment is multiplied by dt*60, so accel is per frame at 60 fps.
                if (this.position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - this.height + 6)
                {
                    this.speed += this.accel * (0.75f + (this.deltaAccel / 4)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    this.speed = this.speedInit;
                }

            }

            //LANDED
            else
            {
                // Holding speed at 140 while landed means a block that loses its support starts
                // falling at that speed. Its squish eases toward zero, lerping by 12 times the
                // frame time.
                this.speed = 140;
                this.scaleXY.Y = 1 - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            //BLOCK DETECT
            var other = checkBlocks(this.position.X, this.position.Y + 0.1f);
            if (other != null)
            {
                if (!isLanded)
                {
                    this.bounceOffset = 3;
                    // On first contact it squishes the block below, lands, and puffs dust 10
                    // pixels to each side. It adds 2 to screen shake while the global amplitude is
                    // under 10 and the owner's amplitude is under 12.
                    other.bounceSquish = 0.2f;
                    this.isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);

                    Main.level.addThing(new effects.sub.DustEffect(this.position.X + 10, this.position.Y + 4,
                                      0, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new effects.sub.DustEffect(this.position.X - 10, this.position.Y + 4,
                                      2, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10) Global.SHAKEAMPLITUDE += 2;
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;

                    }
                }
                else if(bounceSquish > 0)
                {
                    // An already resting block passes 70% of its own squish down, so a landing
                    // ripples through a stack and shrinks at each level.
                    other.bounceSquish = bounceSquish * 0.7f;
                }
                this.isLandedTimer = 16;
                this.position.Y = other.position.Y - this.height;
            }
            //NO TILE DETECT
            else if (isLandedTimer <= 0)
            {
                // isLandedTimer counts in 60 fps frames, so 16 gives about 0.27 seconds with
                // nothing below before falling resumes.
                isLanded = false;
            }
            else
            {
                this.isLandedTimer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }

            //BULLET DETECT
            var otherBullet = checkCollision("Bullet", this.position.X, this.position.Y + 1);

            if (otherBullet != null)
            {
                // A touching bullet is killed and all three hit lists are replaced with empty
                // ones; this block's own state is untouched.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                otherBullet.Kill();
            }
            #endregion


        }

        public override void Animate(GameTime gameTime)
        {
            // Only the first frame of the current animation is shown: frame 0 for "all" and 4 for
            // "hit".
            spriteIndex = Animations[currentAnim].ElementAt(0);


        }
    }
}
