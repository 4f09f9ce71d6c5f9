/*
 * Runs a one-hit ash block that falls, lands on the play-area floor or on another block, and then
 * waits to be destroyed. updateCollision moves the block and handles landing, bullet hits and the
 * lava rule on every update. A bullet touching it, or a non-ash block resting on it while the lava
 * rule applies, ends in Boom and then Destroyed. Animate holds the block on one fixed frame.
 */
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class AshBlock : Block
    {
        private float isLandedTimer = 0;
        private float isHitTimer = 0;

        private bool isTheOneThatWasHit = false;

        private Vector2 moveVelocity;
        private float newX;
        private float newY;
        private bool matched = false;

        /// <summary>
        /// Sets currentHP in the constructor, so the block starts with one hit point.
        /// </summary>
        private int maxHP = 1;
        private int blinkDuration = 12;

        public AshBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            this.type = "Block";
            this.tag = "AshBlock";
            this.sprite = Main.content.Load<Texture2D>("BlockSheet02");
            this.spriteWidth = 16;
            this.spriteHeight = 16;
            this.width = 16;
            this.height = 16;
            this.isAnimated = true;
            this.position.X = x;
            this.position.Y = y;

            this.layer = 0.201f;

            this.origin.X = 8;
            this.origin.Y = 8;
            this.spriteOffset.X = 8;
            this.spriteOffset.Y = 8;

            ClearAnimations();
            // Each animation has a single frame: 12 for "default" and 8 for "hit".
            AddAnimation("default", 0, new int[] { 12 });
            AddAnimation("hit", 0, new int[] { 8 });

            this.spriteIndex = 0;
            this.currentAnim = "default";
            this.color = "default";

            // Keeps the starting fall speed, so the block can return to it while it is above the
            // play area.
            this.speedInit = this.speed;

            this.currentHP = this.maxHP;
        }

        public override void updateCollision(GameTime gameTime)
        {
            // Clamps the block to the floor, then re-arms the 16-frame landed grace timer. The
            // sound plays only on the update where isLanded first turns true.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height) //Colision with bottom of the platform
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                if (!isLanded)
                {
                    isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new[] { 0, 0.1f, -0.1f }), 0f);
                }
            }
            else if (!isLanded)
            {
                //All around physics
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // Acceleration starts only once the block has dropped into the play area. Until
                // then, speed stays at speedInit.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                {
                    // Scaled to 60 updates per second. With deltaAccel at 0, each 1/60 s adds 0.75
                    // of accel to speed.
                    speed += accel * (0.75f + (deltaAccel / 4f)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    speed = speedInit;
                }
            }
            else
            {
                // Resets the fall speed used after the block leaves the ground. The lerp then
                // eases the vertical squish back toward 0.
                speed = 140;

                scaleXY.Y = (1f - bounceSquish);
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            //Collision with any blocks below
            Block collisionDown = checkBlocks(position.X, position.Y + 0.1f);
            // Landing on a block squishes the block below and triggers dust, sound and screen
            // shake once. Later updates only pass part of the remaining squish down.
            if (collisionDown != null)
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    collisionDown.bounceSquish = 0.2f;
                    isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new[] { 0, 0.1f, -0.1f }), 0f);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));

                    // No shake while the player is dead or the block is near the top of the
                    // screen.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        // The shake grows in steps of 2 while it is under the cap. From 9 it
                        // reaches 11, and from 11 a per-player shake reaches 13.
                        if (Global.SHAKEAMPLITUDE < 10)
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }

                        // VERSUS MODE SHAKE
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
                    collisionDown.bounceSquish = bounceSquish * 0.7f;
                }

                // Each frame spent resting on a block resets the grace timer and snaps the block
                // flush on top of the one below.
                isLandedTimer = 16;
                position.Y = collisionDown.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                // isLanded turns false only after about 16 frames with no support, which keeps
                // brief gaps from restarting the fall.
                isLanded = false;
            }
            else
            {
                isLandedTimer -= (float)1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }

            //Collision with bullets above
            Thing c = checkCollision("Bullet", position.X, position.Y + 1);
            if (c != null)
            {
                // All three hit lists are replaced before the block is destroyed.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                c.Kill();
                Boom();
            }

            //Lava mechanic
            if (Global.CURRENT_WAVE != 5)
            {
                if (ownerID == 0)
                {
                    Block blockAbove = checkBlocks(position.X, position.Y - 0.1f);
                    if (blockAbove != null && blockAbove.tag != "AshBlock")
                    {
                        Boom();
                    }
                }
                else if (ownerID == 1 && !MultiplayerLevel2.lava2Up)
                {
                    Block blockAbove = checkBlocks(position.X, position.Y - 0.1f);
                    if (blockAbove != null && blockAbove.tag != "AshBlock")
                    {
                        Boom();
                    }
                }
                else if (ownerID == 2 && !MultiplayerLevel2.lava1Up)
                {
                    Block blockAbove = checkBlocks(position.X, position.Y - 0.1f);
                    if (blockAbove != null && blockAbove.tag != "AshBlock")
                    {
                        Boom();
                    }
                }
            }
        }

        private void Boom()
        {
            Destroyed();
        }

        public override void Animate(GameTime gameTime)
        {
            // Always shows the first frame of the current animation and does not step through
            // frames over time.
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
