/*
 * A falling block that carries a Saw: Init creates a Saw bound to this block and adds it to the
 * level, and Kill removes the Saw along with the block. Each updateCollision drops the block with
 * growing speed and clamps it to the play-area floor or onto the block below. On first contact it
 * plays the landing sound, dust and screen shake, and it squashes the sprite while it rests. A
 * touching bullet is removed and the hit lists are emptied, but this method does not damage the
 * block. Destroyed passes false for coin to the base.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class SawBlock : Block
    {
        public SawBlock( int x, int y, int _id = 0 ) : base( x, y, _id )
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

            origin.X = 8;
            origin.Y = 8;

            spriteOffset.X = 8;
            spriteOffset.Y = 8;

            ClearAnimations();
            AddAnimation("all", 0, new[] { 53 });
            AddAnimation("hit", 0, new[] { 35 });

            currentAnim = "all";
            color = "all";
            spriteIndex = 0;

            // speed still holds the base class value here, and a falling block resets to it
            // whenever it is above the acceleration line.
            speedInit = speed;

            // maxHP's initializer runs before this body, so currentHP starts at 1.
            currentHP = maxHP;
        }

        private float isLandedTimer = 0f;
        private float isHitTimer = 0f;
        private bool isTheOneThatWasHit = false;

        public Vector2 moveVelocity;

        int maxHP = 1;
        int blinkDuration = 12;

        float newX, newY;

        bool matched = false;

        SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Saw mySaw;

        public override void Init()
        {
            base.Init();
            mySaw = new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Saw( this );
            Main.level.addThing( mySaw );
        }

        public override void updateCollision(GameTime gameTime)
        {
            if ( isLanded )
            {
                // A resting saw block is drawn upright.
                spriteRotation = 0;
            }

            // normal floor
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16f;
                if (!isLanded)
                {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(0.0f, 0.1f, -0.1f), 0);
                }
            }
            //FALL ON THE FLOOR
            else if (!isLanded)
            {
                // moveVelocity.Y holds this tick's fall distance. This method never resets it, so
                // after landing it keeps the last falling value.
                moveVelocity.Y = (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // Above this line, a few pixels over the top of the play area, speed stays at
                // speedInit. Below it speed grows each tick by accel times 0.75 + deltaAccel / 4,
                // scaled to 60 ticks per second, so deltaAccel 2 adds 1.25 accel per 1/60 s.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                {
                    speed += accel * (0.75f + deltaAccel / 4f) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    speed = speedInit;
                }
            }
            //IS LANDED
            else
            {
                // A resting block resets speed to 140, so a later drop below the line accelerates
                // from 140 rather than from the old speed.
                speed = 140;
                scaleXY.Y = 1f - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0f, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            // Probes 0.1 below the current position so that a block resting flush on another still
            // registers contact.
            Block hitBlock = checkBlocks(position.X, position.Y + 0.1f);
            if (hitBlock != null)
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    hitBlock.bounceSquish = 0.2f;
                    isLanded = true;

                    landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(0.0f, 0.1f, -0.1f), 0);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y+4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y+4, 2));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        // Increments of 2 stop once the global value reaches 10 and the owner's
                        // per-player value reaches 12, so repeated landings from 0 top out at
                        // those values.
                        if (Global.SHAKEAMPLITUDE < 10f)
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }

                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12f)
                        {
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        }
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12f)
                        {
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        }
                    }
                }
                else
                {
                    if (bounceSquish > 0f)
                    {
                        hitBlock.bounceSquish = bounceSquish * 0.7f;
                    }
                }

                // Every tick of contact refreshes the 16-tick grace. Once support is lost, the
                // timer counts down by 1 per 1/60 s, so the block starts falling again only about
                // 0.27 s later.
                isLandedTimer = 16f;
                position.Y = hitBlock.position.Y - height;
            }
            else
            {
                if (isLandedTimer <= 0f)
                {
                    isLanded = false;
                }
                else
                {
                    isLandedTimer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }

            Thing hitBullet;
            hitBullet = checkCollision("Bullet", position.X, position.Y + 1f);
            if (hitBullet != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                hitBullet.Kill();
            }
        }

        private void Boom()
        {
            Kill();
        }

        public override void Destroyed(bool coin = false)
        {
            // fakeout cuz destroyed through combos
            base.Destroyed(false);
        }

        public override void Kill()
        {
            mySaw.Kill();
            base.Kill();
        }

        public override void Animate(GameTime gameTime)
        {
            // Only the first frame of the current animation is ever shown, so 'all' shows 53 and
            // 'hit' shows 35.
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
