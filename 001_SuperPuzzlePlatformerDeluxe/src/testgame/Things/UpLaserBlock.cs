/*
 * A falling block that, once landed, charges and fires a pair of upward lasers at a fixed interval
 * and kills a player touching it from above. updateCollision sets the draw layer from Y, runs the
 * countdown with charge sparks and the volley, then the floor, fall, stacking and grace-timer
 * logic, bullet removal and the player check. Init picks the player matching ownerID, Kill raises
 * isDead, and Destroyed scatters eight debris pieces.
 */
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
    public class UpLaserBlock : Block
    {

        //core
        float isLandedTimer;
        float isHitTimer;
        bool isTheOneThatWasHit;
        Vector2 moveVelocity;
        float newX;
        float newY;
        bool matched;
        int maxHP = 1;
        int blinkDuration = 12;
        float counter;
        int shootDelay = 4;
        public int dir;
        float sparkTimer;
        public bool isDead;
        Player player;

        Thing cBlock;

        public UpLaserBlock(int x, int y, int _id = 0, int _dir = 1, float _delay = 0)
            : base(x, y, _id)
        {
            type = "Block";
            this.sprite = Main.content.Load<Texture2D>("BlocksOther");
            this.spriteWidth = 32;
            this.spriteHeight = 32;
            this.width = 32;
            this.height = 16;
            this.isAnimated = true;
            position.X = (float)x;
            position.Y = (float)y;
            // With _delay 1, counter starts at -1 and needs 5 landed seconds to reach shootDelay
            // 4. Each volley resets it to 0, so the offset staggers blocks only once.
            counter -= _delay;

            origin.X = 32 / 4;
            origin.Y = 32 / 4;
            spriteOffset.X = 8;
            spriteOffset.Y = 8;

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 19 });
            AddAnimation("hit", 0, new int[] { 20 });
            spriteIndex = 0;
            currentAnim = "all";
            this.color = "all";
            speedInit = speed;
            currentHP = maxHP;
        }

        public override void Init()
        {
            base.Init();
            // ownerID 0 maps to the single player, and 1 or 2 to the two multiplayer players; any
            // other value leaves player null.
            if (ownerID == 0) player = Level.player;
            if (ownerID == 1) player = Level.playerOne;
            if (ownerID == 2) player = Level.playerTwo;
        }

        public override void updateCollision(GameTime gameTime)
        {
            // The layer drops by 0.00001 per pixel of Y. At Y 100 it is SPRITE_LAYER_THINGS +
            // 0.009, and at Y 200 it is + 0.008.
            layer = Global.SPRITE_LAYER_THINGS + 0.01f - position.Y * 0.00001f;

            #region UPLASER
            if(isLanded)
            {
                // The counter only advances while landed, so a falling block never fires. Time
                // spent airborne pauses the countdown rather than resetting it.
                counter += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            // The charge window opens 0.75 s before the shot; sparkTimer rises at 1.4 per second, so
            // a charge effect spawns about every 0.07 s until the volley.
            if(shootDelay - counter < 0.75f)
            {
                if(sparkTimer < 0.1f)
                {
                    sparkTimer += 1.4f * (float)gameTime.ElapsedGameTime.TotalSeconds;

                }
                // This test comes after the increment, so a spark spawns in the same frame the
                // timer passes 0.1.
                if (sparkTimer > 0.1f)
                {
                    Main.level.addThing(new effects.sub.UpLaserCharge((int)x, (int)y - 16, 0, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
                    sparkTimer = 0;
                }
            }

            if(counter >= shootDelay)
            {
                // The volley is two EnemyLaserUp objects tied to this block, differing in their
                // bool and last int arguments. Resetting counter to 0 puts the next volley 4
                // landed seconds later.
                Main.level.addThing(new LevelThings.EnemyLaserUp(this, 0, true, 32));
                Main.level.addThing(new LevelThings.EnemyLaserUp(this, 0, false, 16));
                counter = 0;
            }
            #endregion

            #region EXTRA FOR FALLBLOCK
            if ( this.position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height )
            {
                this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height;
                this.isLandedTimer =  16;

                if (!this.isLanded)
                {
                    this.isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                }

            }


            else if (!this.isLanded)
            {
                this.position.Y += (float)(this.speed * gameTime.ElapsedGameTime.TotalSeconds);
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
                // Held at 140 while landed, so a block that loses support falls at that speed. Its
                // squish eases to zero by lerping at 12 times the frame time.
                this.speed = 140;
                this.scaleXY.Y = 1 - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            //BLOCK DETECT
            var other = checkBlocks(this.position.X, this.position.Y + 0.1f);
            if (other != null)
            {
                if(!isLanded)
                {
                    // On first contact it bounces, squishes the block below by 0.2, lands, and
                    // makes dust 10 pixels to each side. It adds 2 to screen shake while the shake
                    // is under its cap: 10 globally, 12 for the owner's player.
                    this.bounceOffset = 3;                    
                    other.bounceSquish = 0.2f;
                    this.isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);

                    Main.level.addThing(new effects.sub.DustEffect(this.position.X + 10, this.position.Y + 4,
                                      0, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new effects.sub.DustEffect(this.position.X - 10, this.position.Y + 4,
                                      2, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));

                    if(Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10) Global.SHAKEAMPLITUDE += 2;
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2 ;
                        else if(ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2; 

                    }
                }
                // Any contact refreshes the 16-frame grace timer, about 0.27 s at 60 fps, and
                // snaps this block flush onto the one below.
                this.isLandedTimer = 16;
                this.position.Y = other.position.Y - this.height;
            }
            //NO TILE DETECT
            else if (isLandedTimer <= 0)
            {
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
                // A touching bullet is killed and the three hit lists are reset to empty.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                otherBullet.Kill();
            }

            //PLAYER DETECT
            Player playerTest = checkCollisionPlayer(this.position.X, this.position.Y + 1);
            if (playerTest != null)
            {
                // The player found 1 pixel below must also overlap the block's span inset by 3
                // pixels, from x+3 to x+29 for a width of 32. Only a player whose state is "ALIVE"
                // is made to die.
                if (playerTest.x + (playerTest.width / 2) > this.x + 3 && playerTest.x - (playerTest.width / 2) < this.x + this.width - 3)
                {
                    if (playerTest.playerState == "ALIVE") playerTest.Dying();
                }
            }
            #endregion



        }

        public override void Kill()
        {
            // isDead is raised after base.Kill, exposing through a public flag that this block was
            // killed.
            base.Kill();
            isDead = true;
        }

        public override void Destroyed(bool coin = true)
        {
            // Base handling runs first. Then eight Debris pieces spawn at one point: two for each
            // of four third-argument values that step by 90, each pair with its own fourth
            // arguments.
            base.Destroyed(coin);

            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 10f, 53, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 100f, 52, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 190f, 43, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 280f, 42, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 10f, 55, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 100f, 54, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 190f, 45, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 280f, 44, true));

        }

        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);


        }
    }
}
