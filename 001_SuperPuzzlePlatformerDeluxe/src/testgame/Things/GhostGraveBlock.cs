/*
 * A falling grave block: it drops into the play area, lands on the floor or on another block, and
 * once settled spawns one Ghost and keeps a reference to it. updateCollision handles all of the
 * movement, landing, bullet contact and ghost spawning on each step. Destroyed kills the ghost
 * along with the grave, and addToHitArray makes the ghost blink when the grave is hit. A landing
 * raises the global shake and the owning player's shake, and it sets a layer that grows with y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using System.Collections.Generic;
using System.Linq;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class GhostGraveBlock : Block
    {
        private int maxHP = 1;

        private float isLandedTimer = 0;
        private float isHitTimer = 0;
        private int blinkDuration = 12;
        private bool isTheOneThatWasHit = false;

        private Vector2 moveVelocity = Vector2.Zero;

        private float newX;
        private float newY;

        private float _layer = 0.2f;

        private bool matched = false;
        private bool spawned = false;

        private Ghost ghost;

        public GhostGraveBlock(int x, int y, int _id = 0)
            : base(x, y, _id)
        {
            type = "Block";
            tag = "Grave";
          
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 32;
            spriteHeight = 32;
            width = 16;
            height = 16;

            isAnimated = true;

            position.X = x;
            position.Y = y;
            layer = _layer;

            origin.X = width / 2;
            origin.Y = height / 2;
            spriteOffset.X = 0f;
            spriteOffset.Y = 0f;

            ClearAnimations();
            //Add animations
            AddAnimation("all", 0, new int[] { 15 });
            AddAnimation("hit", 0, new int[] { 16 });

            spriteIndex = 0;
            currentAnim = "all";
            color = "all";

            speedInit = speed;
            currentHP = maxHP;
        }

        public override void updateCollision(GameTime gameTime)
        {
            bool wasLanded = isLanded;

            // At or below the play-area bottom, the block is snapped so its bottom edge sits on
            // the floor. The landing sound plays only on the step where the block first becomes
            // landed.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                // For example, a y of 100 adds 0.001 to the base layer of 0.2.
                layer = _layer + (position.Y * 0.00001f);
                if (!isLanded)
                {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, global::zaltazo.AC.ChooseFloat(0f, 0.1f, -0.1f), 0);
                }
            }
            else
            {
                if (!isLanded)
                {
                    position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                    // Speed stays at speedInit until the block comes near the play area's top
                    // edge, at one tile plus its height above it, less 6. After that, speed grows
                    // by accel scaled with deltaAccel and with 60*dt, which keeps the rate per
                    // frame steady at 60 fps.
                    if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                    {
                        speed += accel * (0.75f + deltaAccel / 4f) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                    }
                    else
                    {
                        speed = speedInit;
                    }
                }
                else//fake land
                {
                    // While still flagged as landed but with nothing below, the block is not moved
                    // here. Speed is primed to 140 for when the grace timer runs out, and the
                    // squash eases back toward 0.
                    speed = 140f;
                    scaleXY.Y = 1f - bounceSquish;
                    bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12f);
                }
            }
            // Looks for a block 0.1 pixels below, so a block resting exactly on another counts as
            // touching it.
            Block blockBelow = checkBlocks(position.X, position.Y + 0.1f);
            if (blockBelow != null) //we hit the ground!
            {
                if (!isLanded)
                {
                    bounceOffset = 3;
                    blockBelow.bounceSquish = 0.2f;
                    isLanded = true;
                    layer = _layer + (position.Y * 0.00001f);
                    landSound.Play(Global.sfxVolume * 0.75f, global::zaltazo.AC.ChooseFloat(0f, 0.1f, -0.1f), 0);

                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));

                    // Shake applies only while the player is not dead and the block is below a y
                    // of 16. The global shake adds 2 while under 10, and the owner's shake, chosen
                    // by ownerID 1 or 2, adds 2 while under 12. So a global value of 9 can reach
                    // 11.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10)
                            Global.SHAKEAMPLITUDE += 2;
                        //multiplayer
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                    }
                }
                else
                {
                    // When already landed, the block passes 70% of its remaining squash to the
                    // block below, so a bounce carries down the stack.
                    if (bounceSquish > 0)
                    {
                        blockBelow.bounceSquish = bounceSquish * 0.7f;
                    }
                }
                // Any contact refreshes the 16-frame grace period and snaps the block flush on top
                // of the one below.
                isLandedTimer = 16;
                position.Y = blockBelow.position.Y - height;
            }
            else
            {
                // Without support, the block stays landed until this timer reaches 0. It counts
                // down by 60*dt per step, which is about 16 frames at 60 fps.
                if (isLandedTimer <= 0)
                {
                    isLanded = false;
                }
                else
                {
                    isLandedTimer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
                }
            }
            // A bullet one pixel below is killed and all three hit lists are replaced with empty
            // ones. The grave's HP is not changed here.
            Thing t = checkCollision("Bullet", position.X, position.Y + 1);
            if (t != null)
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                t.Kill();
            }
            wasLanded = isLanded;
            // The spawned flag limits each grave to one ghost. The ghost is created on the first
            // landed step below PLAY_AREA_OFFSET_Y - 20, placed 8 pixels right of and 12 pixels
            // above the grave, and given myGrave pointing back to it.
            if (wasLanded && spawned == false && y > Global.PLAY_AREA_OFFSET_Y - 20)
            {
                spawned = true;
                ghost = new Ghost((int)x + 8, (int)y - 12);
                ghost.myGrave = this;
                Main.level.addThing(ghost);
            }
        }

        private void Boom()
        {
            Kill();
        }

        /// <summary>
        /// Always passes false to the base, whatever coin is given, and then kills the ghost so it
        /// does not outlive its grave.
        /// </summary>
        public override void Destroyed(bool coin = false)
        {
            base.Destroyed(false);
            if (ghost != null)
            {
                ghost.Kill();
            }
        }

        protected override void addToHitArray()
        {
            //Just in case...
            base.addToHitArray();
            if (ghost != null)
            {
                // Gives the ghost hit feedback by setting its isHitTimer to 3 and starting its
                // blink.
                ghost.isHitTimer = 3;
                ghost.onBlink.Start();
            }
        }

        public override void Animate(GameTime gameTime)
        {
            // Always shows the first frame listed for the current animation, so the sprite never
            // cycles.
            spriteIndex = (Animations[currentAnim].ElementAt(0));
        }
    }
}
