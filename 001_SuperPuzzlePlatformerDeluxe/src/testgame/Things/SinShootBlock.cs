/*
 * A block that fires SinCanonBall projectiles sideways on a timer while obeying the same fall,
 * landing and stacking rules as other blocks. The constructor stores the period and offsets the
 * starting counter by the delay, and Init mirrors the sprite when the block faces left. Every
 * tick, updateCollision advances the timer and shakes the sprite with charge effects in the last
 * half second. It then shoots and resets, runs gravity and the floor and block-below checks, and
 * kills any touching Bullet.
 */
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    public class SinShootBlock : Block
    {
        private float isLandedTimer;
        private float isHitTimer;
        private bool isTheOneThatWasHit;

        private Vector2 moveVelocity;

        private float newX;
        private float newY;

        private bool matched;

		/// <summary>
		/// Firing period in seconds; counter is compared against it every tick.
		/// </summary>
		public float shootDelay;
		public float counter;
		/// <summary>
		/// Direction code: 0 shoots left from x - 12, 1 shoots right from x + 12, and other values
		/// never shoot.
		/// </summary>
		public int dir;
		SoundEffect shootSFX;

        private int maxHP = 1;
        private int blinkDuration = 12;

		public SinShootBlock (int x, int y, int _id = 0, int _dir = 0, float _delay = 0, float _shootSpeed = 3) : base (x, y, _id)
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

			// Subtracting the delay from a zero counter shifts only the first shot: _delay 0.5
			// with _shootSpeed 2 fires at 2.5 seconds, then every 2.
			counter = counter - _delay;

			dir = _dir;

			shootDelay = _shootSpeed;

			origin.X = 8;
			origin.Y = 8;

            spriteOffset.X = 8;
            spriteOffset.Y = 8;

			ClearAnimations();

            AddAnimation("all", 0, 41);
            AddAnimation("hit", 0, 46);

            spriteIndex = 0;
			currentAnim = "all";

			color = "all";

            speedInit = speed;
            currentHP = maxHP;

			shootSFX = Main.content.Load<SoundEffect>("audio/shoot_p4");
		}

		public override void Init ()
		{
			base.Init ();

			if(dir == 0)
				spriteEffect = SpriteEffects.FlipHorizontally;
		}

        public override void updateCollision(GameTime gameTime)
        {
			// Advanced by elapsed seconds, so shots keep real-time spacing at any frame rate.
			counter += 1 * (float)gameTime.ElapsedGameTime.TotalSeconds ;

			// True during the final 0.5 seconds before counter reaches shootDelay.
			if(shootDelay - counter < 0.5f){

				// The hundredths value of counter must be divisible by 13 (e.g. 1.30 gives 130),
				// so charge effects appear on scattered ticks, not every frame.
				if(Math.Floor(counter*100) % 13 == 0){
					int dirAssist = (dir == 0 ? -10 : 10);
					Main.level.addThing(new BulletCharge((int)x + dirAssist,(int)y - 1));
				}

				// Multiplying by pi/180 turns these degree offsets into radians for
				// spriteRotation.
				spriteRotation = AC.ChooseFloat(3.5f,-3.5f,2f,-2f,3f,-3f) * 0.017453292f;
			} else {
				spriteRotation = 0;
			}

			if(counter >= shootDelay){
				if(dir == 0) {
					shootSFX.Play(Global.sfxVolume, 0f,0f);
                    Main.level.addThing(new SinCanonBall((int)x - 12, (int)y, Global.LEFT));
				}
				if(dir == 1) {
					shootSFX.Play(Global.sfxVolume, 0f,0f);
                    Main.level.addThing(new SinCanonBall((int)x + 12, (int)y, Global.RIGHT));
				}
				// Reset to 0 rather than reduced by shootDelay, so time past the period is lost.
				counter = 0;

			}

			floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height + Global.floorYOffset;
			
            Block b = null;

			if (y >= floor)
            {
				y = floor;
                isLandedTimer = 1;

                if (!isLanded)
                {
                    isLanded = true;
                    if (moveVelocity.Y > 0.3f)
                    {
                        landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                        if (Global.SHAKEAMPLITUDE < 12)
                            Global.SHAKEAMPLITUDE += 2;
                    }
                }

                // Draw depth rises slightly with Y, so stacked blocks get distinct layers.
                layer = baseLayer + position.Y * 0.00001f;

            }
            else if (!isLanded)
            {
                position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
                // Near the top of the play area speed stays at speedInit; lower down it
                // accelerates in per-frame units (dt*60).
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                    speed += accel * (0.75f + (deltaAccel / 4f)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                else
                    speed = speedInit;
            }
            else
            {
                // Resting blocks keep speed at 140 and lerp their squish toward zero at a rate of
                // dt*12.
                speed = 140f;
                scaleXY.Y = 1 - bounceSquish;
                bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
            }

            // A block 0.1 pixel below counts as support.
            b = checkBlocks(position.X, position.Y + 0.1f);
            if (b != null)
            {
                // Runs only on the first tick of contact: a bounce, squish on the block below,
                // sound, two dust puffs and capped screen shake.
                if (!isLanded)
                {
                    bounceOffset = 3;
                    b.bounceSquish = 0.2f;

                    isLanded = true;

                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f,-0.1f), 0);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        // Adding 2 only while under 10 keeps the shake from exceeding about 12.
                        if (Global.SHAKEAMPLITUDE < 10)
                            Global.SHAKEAMPLITUDE += 2f;

                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        
                    }
                }
                else if (bounceSquish > 0)
                    b.bounceSquish = bounceSquish * 0.7f;

                // Refreshing the timer to 16 frames means isLanded survives short gaps beneath the
                // block; position then snaps on top of the block below.
                isLandedTimer = 16;
                position.Y = b.position.Y - height;
            }
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

			// Probes one pixel down for a Bullet; if one is found, the hit lists are replaced with
			// empty ones and the bullet is killed.
			Thing t = checkCollision("Bullet", position.X, position.Y + 1);

			if(t != null){
				Global.HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
				t.Kill();
            }
        }

        #region Animation

        public override void Animate(GameTime gameTime)
        {
                // Pins the sprite to the first frame of the current animation on every call.
                spriteIndex = Animations[currentAnim].ElementAt(0);
        }
        #endregion
    }
}
