/*
 * A falling piece of castle debris that acts as a Block while it falls and shatters into four
 * Debris when it meets a block or the floor of the play area. updateCollision moves it down with
 * growing speed. On landing on a block, it raises the shake amplitudes and squishes that block. It
 * clears the hit lists when a bullet touches it, then bursts. Animate cycles its two-frame
 * animation on its own frame timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

// Namespace
namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
	class CastleDebris : Block
	{		
		int maxHP = 1;
		
		int blinkDuration = 12;
		
		float isLandedTimer = 0;
		
		float isHitTimer = 0;
		
		bool isTheOneThatWasHit = false;
		
		Vector2 moveVelocity = Vector2.Zero;
		
		float newX = 0;
		
		float newY = 0;

        bool matched = false;
		
		public CastleDebris(int x, int y, int _id = 0) : base(x, y, _id)
		{						
			type = "Block";
				
			sprite = Main.content.Load<Texture2D>("BlocksOther");
				
			spriteWidth = 32;
			spriteHeight = 32;
			
				
			// The hit box is 16×16 inside a 32×32 sprite frame, with the origin at the centre of
			// the hit box.
			width = 16;
			height = 16;
				
			isAnimated = true;

			position.X = x;
			position.Y = y;
			layer = 0.201f;
				
			origin.X = 8;
            origin.Y = 8;

            spriteOffset.X = 0;
			spriteOffset.Y = 0;
			
			ClearAnimations();
            AddAnimation("all", 24, new[] { 9, 10 });
            AddAnimation("hit", 24, new[] { 5 });

            spriteIndex = 0;
			currentAnim = "all";
			
			color = "all";
				
			speed = 22;
			maxSpeed = 300;
			speedInit = speed;
				
			currentHP = maxHP;
		}
	
		public override void updateCollision(GameTime gameTime)
		{
			// The piece bursts once its top is within one height of the bottom edge of the play
			// area.
			if (y + 0 >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
			{
				Boom();
			}
			else if (!isLanded)
			{								
				y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
				
				// While the piece is above a line just over one tile above the play area, speed is
				// held at speedInit. Below that line, accel is added, scaled to a 60-per-second
				// frame.
				if (y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
				{
					speed += accel * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;					
				} else {
					speed = speedInit;
				}					
			}
			else
			{
				speed = 140;
                scaleXY.Y = 1 - bounceSquish;
				bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
			}
			
			
			Block myblock = checkBlocks(position.X, position.Y + 0.1f);

            if (myblock != null)
			{				
				if (isLanded == false)
				{
					bounceOffset = 3;
					
					myblock.bounceSquish = 0.2f;
					
					isLanded = true;
					
					// Shaking applies only while the player is not "DEAD" and only once the piece
					// is below y 16.
					if (Global.PLAYERSTATE != "DEAD" && y > 16)
					{
						// Each amplitude rises by 2 only while it is under its cap. From an even
						// start, the global amplitude stops at 10. The per-player amplitudes stop
						// at 12 in the same way, and ownerID 1 or 2 selects which player's
						// amplitude rises.
						if (Global.SHAKEAMPLITUDE < 10)
						{
							Global.SHAKEAMPLITUDE += 2;
						}
						
						if (ownerID == 1)
						{
							if (Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
							{
								Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
							}	
						}
						else if (ownerID == 2)
						{
							if (Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
							{
								Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
							}	
						}
					}
				}
				else
				{					
					if (bounceSquish > 0)
					{
						myblock.bounceSquish = bounceSquish * 0.7f;	
					}
				}
				
				// Sets a 16-frame grace period. With no block below, isLanded stays true until
				// this period has counted down in 60ths of a second.
				isLandedTimer = 16;				
				y = myblock.position.Y - height;
			}
			else if (isLandedTimer <= 0)
			{
				isLanded = false;
			}
			else
			{
				isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
			}	
			
			Thing collidedWith;

            collidedWith = checkCollision("Bullet", position.X, position.Y + 1);

			if (collidedWith != null)
			{
                // A bullet touch replaces the global hit list and both players' hit lists with
                // empty ones, and kills the bullet, not the debris.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                collidedWith.Kill();
			}

            // This is checked again after the landing logic, so the update in which the piece
            // lands also plays the landing sound, at a random pitch of 0, 0.1 or -0.1, and bursts
            // the piece.
            if (checkBlocks(position.X, position.Y + 0.1f) != null)
            {
                landSound.Play(Global.sfxVolume * (float)0.75, AC.ChooseFloat(new float[] { 0f, 0.1f, -0.1f }), (float)0);
                Boom();
            }
		}

        private void Boom()
        {
            // All four fragments start at the same point, four pixels right of x. Their third
            // arguments are 90 apart: 10, 100, 190 and 280.
            Main.level.addThing(new Debris((int)x + 4, (int)y, 10, 35, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 100, 34, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 190, 24, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 280, 25, true));
            Kill();
        }
		
		public override void Animate(GameTime gameTime)
		{
			if (_currentAnim != "")
			{
				// frameDelay grows by animSpeed/30 per millisecond. With an animSpeed of 24 and 60
				// updates per second, each update adds about 13.3, so one animation frame lasts 10
				// updates.
				if (frameDelay > 120.0)
				{
					frameDelay = 0.0;
					animIndex++;
					if (animIndex > Animations[_currentAnim].Count() - 1)
					{
						animIndex = 0;
						animationComplete();
					}
				}
				// This runs after any wrap back to 0, so the index is in range before the lookup.
				if (animIndex <= Animations[_currentAnim].Count && animIndex >= 0)
				{
					spriteIndex = Animations[_currentAnim].ElementAt(animIndex);
				}
				frameDelay += animSpeed / 30.0 * gameTime.ElapsedGameTime.TotalMilliseconds;
			}
		}
	}
}
