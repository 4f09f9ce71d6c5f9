/*
 * Implements a breakable crate block. Each update it falls with acceleration until it rests on the
 * play-area floor or on another block, squashes, and passes a share of that squash to the block
 * below. It breaks when a bullet or melee hit touches it, or when a block not tagged "Vase" rests
 * on it. Breaking spawns four debris pieces and a random number of collectables, then destroys the
 * crate. The "Vase" tag it gives itself is what lets crates stack on crates without breaking each
 * other.
 */
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class CrateBlock : Block
    {
        float isLandedTimer = 0.0f;
        float isHitTimer = 0.0f;
        bool isTheOneThatWasHit = false;
        Vector2 moveVelocity;
        private float newX = 0.0f;
        private float newY = 0.0f;

        bool matched = false;
        int maxHP = 1;

        int blinkDuration = 12;


        public CrateBlock( int x, int y ,int _id=0)
            : base( x, y ,_id)
        {
            this.type = "Block";
            this.tag = "Vase";
            this.sprite = Main.content.Load<Texture2D>( "BlocksOther" );
            this.spriteWidth = 16;
            this.spriteHeight = 16;
            this.width = 16;
            this.height = 16;
            this.isAnimated = true;

            this.position.X = x;
            this.position.Y = y;

            this.layer = 0.201f;

            // Origin and sprite offset of 8 centre the 16 by 16 sprite.
            this.origin.X = 8;
            this.origin.Y = 8;

            this.spriteOffset.X = 8;
            this.spriteOffset.Y = 8;

            ClearAnimations();
            AddAnimation("default" , 0 ,40);
            AddAnimation("hit" , 0 ,40);
            this.spriteIndex = 0;
            this.currentAnim = "default";
            this.color = "default";

            // Falling speed that is restored whenever the crate is above the spawn line.
            this.speedInit = speed;
            
            this.currentHP = maxHP;
        }

        /// <summary>
        /// Runs the floor, falling, support and hit checks in that order each frame; the floor and
        /// support tests place the crate so that Y plus height is its bottom edge.
        /// </summary>
        public override void updateCollision( GameTime gameTime )
        {
            if ( this.position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height )
            {
                this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height;
                // isLandedTimer counts frames at 60 per second: 16 gives about 0.27 s during which
                // losing support does not restart the fall.
                this.isLandedTimer = 16.0f;
                if ( this.isLanded == false )
                {
                    this.isLanded = true;
                    landSound.Play( Global.sfxVolume * 0.75f, AC.ChooseFloat( 0,0.1f,-0.1f ), 0.0f );
                }
            }
            else if ( this.isLanded==false )
            {
                this.position.Y += this.speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Accelerates only once below a line one tile plus the crate's height above the
                // play area, moved down 6 pixels; above it speed stays at speedInit.
                if ( this.position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - this.height + 6 )
                {
                    // The factor 60 turns per-frame accel into per-second; deltaAccel adds a
                    // quarter of itself, so with deltaAccel 1 the multiplier is 1.0.
                    this.speed += this.accel * (0.75f + (this.deltaAccel / 4) ) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60.0f;
                }
                else
                {
                    this.speed = this.speedInit;
                }
            }
            else
            {
                // While resting, speed is preset to 140 for the next fall, and the squash eases
                // toward zero.
                this.speed = 40 * 3.5f;
                this.scaleXY.Y = 1.0f - this.bounceSquish;
                this.bounceSquish = MathHelper.Lerp( this.bounceSquish, 0.0f, (float)gameTime.ElapsedGameTime.TotalSeconds * 12 );
            }

            // Probes 0.1 pixel below for a supporting block.
            Block checkBlock = this.checkBlocks( this.position.X , this.position.Y + 0.1f );
            if ( checkBlock != null )
            {
                if ( this.isLanded == false )
                {
                    this.bounceOffset = 3.0f;
                    checkBlock.bounceSquish = 0.2f;
                    this.isLanded = true;
                    landSound.Play( Global.sfxVolume * 0.75f, AC.ChooseFloat( 0, 0.1f, -0.1f ), 0.0f );

                    Main.level.addThing(new Things.effects.sub.DustEffect( this.position.X + 10, this.position.Y + 4, 0, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none ));
                    Main.level.addThing(new Things.effects.sub.DustEffect( this.position.X - 10, this.position.Y + 4, 2, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none ));

                    // Shakes only while the player is alive and the crate is below Y 16. The
                    // global shake rises by 1 while under 10; a player's shake rises by 2 while
                    // under 12, so 11 can become 13.
                    if (Global.PLAYERSTATE != "DEAD" && this.position.Y>16)
                    {
                        if ( Global.SHAKEAMPLITUDE < 10 )
                        {
                            Global.SHAKEAMPLITUDE+=1;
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
                else if (this.bounceSquish > 0)
                {
                    // While still squashing, 70% of the squash passes down, so a stack ripples:
                    // 0.2 on this crate gives 0.14 below.
                    checkBlock.bounceSquish = this.bounceSquish * 0.7f;
                }
                this.isLandedTimer = 16.0f;
                this.position.Y = checkBlock.position.Y - this.height;
            }
            else
            {
                if ( isLandedTimer <= 0.0f )
                {
                    this.isLanded = false;
                }
                else
                {
                    this.isLandedTimer -= 1.0f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60.0f;
                }
            }

            // A bullet is used up by the hit; a melee hit found below is left in place.
            zaltazo.Thing hitBullet = this.checkCollision( "Bullet" , this.position.X , this.position.Y + 1 );
            if ( hitBullet != null )
            {
                // The global and both per-player hit lists are replaced with empty ones before the
                // crate breaks.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                hitBullet.Kill();
                this.Boom();
            }
            zaltazo.Thing hitMelee = this.checkCollision("Melee", this.position.X, this.position.Y + 1);
            if (hitMelee != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                this.Boom();
            }

            // A crate on top is left alone; any other block resting on it breaks it.
            Block blockAbove = this.checkBlocks( this.position.X, this.position.Y - 0.1f );
            if ( blockAbove != null )
            {
                if ( blockAbove.tag!="Vase" )
                {
                    this.Boom();
                }
            }
        }

        /// <summary>
        /// Adds four Debris pieces whose third arguments step by 90, then n collectables at X + 5
        /// shifted by the difference of two random values.
        /// </summary>
        private void Boom()
        {
            Main.level.addThing(new Things.effects.Debris((int)this.x + 4, (int)this.y, 10, 20, true));
            Main.level.addThing(new Things.effects.Debris((int)this.x + 4, (int)this.y, 100, 21, true));
            Main.level.addThing(new Things.effects.Debris((int)this.x + 4, (int)this.y, 190, 30, true));
            Main.level.addThing(new Things.effects.Debris((int)this.x + 4, (int)this.y, 280, 31, true));

            int n = AC.RandomInt( 4 ); //chance of multiple coins
            for ( int i = 0; i < n; i++ )
            {
                Main.level.addThing( new Collectable(
                    this.position.X + 5 + AC.RandomInt(5) - AC.RandomInt( 5 ),
                    this.position.Y + 5 ) );
            }

            this.Destroyed(true);
        }


        public override void Animate( GameTime gameTime )
        {
            // Always shows the first frame of the current animation, so the crate never visibly
            // animates.
            this.spriteIndex = Animations[currentAnim].ElementAt( 0 );
        }
    }
}
