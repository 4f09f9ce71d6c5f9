/*
 * A short-lived smoke puff that grows, drifts along a direction given in degrees, bounces off
 * blocks and then shrinks away. Each FixedUpdate advances the killTime countdown and changes scale
 * and speeds for the current phase. It then calls collisionCheck to move the puff and resolve
 * block contacts, and removes the puff from Main.level once scale falls below 0.1. Draw renders
 * the base front sprite and then seven offset copies of backSprite cut from the same animation
 * frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub {
	public class SmokeEffectBb : SPPSpriteEffect {
		/// <summary>
		/// Countdown lowered by 1/60 each FixedUpdate; while it stays above zero the puff grows and
		/// keeps nearly full speed, and afterwards it shrinks and slows.
		/// </summary>
		public float killTime = 0.27f;
		protected float angle;
		
		protected float speedHor = 0.32f;
		protected float speedVer = 0.32f;
		
		/// <summary>
		/// Counts block contacts; once it reaches 4, collisionCheck skips block checks and vertical
		/// motion and sets layer to 0.4 instead.
		/// </summary>
		private int hit = 0;
		
		Texture2D backSprite;
		
		Block blockCollide;
		
		public SmokeEffectBb(float _x, float _y, int _direction = 0, Animation _animation = Animation.none, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none) 
		: base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {
			type = "effect";
			
			sprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/SmokeFront");
			backSprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/SmokeBack");
			if (Global.currentLevel == 5) {
				sprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/SnowSmoke");
				backSprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/SmokeSnowBack");
			}
			spriteWidth = 16;
			spriteHeight = 16;
			spriteOrigin.X = 6;
			spriteOrigin.Y = 6;
			spriteAlpha = 1;
			
			width = 12;
			height = 12;
			
			isAnimated = true;
			layer = 0.1f;
			
			// The four cases rotate the same four-frame loop so it starts on frame 0, 1, 2 or 3,
			// depending on the value AC.ChooseInt returns.
			switch(AC.ChooseInt(new int[] {0, 1, 2, 3})) {
				case(0) : AddAnimation("default", 30, new int[] {0, 1, 2, 3}); break;
				case(1) : AddAnimation("default", 30, new int[] {1, 2, 3, 0}); break;
				case(2) : AddAnimation("default", 30, new int[] {2, 3, 0, 1}); break;
				case(3) : AddAnimation("default", 30, new int[] {3, 0, 1, 2}); break;
			}
			currentAnim = "default";
			
			// Degrees to radians: _direction 90 gives about 1.5707, so sin is about 1 and the puff
			// moves along x, while 0 moves it only along y.
			angle = _direction * 0.017453f;
			
			x = x - 2;
			y = y - 2;
			
			// A returned 2, 1.5 or 1 gives a starting scale of 0.22, 0.165 or 0.11.
			scale = AC.ChooseFloat(new float[] {2, 1.5f, 1}) * 0.11f;
		}
		
		private void updateMovement() {
		}
		
		/// <summary>
		/// Moves x first and resolves side contacts, then moves y and resolves top and bottom
		/// contacts, querying checkBlocks again after each move. Each contact pushes the puff just
		/// outside the block edge and reverses that axis speed at 90% magnitude, so 0.32 becomes
		/// -0.288.
		/// </summary>
		protected virtual void collisionCheck(GameTime gameTime) {
			x += (float)Math.Sin(angle) * speedHor;
			if (hit < 4) {
				blockCollide = checkBlocks(position.X, position.Y);
				if (blockCollide != null) {
					if (position.Y + height / 2 > blockCollide.position.Y && position.Y - height < blockCollide.position.Y + blockCollide.height) {
					// The block's right edge lies within the puff's width, so the puff is placed
					// against that edge on its right side.
					if (position.X - (width / 2) < blockCollide.position.X + blockCollide.width && position.X + (width / 2) > blockCollide.position.X + blockCollide.width) {
						position.X = blockCollide.position.X + blockCollide.width + width / 2;
						speedHor *= -0.9f;
						hit += 1;
					}
					if (position.X + (width / 2) > blockCollide.position.X && position.X - (width / 2) < blockCollide.position.X) {
						position.X = blockCollide.position.X - width / 2;
						speedHor *= -0.9f;
						hit += 1;
						}
					}
				}
				y += (float)(Math.Cos(angle)) * speedVer;
				blockCollide = checkBlocks(position.X, position.Y);
				if (blockCollide != null) {
					if (position.X + width / 2 > blockCollide.position.X && position.X - width / 2 < blockCollide.position.X + blockCollide.width) {
						if (position.Y + height / 2 > blockCollide.position.Y && position.Y - height / 2 < blockCollide.position.Y) {
							position.Y = blockCollide.position.Y -height / 2;
							speedVer *= -0.9f;
							hit += 1;
						}
						if (position.Y - height / 2 < blockCollide.position.Y + blockCollide.height && position.Y + height / 2 > blockCollide.position.Y + blockCollide.height) {
							position.Y = blockCollide.position.Y + blockCollide.height + height / 2;
							speedVer *= -0.9f;
							hit += 1;
						}
					}
				}
			} else {
				layer = 0.4f;
			}
		}
		
		public override void FixedUpdate(GameTime gameTime) {
			
			// Starting at 0.27, killTime stays positive for the first 16 calls, so scale rises by
			// 0.06 each time; from a starting 0.11 that reaches about 1.07, after which about 49
			// shrinking calls bring it under 0.1.
			killTime -= 0.016666668f;
			if (killTime > 0) {
				scale += 0.06f;
				speedHor *= 0.9995f;
				speedVer *= 0.9995f;
			} else {
				scale -= 0.02f;
				speedHor *= 0.98f;
				speedVer *= 0.98f;
				
			}
			
			updateMovement();
			collisionCheck(gameTime);
			
			if (scale < 0.1) {
				Main.level.removeThing(this);
			}
		}
		
		public override void Draw() {
			base.Draw();
			
			// Frame cell from spriteIndex on the front texture's grid: a 64-pixel-wide sheet has 4
			// columns, so index 5 is row 1, column 1, box (16, 16). backSprite is cut with this
			// same box.
			int sheetColumns = sprite.Width / spriteWidth;
			int spriteRow = spriteIndex / sheetColumns;
			int spriteColumn = spriteIndex - (spriteRow * sheetColumns);
			spriteBox = new Rectangle(spriteColumn * spriteWidth, spriteRow * spriteHeight, spriteWidth, spriteHeight);
			
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X - (1 * scale) + (int)spriteOffset.X, (int)position.Y - (1 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.0002f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X + (1 * scale) + (int)spriteOffset.X, (int)position.Y - (1 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.0002f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X - (1 * scale) + (int)spriteOffset.X, (int)position.Y + (1 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.0002f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X + (2 * scale) + (int)spriteOffset.X, (int)position.Y + (1 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.1002f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X + (1 * scale) + (int)spriteOffset.X, (int)position.Y + (2 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.1002f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X + (3 * scale) + (int)spriteOffset.X, (int)position.Y + (2 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.1001f);
			SPPGraphics.Draw(backSprite, new Vector2((int)position.X + (2 * scale) + (int)spriteOffset.X, (int)position.Y + (3 * scale)  + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + 0.1001f);
		}
	}
}
