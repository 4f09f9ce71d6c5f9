/*
 * A horizontal projectile. The constructor sets a 16x8 hitbox and picks a power level and a
 * one-frame animation from the player id. Init applies origin offsets for the facing direction and
 * spawns a launch effect, then makes the bullet visible. Each unpaused Heartbeat adds a trail
 * effect, moves the bullet left or right, and kills it when it touches an InvisibleWall. Kill
 * spawns destroy effects sized by Global.BULLET_POWER, then removes the bullet from the level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
	public class Bullet : Thing {
		
		public int dir;
		public int power;
		public float counter = 0;
		public bool dead = false;

		/// <summary>
		/// The base is built with zero sizes and no sprite, so every visual and hitbox field is set
		/// here; the hitbox is 16 wide but only 8 high inside a 16x16 sprite frame.
		/// </summary>
		public Bullet(float x, float y, int direction, int playerId = 0) : base(0, 0, null, 0, 0) {
			dir = direction;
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
			AddAnimation ("Pwr1", 120, 3);

			// Stays hidden until Init has applied the direction offsets, so it is not drawn at the
			// unshifted origin.
			visible = false;

			// A playerId other than 0, 1 or 2 leaves power at 0; then no branch below matches and
			// the animation stays on Pwr1, which AddAnimation already made current.
			if(playerId == 0) power = Global.BULLET_POWER;
			else if(playerId == 1) power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
			else if(playerId == 2) power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
			
			// Each power level is a one-frame animation (frames 3, 7, 11, 15); a level's animation
			// is added before it is selected, because the currentAnim setter looks its speed up by
			// name.
			if(power == 1){
				currentAnim = "Pwr1";
			}
			else if(power == 2) {
				AddAnimation ("Pwr2", 120, 7);
				currentAnim = "Pwr2";
			}
			else if(power == 3) {
				AddAnimation ("Pwr3", 120, 11);
				currentAnim = "Pwr3";
			}
			else if(power == 4) {
				AddAnimation ("Pwr4", 120, 15);
				currentAnim = "Pwr4";
			}
		}

		/// <summary>
		/// The offsets are added, not assigned, so Init must run once per bullet. Example for a
		/// fresh bullet at (100, 50): going right, spriteOrigin becomes (4, 4), origin.Y becomes 4,
		/// and the launch effect goes to (110, 42); going left, spriteOrigin becomes (12, 4) and
		/// the effect goes to (74, 42).
		/// </summary>
		public override void Init() {
			base.Init();
			if(dir == Global.LEFT) {
				spriteEffect = SpriteEffects.FlipHorizontally;
				spriteOrigin.X += 12;
				spriteOrigin.Y += 4;
				origin.Y += 4;

				Main.level.addThing(new BulletCreateEffect(position.X - (spriteOrigin.X*2)-2, position.Y - spriteOrigin.Y - origin.Y,
				                                                 dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                                 effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
			} else if(dir == Global.RIGHT) {
				spriteEffect = SpriteEffects.None;
				spriteOrigin.X += 4;
				spriteOrigin.Y += 4;
				origin.Y += 4;

				Main.level.addThing(new BulletCreateEffect(position.X + spriteOrigin.X + 6, position.Y - spriteOrigin.Y - origin.Y,
				                                                 dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                                 effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
			}

			visible = true;
		}

		/// <summary>
		/// The kind and count of effects follow Global.BULLET_POWER: 1 gives one BulletDestroy, 2
		/// gives two set 3 pixels above and below, anything else gives one BulletDestroyBig;
		/// base.Kill then removes the bullet from the level.
		/// </summary>
		public override void Kill() {
			if(Global.BULLET_POWER == 1) {
				Main.level.addThing(new BulletDestroy(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y,
				                                           dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                           effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
			} else if (Global.BULLET_POWER == 2) {
				Main.level.addThing(new BulletDestroy(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y-3,
				                                      dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                      effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
				Main.level.addThing (new BulletDestroy (position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y + 3,
				                                        dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                        effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
			} else {
				Main.level.addThing(new BulletDestroyBig(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y,
				                                      dir, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
				                                      effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
			}

			base.Kill();
		}

		public override void Heartbeat(GameTime gameTime) {
			base.Heartbeat(gameTime);
			if(Global.GAMESTATE != "PAUSED") {
				counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
				// Trails start only after 0.06 seconds of unpaused flight and are placed at the
				// drawn top-left (position minus spriteOrigin and origin.Y), carrying this
				// bullet's power.
				if(counter > 0.06f) {
					Main.level.addThing(new BulletTrail(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y,
					                                         dir, power, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none,
					                                         effects.SPPSpriteEffect.AnimationEffect.none, effects.SPPSpriteEffect.Effects.none));
				}

				if(dir == Global.LEFT) {
					// Speed is elapsed seconds times 60, so at 60 updates a second the bullet
					// moves BULLET_SPEED pixels per update, and the distance per second stays the
					// same at other rates.
					position.X -= Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
				} else if (dir == Global.RIGHT) {
					position.X += Global.BULLET_SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
				}
				// The hitbox test uses the position after this update's move; a hit calls Kill,
				// which spawns the destroy effects and removes the bullet.
				if(checkCollision("InvisibleWall", position.X, position.Y) != null) {
					Kill();
				}
			}
		}

	}

}
