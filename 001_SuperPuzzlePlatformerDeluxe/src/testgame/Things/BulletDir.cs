/*
 * An angled form of Bullet. It reuses the base constructor, then replaces the animations and
 * movement, so the shot travels along an angle in degrees, turned by 180 degrees when facing left,
 * and can be drawn as a ball. Init and Heartbeat do not call the base versions, so no launch
 * effect is spawned and the base horizontal motion never runs. Kill still goes through Bullet.Kill
 * for its destroy effects.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
	/// <summary>
	/// A bullet that travels along a given angle, optionally drawn as a ball.
	/// </summary>
	public class BulletDir : Bullet {

		/// <summary>
		/// These fields hide Bullet's fields of the same names; Bullet's own code, such as Kill,
		/// keeps using the copies the base constructor set.
		/// </summary>
		public int dir;
		public int power;
		public float counter = 0;
		public float angle;
		bool isBall = false;

		public BulletDir(float x, float y, int direction, float _angle, int playerId = 0, bool _isBall = false) : base(x, y, direction, playerId) {
			dir = direction;
			angle = _angle;
			type = "Bullet";
			sprite = Main.content.Load<Texture2D> ("Bullet");
			layer = 0.1f;
			position.X = x;
			position.Y = y;
			spriteWidth = 16;
			spriteHeight = 16;
			width = 16;
			height = 8;
			
			isAnimated = true;
			// Clearing first is needed: the base constructor already added Pwr1 and maybe another
			// level, and AddAnimation throws on a name that already exists.
			ClearAnimations();
			AddAnimation ("Pwr1", 120, 3);
			AddAnimation ("Pwr2", 40, 56, 57, 58, 59);

			visible = false;


			isBall = _isBall;
			// Power is fixed at 1 here, so trails use level 1 whatever the player id; Pwr2 is a
			// four-frame ball animation.
			power = 1;
			currentAnim = "Pwr1";
			
			if(isBall) {
				currentAnim = "Pwr2";
			}

		}

		public override void Init() {
			if(dir == Global.LEFT) {
				spriteEffect = SpriteEffects.FlipHorizontally;
				spriteOrigin.X += 12;
				spriteOrigin.Y += 4;
				origin.Y += 4;
			} else if(dir == Global.RIGHT) {
				spriteEffect = SpriteEffects.None;
				spriteOrigin.X += 4;
				spriteOrigin.Y += 4;
				origin.Y += 4;
			}
			
			visible = true;
		}

		public override void Kill() {
			base.Kill();
		}

		public override void Heartbeat(GameTime gameTime) {
			if(Global.GAMESTATE != "PAUSED") {
				counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
				if(counter > 0.06f && !isBall) {
					Main.level.addThing(new BulletTrail(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y,
					                                         dir, power, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
					                                         effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
				}

				// Ball shots scale by 17 and others by 50, where Bullet uses 60. Example: angle 90
				// facing right gives cos 0 and sin 1, so only y grows, by BULLET_SPEED*50/60 per
				// update at 60 updates a second; facing left, the same angle becomes 270 and y
				// shrinks instead.
				int mod = isBall ? 17 : 50;

				if(dir == Global.LEFT) {
					x += (float)Math.Cos(MathHelper.ToRadians( angle+180 )) * Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * mod;
					y += (float)Math.Sin(MathHelper.ToRadians( angle+180 )) * Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * mod;
				} else if (dir == Global.RIGHT) {
					x += (float)Math.Cos(MathHelper.ToRadians( angle )) * Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * mod;
					y += (float)Math.Sin(MathHelper.ToRadians( angle )) * Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * mod;
				}
				// The x and y properties write position, so this test sees the move just made.
				if(checkCollision("InvisibleWall", position.X, position.Y) != null) {
					Kill();
				}
			}
		}
	}

}
