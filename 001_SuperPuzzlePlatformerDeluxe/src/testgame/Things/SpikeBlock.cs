/*
 * A falling spike block, tagged Spikes, with the same fall-and-land handling as the saw block: it
 * accelerates downward and clamps to the play-area floor or the block below. On first contact it
 * plays the landing sound, dust and shake. It draws a 32 by 32 frame over a 16 by 16 hitbox and,
 * when it settles, sets its draw layer from its height, so lower spikes get a larger layer value.
 * Bullets that touch it are removed and the hit lists are emptied without harming the block.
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
    public class SpikeBlock : Block
    {
        public SpikeBlock( int x, int y, int id = 0 ) : base( x, y, id )
        {
            type = "Block";

            tag = "Spikes";

            sprite = Main.content.Load<Texture2D>("BlockSheet01b");
            spriteWidth = 32;
            spriteHeight = 32;

            width = 16;
            height = 16;

            isAnimated = true;

            position.X = x;
            position.Y = y;

            // _layer's initializer has already run, so the block sits at layer 0.2 until it lands.
            layer = _layer;

            origin.X = 8;
            origin.Y = 8;

            spriteOffset.X = 0;
            spriteOffset.Y = 0;

            ClearAnimations();
            AddAnimation("all", 0, new[] { 4 });
            AddAnimation("hit", 0, new[] { 5 });
            spriteIndex = 0;

            currentAnim = "all";
            color = "all";

            speedInit = speed;

            // Animate replaces spriteIndex with the first frame of currentAnim on each update,
            // which for 'all' is also 4.
            spriteIndex = 4;

            currentHP = maxHP;
        }

        private float isLandedTimer = 0f;
        private float isHitTimer = 0f;
        private bool isTheOneThatWasHit = false;

        private Vector2 moveVelocity;

        int maxHP = 1;
        int blinkDuration = 12;

        float newX, newY;

        bool matched = false;

        private float _layer = 0.2f;

        public override void updateCollision(GameTime gameTime)
        {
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

                // Depth grows with y: landing at y 200 gives 0.2 + 0.002 = 0.202. It is set on
                // every tick at the floor, but on another block only at first contact.
                layer = _layer + position.Y * 0.00001f;
            }
            //FALL ON THE FLOOR
            else if (!isLanded)
            {
                // Unlike the saw block, no velocity is recorded while falling; only position and
                // speed change.
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // Speed stays at speedInit until the block passes a line a few pixels above the
                // play area. Below it, speed grows each tick by accel times 0.75 + deltaAccel / 4,
                // scaled so that 1/60 s adds exactly that amount.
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
                // A resting block reverts to speed 140. Its vertical scale follows bounceSquish,
                // which decays toward 0 at a rate of 12 per second of frame time.
                speed = 140;
                scaleXY.Y = 1f - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0f, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            Block hitBlock = checkBlocks(position.X, position.Y + 0.1f);
            if (hitBlock != null)
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    hitBlock.bounceSquish = 0.2f;

                    layer = _layer + position.Y * 0.00001f;

                    isLanded = true;

                    landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(0.0f, 0.1f, -0.1f), 0);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y+4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y+4, 2));

                    // Landings with y at most 16, or while the player is dead, skip the shake.
                    // Otherwise the global amplitude gets +2 until it reaches 10 and the owner's
                    // per-player amplitude gets +2 until it reaches 12.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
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

                isLandedTimer = 16f;
                position.Y = hitBlock.position.Y - height;
            }
            else
            {
                // The 16-tick grace keeps the block landed for about 0.27 s after it loses
                // support, so a brief gap under it does not start a fall.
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
            // A bullet contact replaces the global and both per-player hit lists with new empty
            // lists before the bullet is removed.
            if (hitBullet != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                hitBullet.Kill();
            }
        }

        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
