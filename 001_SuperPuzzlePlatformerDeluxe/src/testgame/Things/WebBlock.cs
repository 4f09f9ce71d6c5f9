/*
 * A web tile that flags a grounded player standing on it as webbed and wears away while they stay,
 * fading in four alpha steps before killing itself. It falls and lands with the same 16-frame
 * grace timer as the vase block. Its fall acceleration uses a factor of 75, and its first landing
 * squishes itself rather than the block below. Bullet or melee contact resets the shared hit
 * lists, destroys it through Boom and scatters four debris pieces.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
    class WebBlock : Block {
        float isLandedTimer = 0;
        float isHitTimer = 0;
        int maxHP = 2;
        int blinkDuration = 12;
        bool isTheOneThatWasHit;
        /// <summary>
        /// Remaining life, counting down from 1. Standing drains it at 1.5 per second, so a player
        /// who stays put empties it in about 0.67 s.
        /// </summary>
        float killTime = 1;
        Vector2 moveVelocity;
        float newX;
        float newY;
        bool matched = false;
        Thing cBullet;
        Thing cMelee;

        public WebBlock(int x, int y, int _id = 0) : base(x, y, _id) {
            type = "Block";
            tag = "Web";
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
            // spriteIndex stays at 8 because Animate is overridden empty; only running out of
            // killTime changes it, to 0.
            spriteIndex = 8; /* lvl1 */
            color = "default";
            speedInit = speed;
            currentHP = maxHP;
            // Unlike the vase, this block's Boom spawns no collectables.
            givesTreasure = false;
        }

        public override void Init() {
            base.Init();
        }

        public override void updateCollision(GameTime gameTime) {
            // Looks one pixel above the top edge for a player. Only a player who is on the ground
            // is webbed and wears the web down.
            Player player = checkCollisionPlayer(position.X, position.Y - 1);
            if (player != null) {
                if (player.onGround == true) {
                    player.isWebed = true;
                    killTime -= 1.5f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }
            // Alpha steps down as killTime falls. For example, after 0.3 s of standing killTime is
            // 0.55, which picks 0.65. At exactly 1 the alpha is left unchanged.
            if (killTime < 0.25) {
                spriteAlpha = 0.3f;
            } else if (killTime < 0.5) {
                spriteAlpha = 0.5f;
            } else if (killTime < 0.75) {
                spriteAlpha = 0.65f;
            } else if (killTime < 1) {
                spriteAlpha = 0.8f;
            }
            // Kill runs on every update once killTime reaches 0 or below, and the rest of this
            // method still runs after it in the same call.
            if (killTime <= 0) {
                spriteIndex = 0;
                Kill();
            }
            float PlayAreaBottom = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;

            if (position.Y >= PlayAreaBottom) {
                position.Y = PlayAreaBottom;
                isLandedTimer = 16;
                // Reaching the play-area floor lands the block silently, with no sound, dust or
                // shake.
                isLanded = true;
            } else {
                if (isLanded == false) {
                    position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
                    // increase speed of falling over time...
                    if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6) {
                        // Same gated acceleration as the vase, but the factor of 75 instead of 60
                        // makes webs speed up faster.
                        speed += accel * (0.75f + deltaAccel / 4) * (float)gameTime.ElapsedGameTime.TotalSeconds * 75;
                    } else {
                        speed = speedInit;
                    }
                } else {
                    speed = 140;
                    scaleXY.Y = 1.0f - bounceSquish;
                    bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
                }
            }

            Block blockBelow = checkBlocks(position.X, position.Y + 0.1f);
            if (blockBelow != null) {
                if (isLanded == false) {
                    // The squish is set on this block itself. There is no landing sound, and no
                    // ongoing squish is handed to the block below.
                    bounceSquish = 0.2f;
                    isLanded = true;
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16) {
                        // Global shake rises by 2 while under 10, so from 9 it can reach 11. Each
                        // owner's shake rises by 2 while under 12.
                        if (Global.SHAKEAMPLITUDE < 10) {
                            Global.SHAKEAMPLITUDE += 2;
                        }
                        if(ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12) {
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        } else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12) {
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        }
                    }
                }

                isLandedTimer = 16;
                position.Y = blockBelow.position.Y - height;
            } else {
                if (isLandedTimer <= 0) {
                    isLanded = false;
                } else {
                    // Grace countdown at 60 per second; isLanded clears about 16/60 s after
                    // support is lost.
                    isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }
            // The bullet is not killed here, unlike in VaseBlock.
            Thing cBullet = checkCollision("Bullet", position.X, position.Y + 1);
            if (cBullet != null) {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                Boom();
                // Boom has already called Destroyed(false) before killTime is reduced and the four
                // debris pieces are added.
                killTime -= 1;
                Main.level.addThing(new Debris((int)x + 4, (int)y, 10, 33, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 100, 32, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 190, 23, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 280, 22, true));
            }
            cMelee = checkCollision("Melee", position.X, position.Y + 1);
            if (cMelee != null) {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                Boom();
                killTime -= 1;
                Main.level.addThing(new Debris((int)x + 4, (int)y, 10, 33, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 100, 32, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 190, 23, true));
                Main.level.addThing(new Debris((int)x + 4, (int)y, 280, 22, true));
            }
        }

        /// <summary>
        /// Only destroys the block; its callers add the debris after this returns.
        /// </summary>
        void Boom() {
            Destroyed(false);
        }

        /// <summary>
        /// Empty override, so no animation step rewrites spriteIndex.
        /// </summary>
        public override void Animate(GameTime gameTime) {
            
        }
    }
}
