/*
 * Drives a square overlay sprite behind the main menu: each Heartbeat, updatePos picks a target
 * scale and position from whichever menu screen reports state "IN", and the sprite then eases
 * toward them. Menus are checked in a fixed order, so the first one found "IN" wins, and if none
 * is, the previous targets stay. Alpha, scale and position each close a share of their remaining
 * gap every frame, scaled by elapsed seconds.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu {
	class MainMenuOverlayB : Thing {
		/// <summary>
		/// Static, so every instance shares one target; the constructor overwrites this value with
		/// the starting scale.
		/// </summary>
		private static Vector2 targetScale = new Vector2(26, 2);
		
		private Vector2 targetPos;
		
		public MainMenuOverlayB() : base(0, 0, null) {
			this.sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
			
			this.spriteOrigin = new Vector2(8, 8);
			
			this.position.X = Main.gameWidth / 4;
			this.position.Y = Main.gameHeight / 4;
			
			// Equal to the start position, so the overlay does not slide until a menu is "IN".
			this.targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
			
			this.spriteAlpha = 1f;
			this.layer = 0.05f;
			
			this.scaleXY.X = 100;
			this.scaleXY.Y = 100;
			
			// Makes the target match the starting 100x scale, so the overlay stays full size until
			// updatePos picks a menu target.
			targetScale = this.scaleXY;
		}
		
		private void updatePos() {
			
			if (MainMenuScreen.mainMenu.state == "IN") {
				
				targetScale = new Vector2(6, 6);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 180);
				
			} else if (MainMenuScreen.playMenu.state == "IN") {
				
				targetScale = new Vector2(6, 6);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 64);
				
			} else if (MainMenuScreen.levelSelect.state == "IN") {
				
				targetScale = new Vector2(1, 1);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 160);
				
			} else if (MainMenuScreen.characterSelect.state == "IN") {
				
				if (MainMenuScreen.characterSelect.isMultiplayer) {
					targetScale = new Vector2(9 - 2, 18);
					targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
				} else {
					targetScale = new Vector2(9, 18);
					targetPos = new Vector2(Main.gameWidth / 4 - 56, Main.gameHeight / 4);
				}
				
			} else if (MainMenuScreen.optionsMenu.state == "IN") {
				
				targetScale = new Vector2(32, 13);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
				
			} else if (MainMenuScreen.challengesMenu.state == "IN") {
				
				targetScale = new Vector2(6, 6);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4 + 180);
				
			} else if (MainMenuScreen.albumScreen.state == "IN") {
				
				targetScale = new Vector2(17, 13);
				targetPos = new Vector2(Main.gameWidth / 4, Main.gameHeight / 4);
				
			}
			
		}
		
		public override void Heartbeat(GameTime gameTime) {
			
			base.Heartbeat(gameTime);
			
			updatePos();
			
			// Rates are 2, 8 and 6 per second; at 60 frames per second the scale factor is 8/60 ≈
			// 0.13, closing about 13% of the remaining gap each frame.
			this.spriteAlpha = MathHelper.Lerp(this.spriteAlpha, 1f, (2f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			this.scaleXY.X = MathHelper.Lerp(this.scaleXY.X, targetScale.X, (8f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			this.scaleXY.Y = MathHelper.Lerp(this.scaleXY.Y, targetScale.Y, (8f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			
			this.position.X = MathHelper.Lerp(this.position.X, targetPos.X, (6f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			this.position.Y = MathHelper.Lerp(this.position.Y, targetPos.Y, (6f * (float)gameTime.ElapsedGameTime.TotalSeconds));
		}
		
	}
}
