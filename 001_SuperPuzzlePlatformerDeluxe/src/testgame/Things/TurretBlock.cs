/*
 * Makes a one-HP falling block with a turret sprite drawn on top. The turret turns at 90 degrees
 * per second while the player is alive and the game is playing. Falling and landing work like the
 * other falling blocks, with a landing sound and a squash effect passed down to the block below.
 * Bullets touching the turret are removed without harming it. Each time the block is added to the
 * hit array, it fires a TurretShot in the direction the turret faces.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
    class TurretBlock : Block {

        int maxHP = 1;

        private float isLandedTimer;
        private float isHitTimer;
        private bool isTheOneThatWasHit;

        int blinkDuration = 12;

        private Vector2 moveVelocity;
        private float newX, newY;
        private bool matched;

        private Texture2D turretSprite = Main.content.Load<Texture2D>("Turret");
        private float turretRotation = 0f;

        public TurretBlock(int x, int y, int _id = 0) : base(x, y,_id)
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

            origin.X = 16;
            origin.Y = 16;
            spriteOffset.X = 16;
            spriteOffset.Y = 16;
            
            //AddAnimation
            ClearAnimations();
            AddAnimation("all", 0, new int[] { 53 });
            AddAnimation("hit", 0, new int[] { 35 });
            currentAnim = "all";
            color = "all";

            //animation
            spriteIndex = 0;

            speedInit = speed;

            currentHP = maxHP;
        }

        public override void updateCollision(GameTime gameTime)
        {

            // Clears any tilt once the block is resting.
            if (isLanded)
            {
                spriteRotation = 0;
            }


            #region ground
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                // Plays the landing sound only on the update where the block first reaches the
                // floor, with a random pitch of 0 or ±0.1.
                if (!isLanded)
                {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new float[3] { 0f, 0.1f, -0.1f }), 0);
                }
            }
            else if (!isLanded)
            {
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // ACCEL
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                    speed += accel * (0.75f + deltaAccel/4f) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                else
                    speed = speedInit;
            }
            else
            {
                // While landed, squashes the block vertically by bounceSquish and eases
                // bounceSquish toward 0 at a rate of 12 times the frame time. For example, 0.2
                // makes the scale 0.8, and the block then returns toward full height.
                speed = 140;
                scaleXY.Y = 1f - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }
            #endregion


            #region blocks
            Block checkBlock = checkBlocks(position.X, position.Y + 0.1f);
            if (checkBlock != null)
            {
                if (!isLanded)
                {
                    // On first contact the block bounces up and squashes the block it landed on by
                    // 0.2.
                    bounceOffset = 3f;
                    checkBlock.bounceSquish = 0.2f;

                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(new float[3] { 0f, 0.1f, -0.1f }), 0);

                    Main.level.addThing(new DustEffect(position.X + 10f, position.Y + 4, 0));  
                    Main.level.addThing(new DustEffect(position.X - 10f, position.Y + 4, 2));

                    // impact
                    if (Global.PLAYERSTATE != "DEAD")
                    {
                        // impact trauma
                        if (position.Y > 16)
                        {
                            // Only adds 2 while the value is under 10, so the global shake can
                            // reach at most 11. Each player's shake is capped the same way at 13.
                            if (Global.SHAKEAMPLITUDE < 10)
                                Global.SHAKEAMPLITUDE += (float)2;

                            // PLAYER TRAUMA
                            if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                                Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2f;
                            else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                                Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2f;
                        }
                    }
                }
                else
                {
                    // Passes 70% of its own squash down to the block beneath, so a stack squashes
                    // less and less toward the bottom.
                    if (bounceSquish > 0)
                        checkBlock.bounceSquish = bounceSquish*0.7f;
                }
                isLandedTimer = 16;
                position.Y = checkBlock.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else
            {
                // Counts down about 60 per second, so support must be missing for roughly 16
                // frames before the block falls.
                isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }
            #endregion


            #region bullet hit check
            Thing checkBullet = checkCollision("Bullet", position.X, position.Y + 1);
            if (checkBullet != null)
            {
                // Clears all hit lists and removes the bullet. Unlike the glass block, it takes no
                // damage from this.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                checkBullet.Kill();
            }
            #endregion

        }
        /// <summary>
        /// Turns the turret at 90 degrees per second, but only while the player is alive and the
        /// game is playing.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.PLAYERSTATE == "ALIVE" && Global.GAMESTATE == "PLAY")
            {
                turretRotation += (float)gameTime.ElapsedGameTime.TotalSeconds * 90f;
            }
        }
        private void Boom()
        {
            Kill();
        }
        /// <summary>
        /// Always passes false, so no coin is given, whatever the caller asks for.
        /// </summary>
        public override void Destroyed(bool coin = false)
        {
            base.Destroyed(false);
        }
        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
        protected override void addToHitArray()
        {
            base.addToHitArray();
            // Fires the shot at the turret angle minus 90 degrees, which lines the shot up with
            // the way the turret sprite is drawn.
            Main.level.addThing(new TurretShot((int)x, (int)y, turretRotation - 90f));
        }
        public override void Draw()
        {
            base.Draw();
            // Draws the turret over the block, centred on it, with an 8-degree offset to its
            // angle. The layer is set just below the block's own layer.
            DrawSprite(turretSprite, (int)x - 8, (int)y-8, 1, MathHelper.ToRadians(turretRotation-8f), 1, layer-0.0075f, 1, 1, 1);
        }
    }
}
