/*
 * A falling block with one hit point that carries a ChainSaw companion. Init spawns the saw and
 * adds it to the level, and Kill removes the saw before the block itself, so the two are added and
 * removed together. Each collision update drops the block with growing speed until it rests on the
 * play-area floor or on another Block, plays the landing effects once per landing, and keeps the
 * block snapped on top of whatever holds it. A short landed timer lets it stay landed through
 * brief gaps under it. Any bullet touching it is removed and the global and per-player hit lists
 * are cleared.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using System.Linq;
using System.Collections.Generic;
namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
	class ChainSawBlock : Block
	{
		/// <summary>
		/// Counts down from 16 in 60-fps frame units once support vanishes; isLanded clears only
		/// when it reaches zero, about 0.27 s at 60 fps.
		/// </summary>
		private float isLandedTimer = 0;
		private int maxHP = 1;
		private float isHitTimer = 0;
		private int blinkDuration = 12;
		private bool isTheOneThatWasHit = false;
	
		public Vector2 moveVelocity;
		
		private float newX;
		private float newY;
		private bool matched = false;
		
		public ChainSaw mySaw;
		
		private int upDelay = 1;
		
		/// <summary>
		/// _upDelay is only stored here; Init later hands it to the ChainSaw, so it must be set
		/// before Init runs.
		/// </summary>
		public ChainSawBlock(int x, int y, int _upDelay = 1, int _id = 0) : base(x, y, _id)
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
			
			upDelay = _upDelay;
			
			origin.X = 8;
			origin.Y = 8;
			spriteOffset.X = 8;
			spriteOffset.Y = 8;
			
			ClearAnimations();
			AddAnimation("all", 0, new []{56});
			AddAnimation("hit", 0, new []{35});
			currentAnim = "all";
			color = "all";
			spriteIndex = 0;
			
			// Remembers the starting fall speed so the fall can be reset to it while the block is
			// still above the play area.
			speedInit = speed;
			
			currentHP = maxHP;
			
		}
		
		public override void Init()
		{
			
			base.Init();
			
			mySaw = new ChainSaw(this, upDelay);
			Main.level.addThing(mySaw);
			
		}
		
		public override void updateCollision(GameTime gameTime)
		{
			
			// Reaching the play-area bottom clamps the block so its bottom edge rests there and
			// counts as landing; the sound plays only on the first frame of that landing.
			if(position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
			{	
				
				position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
				isLandedTimer = 16;
				if(!isLanded)
				{
					isLanded = true;
					landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(new float[]{0.0f, 0.1f, -0.1f}), 0f);
				}
				
			}else if(!isLanded)
			{
				
				moveVelocity.Y = (float)(this.speed*gameTime.ElapsedGameTime.TotalSeconds);
				
				position.Y = (float)(position.Y + this.speed*gameTime.ElapsedGameTime.TotalSeconds);
				
				// Acceleration starts only after the block has dropped past a point just above the
				// top of the play area. It is scaled by elapsed seconds times 60, so with
				// deltaAccel 0 each 60-fps frame adds 0.75 × accel.
				if(position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
				{
					speed += accel*(0.75f + (deltaAccel / 4)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
				}else{
					speed = speedInit;
				}
				
			}else
			{
				// While landed, the squish from the landing bounce eases back toward zero and the
				// fall speed is preset to 140 for the next drop.
				speed = 140f;
				scaleXY.Y = 1.0f - bounceSquish;
				bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
			}
			
			
			// Probes 0.1 px below the current position so a block resting exactly on another still
			// finds it.
			Block blockOn = checkBlocks(position.X, position.Y + 0.1f);
			if(blockOn != null)
			{
				
				if(!isLanded)
				{
					
					bounceOffset = 3;
					blockOn.bounceSquish = 0.2f;
					isLanded = true;
					
					landSound.Play(Global.sfxVolume*0.75f, AC.ChooseFloat(new float[]{0.0f, 0.1f, -0.1f}), 0f);
					
					Main.level.addThing(new DustEffect(position.X+10, position.Y+4, 0));
					Main.level.addThing(new DustEffect(position.X-10, position.Y+4, 2));
					
					// Shake grows by 2 per landing and stops growing once it reaches 10. The
					// per-player amplitude, chosen by ownerID, stops at 12. A value of 9 can
					// therefore still step to 11.
					if(Global.PLAYERSTATE != "DEAD" && position.Y > 16 )
					{
						if(Global.SHAKEAMPLITUDE < 10){
							Global.SHAKEAMPLITUDE += 2f;
						}
						if(ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12){
							Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2f;
						}else if(ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12){
							Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2f;
						}
					}
					
				}else
				{
					
					// Passes 70% of this block's remaining squish to the block beneath, so a stack
					// wobbles together.
					if(bounceSquish > 0) blockOn.bounceSquish = bounceSquish * 0.7f;
					
				}
				
				// Snapping onto the supporting block and refilling the timer keep the block steady
				// even if this step's movement overshot it.
				isLandedTimer = 16;
				position.Y = blockOn.position.Y - height;
				
			}else
			{
				if(isLandedTimer <= 0)
				{
					isLanded = false;
				}else{
					isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
				}
			}
			
			// Bullets are checked 1 px below the position; a hit does no damage to this block, it
			// only clears the hit lists and removes the bullet.
			var bullet = checkCollision("Bullet", position.X, position.Y + 1);
			if(bullet != null)
			{
				Global.HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
				bullet.Kill();
			}
			
		}
		
		private void Boom()
		{
			Kill();
		}
		
		public override void Destroyed(bool coin = false)
		{
			
			// Ignores the caller's coin flag and always passes false to the base.
			base.Destroyed(false);
			
		}
		
		public override void Kill()
		{
			
			// The saw is removed first; it is created in Init, so Kill relies on Init having run.
			mySaw.Kill();
			
			base.Kill ();
			
		}
		
		public override void Animate(GameTime gameTime)
		{
			// Shows only the first frame of the current animation, so switching currentAnim
			// between "all" and "hit" swaps between frames 56 and 35 with no frame stepping.
			spriteIndex = Animations [currentAnim].ElementAt(0);
		}

	}
}
