/*
 * Attaches a gun sprite to one player, follows that player and fires bullets while the game is in
 * PLAY, READY or TUTORIAL. Heartbeat copies combo multipliers into bullet power and fires through
 * Shoot when a shoot key is held and the cooldown allows. It then counts down the cooldown and
 * only after that calls updatePosition. Shoot spawns the bullet, plays the sound, kicks the sprite
 * back and pushes the player opposite to the facing direction.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
	class Gun : Thing {
		
		protected int dir;
		
		protected Player player;
		protected bool canShoot = true;
		protected float shootDelay = 0;
		protected KeyboardState keyboardState;
		protected Keys shootKey;
		
		protected int power;
		
		private float blinkDuration;
		
		private float offset = 0;
		
		private ACTimer onBlink = new ACTimer(90.0d);
		
		private SoundEffect shoot;
		
		public Gun(int id) : base(0, 0, null) {
			
			this.type = "Gun";
			
			this.sprite = Main.content.Load<Texture2D>("Gun");
			
			width = 16;
			height = 16;
			
			spriteWidth = 16;
			spriteHeight = 16;
			
			AddAnimation("default", 0, new int[] { 0, 1, 2, 3 });
			
			// Ids 0, 1 and 2 bind the single player, player one or player two; any other id leaves
			// player null.
			switch (id) {
				case 0: this.player = Level.player; break;
				case 1: this.player = Level.playerOne; break;
				case 2: this.player = Level.playerTwo; break;
			}
			
			this.layer = 0.1f;
			
			this.shoot = Main.content.Load<SoundEffect>("audio/shoot_p3");
			
		}
		
		private void updatePosition(GameTime gameTime) {
			
			position.X = this.player.position.X;
			position.Y = this.player.position.Y - 2;
			this.dir = this.player.direction;
			
			// The recoil offset, set to 2 by Shoot, decays toward 0; it is applied against the
			// facing direction, so the sprite kicks back.
			this.offset = MathHelper.Lerp(this.offset, 0f, (13f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			
			if (this.dir == Global.LEFT) {
				
				spriteEffect = SpriteEffects.FlipHorizontally;
				spriteOffset.X = (int)System.Math.Floor(-14f + this.offset);
				spriteOffset.Y = -8;
			
			} else if (this.dir == Global.RIGHT) {
				
				spriteEffect = SpriteEffects.None;
				spriteOffset.X = (int)System.Math.Ceiling(-2f - this.offset);
				spriteOffset.Y = -8;
				
			}
			
		}
		
		protected void Shoot() {
			
			this.canShoot = false;
			
			Bullet bullet = new Bullet(position.X, position.Y, player.direction, player.id);
			
			this.offset = 2;
				
			shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0f);
			
			// this.dir is the facing copied by the previous frame's updatePosition, since
			// Heartbeat calls Shoot first; if it is neither LEFT nor RIGHT, the bullet is never
			// added to the level.
			if (this.dir == Global.LEFT) {
				
				bullet.position.X -= 2f;
				
				Main.level.addThing(bullet);
				
				// Recoil grows with power: power 4 gives 0.07 × 2 = 0.14.
				player.v.X += 0.07f * (1 + power / 4f);
				
			} else if (this.dir == Global.RIGHT) {
				
				bullet.position.X += 2f;
					
				Main.level.addThing(bullet);
				
				player.v.X -= 0.07f * (1 + power / 4f);
				
			}
			
		}
		
		public override void Heartbeat(GameTime gameTime) {
			
			if (player.onFire) {
				
				r = 55;
				g = 55;
				b = 55;
				
			}
			
			if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL") {
				
				Global.BULLET_POWER = Global.COMBOMULTIPLIER;
				Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
				Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;
				
				switch (this.player.id) {
				
					case 0: power = Global.BULLET_POWER; break;
					case 1: power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER; break;
					case 2: power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER; break;
					
				}
				// Power 1 maps to animation index 0.
				animIndex = power - 1;
				
				keyboardState = Keyboard.GetState();
		
				// Holding the key refires each time the cooldown ends.
				if (SPPInput.CheckDown(SPPKeys.Shoot, this.player.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, this.player.inputProfile)) {
					if (canShoot && player.playerState == "ALIVE") {
						
						Shoot();
						
					}
				}
				
				GamePadState gamePadOneState = GamePad.GetState(this.player.playerIndex);
				
				if (!this.canShoot) {
					
					// The cooldown in seconds grows with Global.BULLET_POWER: power 2 gives 0.15 +
					// 0.06 = 0.21 s before canShoot returns.
					if (this.shootDelay < 0.15f + (Global.BULLET_POWER * 0.03f)) {
					
						this.shootDelay += (1.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
						
					} else {
						
						this.canShoot = true;
						
						this.shootDelay = 0;
						
					}
					
				}

				updatePosition(gameTime);
			
			}
			
		}
		
	}
}
