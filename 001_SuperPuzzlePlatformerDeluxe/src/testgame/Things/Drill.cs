/*
 * A drill block that falls into a play area, kills any living player directly beneath it, and
 * destroys the block it rests on. updateCollision runs the whole cycle each frame: the player
 * check, then falling with acceleration once near the play area, then landing with dust and screen
 * shake, and finally destroying the block below. Animate and Draw replace the usual block look
 * with a two-frame loop plus an extra tile. The extra tile is needed because the body is 32 pixels
 * tall but each sprite tile is 16.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    using System;
    using SuperPuzzlePlatformerDeluxe.zaltazo;
    using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
    using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;

    using System.Linq;

    using Multiplayer = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer;

    /**
     * Block that drills downwards, destroying the blocks below it.
     */

    internal class Drill : Block
    {
        /// <summary>
        /// Grace period counted in sixtieths of a second. While it is above zero, the drill stays
        /// landed even if nothing is beneath it.
        /// </summary>
        private float isLandedTimer;
        private int maxHP = 1;

        private float isHitTimer;
        private bool isTheOneThatWasHit;
        private Vector2 moveVelocity;

        float newX;
        float newY;

        bool matched;
        int blinkDuration = 12;

        protected SoundEffect spawn;

        public Drill(int x, int y) 
            : base(x, y, 0)
        {
            this.type = "Block";

            sprite = Main.content.Load<Texture2D>("BlockSheet01b");
            spawn  = Main.content.Load<SoundEffect>("audio/drill_rev");

            spriteWidth = 16;
            spriteHeight = 16;
            width = 16;
            // Collision is 16 by 32 while each sprite tile is 16 by 16; the origin offset and the
            // extra tile in Draw cover the upper half.
            height = 32;
            isAnimated = true;
            position.X = x;
            position.Y = y;

            layer = 0.201f;
            origin.X = 0;
            origin.Y = -16;
            
            spriteOffset.X = 0;
            spriteOffset.Y = 0;

            ClearAnimations();
            AddAnimation("all", 60, 12, 13);
            AddAnimation("hit", 0, 5);
            currentAnim = "all";

            color = "all";

            // speedInit keeps the starting fall speed so it can be restored while the drill is
            // still above the play area.
            speed = 22;
            maxSpeed = 140;
            speedInit = speed;
            currentHP = maxHP;

            spriteIndex = 12;
        }

        public override void Init()
        {
            base.Init();
            // Plays the rev sound once, when the drill is initialised in the level.
            spawn.Play(Global.sfxVolume, 0, 0);
        }

        public override void updateCollision(GameTime gameTime)
        {
            // A player one pixel below dies only if its span, x plus or minus half its width,
            // overlaps the drill's inner span from x + 4 to x + width - 4. For a drill at x = 100
            // that inner span is 104 to 112, so an alive player 8 wide at x = 101 (span 97 to 105)
            // is killed.
            Player p = checkCollisionPlayer(position.X, position.Y + 1);
            if (
                p != null 
                && p.x + p.width / 2 > x + 4 
                && p.x - p.width / 2 < x + width - 4 
                && p.playerState == "ALIVE"
                ) {
                p.Dying();
            }
            
            // The drill is removed once it reaches the bottom of the play area.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT) {
                Kill();
            } else if (!isLanded) {
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
                
                // Above a line one tile plus 16 pixels over the play area, the fall speed is held
                // at its start value. Below that line it grows by accel for each sixtieth of a
                // second.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 16) {
                    speed += (accel * (float)gameTime.ElapsedGameTime.TotalSeconds * 60);
                } else {
                    speed = speedInit;
                }
            } else {
                // While landed, speed is fixed at 140, the value a later fall begins with.
                speed = 140;
            }

            Thing t = checkBlocks(position.X, position.Y + 0.1f);

            if (t != null) {
                // Dust and shake happen only on the frame contact begins, because isLanded stays
                // true until the grace timer runs out.
                if (!isLanded) {
                    isLanded = true;
                    Main.level.addThing(
                        new DustEffect(
                            position.X + 10,
                            position.Y + 4,
                            0,
                            SPPSpriteEffect.Animation.oneshot,
                            SPPSpriteEffect.AnimationCurve.none,
                            SPPSpriteEffect.AnimationEffect.none,
                            SPPSpriteEffect.Effects.none
                            ));

                    Main.level.addThing(
                        new DustEffect(
                            position.X - 10,
                            position.Y + 4,
                            2,
                            SPPSpriteEffect.Animation.oneshot,
                            SPPSpriteEffect.AnimationCurve.none,
                            SPPSpriteEffect.AnimationEffect.none,
                            SPPSpriteEffect.Effects.none
                            ));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16) {
                        // Shake is added only while below each cap, so the global amplitude can
                        // reach just under 12 and each player's just under 14; for example, 9 + 2
                        // = 11.
                        if (Global.SHAKEAMPLITUDE < 10f) {
                            Global.SHAKEAMPLITUDE += 2f;
                        }

                        if (ownerID == 1 && Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12f) {
                            Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2f;
                        } else if (ownerID == 2 && Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12f) {
                            Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2f;
                        }
                    }
                }
                // Every contact frame refills the timer and snaps the drill so its bottom sits on
                // the block's top.
                isLandedTimer = 16;
                position.Y = t.position.Y - height;
            } else {
                if (isLandedTimer <= 0) {
                    isLanded = false;
                } else {
                    // With no block below, the timer drains 1 per sixtieth of a second; after
                    // about 16 such frames the drill falls again.
                    isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }

            // The same probe just below the drill finds the block it rests on and destroys it,
            // marking it as a drill kill first. The drill therefore works downward one block at a
            // time.
            Block b = checkBlocks(position.X, position.Y + 0.1f);

            if (b != null) {
                b.killByDrill = true;
                b.Destroyed(true);
            }
        }

        private void Boom() {
            Kill();
        }

        /// <summary>
        /// Left empty, so the drill skips the base class's hit-array registration.
        /// </summary>
        protected override void addToHitArray()
        {
            
        }

        /**
         * Override animation on "all" blocks because they look cool :D
         */
        public override void Animate(GameTime gameTime)
        {
            if (currentAnim != "")
            {
                // frameDelay grows by animSpeed / 30 per millisecond. With animSpeed 60 that is 2
                // per millisecond, so the 120 threshold advances a frame every 60 ms.
                frameDelay += (animSpeed / 30) * (float)gameTime.ElapsedGameTime.TotalSeconds * 1000;

                if (frameDelay > 40 * 3)
                {
                    frameDelay = 0;
                    animIndex++;
                    // Wrapping back to index 0 reports one full loop through animationComplete.
                    if (animIndex > Animations[currentAnim].Count() - 1)
                    {
                        animIndex = 0;
                        animationComplete();
                    }
                }

                if (animIndex <= Animations[currentAnim].Count && animIndex >= 0)
                {
                    spriteIndex = Animations[currentAnim].ElementAt(animIndex);
                }
            }
        }

        public override void Draw()
        {
            base.Draw();

            // Second pass: draws the sheet tile at 32,48, 16 pixels above the drill's position,
            // with the same tint, alpha, rotation, origin, scale and layer as the base sprite.
            SPPGraphics.Draw(
                sprite, 
                new Vector2(
                    (int) position.X + (int) spriteOffset.X, 
                    (int) position.Y + (int) spriteOffset.Y - 16
                ), 
                new Rectangle(
                    32, 
                    48, 
                    16, 
                    16
                ), 
                new Color(r, g, b) * spriteAlpha, 
                spriteRotation, 
                new Vector2(
                    origin.X + spriteOrigin.X, 
                    origin.Y + spriteOrigin.Y
                    ), 
                new Vector2(
                    scaleXY.X * scale, 
                    scaleXY.Y * scale
                ), 
                spriteEffect, 
                layer
            );
        }
    }
}
