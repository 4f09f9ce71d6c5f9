/*
 * Shows player one's multiplayer score with Score's drawing, using smaller fonts, six digits and
 * 8-pixel zero padding. It counts up toward Multiplayer.PLAYER_ONE_SCORE in its own Heartbeat,
 * which does not call base.Heartbeat.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud {
	class ScorePlayerOne : Score {
		public ScorePlayerOne(int x, int y) : base(x, y) {
			
			this.position.X = x + 10;
			this.position.Y = y + 7;
			
			this.layer = 0.00001f;
			
			this.font = Main.content.Load<SpriteFont>("font_Score_small_map_b");
			this.font.DefaultCharacter = '[';
			
			this.fontBack = Main.content.Load<SpriteFont>("font_Score_small_map_back");
			this.fontBack.DefaultCharacter = '[';
			
			this.prefixLength = 6;
			
		}
		
		public override void Heartbeat(GameTime gameTime) {
			
			if (this.scoreApproach < Multiplayer.PLAYER_ONE_SCORE) {
				
				this.scoreApproach += (int)System.Math.Ceiling((Multiplayer.PLAYER_ONE_SCORE - this.scoreApproach) / 100.0f);
				
			}
			
			this.text = "" + (long)this.scoreApproach;
			
			this.prefix = ""; 
			for (int i = 0; i < this.prefixLength - this.text.Length; i++) {
				this.prefix += "0"; 
			}
			
			// Example: a score of 42 gives text "42", four zeros of prefix and a prefixOffset of
			// 32 pixels.
			this.prefixOffset = this.prefix.Length * 8;
			
		}
		
	}
}
