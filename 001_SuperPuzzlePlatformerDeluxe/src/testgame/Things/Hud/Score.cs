/*
 * Draws a score readout on the HUD camera: a zero-padded counter that climbs toward Global.SCORE,
 * plus a "+N" tag for the amount still to count. FixedUpdate advances scoreApproach, and Heartbeat
 * builds the strings and slides the readout vertically by game state. Draw renders the strings
 * with outline copies in a back font. A subclass can swap the fonts, prefixLength, position and
 * the score it follows.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud {
	class Score : Thing {
		
		protected SpriteFont font;
		protected SpriteFont fontBack;
		protected SpriteFont fontB;
		protected string text = "";
		protected string textB = "";
		protected string prefix = "";
		
		/// <summary>
		/// The displayed value, counting up toward the real score; it is kept as a float but
		/// advanced in whole steps.
		/// </summary>
		protected float scoreApproach;
		
		/// <summary>
		/// Total digit count: zeros are added until text plus prefix reach this length, and longer
		/// scores get no prefix.
		/// </summary>
		protected int prefixLength = 9;
		/// <summary>
		/// Pixel shift of the score digits past the zero prefix.
		/// </summary>
		protected int prefixOffset;
		
		/// <summary>
		/// Resting position that the vertical slide returns to.
		/// </summary>
		private Vector2 startPos;
		
		private Color backdropColor = Color.FromNonPremultiplied(57, 66, 133, 255);
		
		/// <summary>
		/// Where the "+N" tag sits relative to the readout.
		/// </summary>
		private int tweenTextOffsetX = 80;
		private int tweenTextOffsetY = 18;
		
		/// <summary>
		/// x and y set both the drawn position and the remembered start for the vertical slide.
		/// </summary>
		public Score(int x, int y) : base(0, 0, null) {
			font = Main.content.Load<SpriteFont>("font_Score_map");
			font.DefaultCharacter = '[';
			
			fontBack = Main.content.Load<SpriteFont>("font_Score_map_back");
			fontBack.DefaultCharacter = '[';
			
			fontB = Main.content.Load<SpriteFont>("font_Score_small_map_b");
			fontB.DefaultCharacter = '[';
			
			this.position.X = x;
			this.position.Y = y;
			this.layer = 0.00001f;
			this.camera = Global.CAMERAHUD;
			this.startPos = new Vector2(x, y);
		}
		
		public override void FixedUpdate(GameTime gameTime) {
			
			base.FixedUpdate(gameTime);
			
			if (this.scoreApproach < Global.SCORE) {
				
				// Steps by a hundredth of the gap, rounded up, so the count slows as it nears the
				// score and ends with steps of 1. From 0 toward 1000 the first step is 10, and
				// once the gap is 100 or less each step is 1. A lower score does not pull it down
				// here.
				this.scoreApproach += (int)System.Math.Ceiling((Global.SCORE - this.scoreApproach) / 100.0f);
				
			}
			
		}
		
		public override void Heartbeat(GameTime gameTime) {
			
			text = "" + (long)this.scoreApproach;
			
			prefix = ""; 
			// Example: a score of 1234 with prefixLength 9 gives five zeros and, at 10 pixels per
			// zero, a prefixOffset of 50.
			for (int i = 0; i < prefixLength - text.Length; i++) {
				prefix += "0"; 
			}

			prefixOffset = prefix.Length * 10;
			
			// The amount still to count, drawn as the tag in Draw.
			textB = "+" + (Global.SCORE - scoreApproach);

			// In TREASURE, READY and TUTORIAL the readout eases toward 128 above its start; in
			// PLAY it eases back, and other states leave y unchanged.
			if (Global.GAMESTATE == "TREASURE") {
				
				y = MathHelper.Lerp(y, startPos.Y - 128, (3f * (float)gameTime.ElapsedGameTime.TotalSeconds));
				
			}
			
			if (Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL") {
				y = MathHelper.Lerp(y, startPos.Y - 128, (3f * (float)gameTime.ElapsedGameTime.TotalSeconds));
			} else {
					
					if (Global.GAMESTATE == "PLAY") {
						y = MathHelper.Lerp(y, startPos.Y, (6f * (float)gameTime.ElapsedGameTime.TotalSeconds));
					}
				
			}
				
			base.Heartbeat(gameTime);
			
		}
		
		public override void Draw() {
			
			// Nothing is drawn in READY, though Heartbeat still moves the readout then.
			if (Global.GAMESTATE != "READY") {
				
				// The zeros are drawn in blue over white back-font copies.
				SPPGraphics.DrawString(font, prefix, position, Color.FromNonPremultiplied(16, 21, 178, 255), 0f, new Vector2(0, 0), 1f, SpriteEffects.None, layer);
				
				// Back-font copies shifted one pixel left, right and up, down by 1, 2 and 3, plus
				// four diagonals, all at twice the layer, form an outline that is thicker below
				// the text.
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X - 1, position.Y), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X + 1, position.Y), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X, position.Y - 1), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X, position.Y + 1), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X, position.Y + 2), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X, position.Y + 3), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X + 1, position.Y + 1), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X + 1, position.Y + 2), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X - 1, position.Y + 1), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, prefix, new Vector2(position.X - 1, position.Y + 2), Color.White * 1, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				
				// The digits start after the zero prefix, shifted by prefixOffset, with the same
				// outline pattern.
				SPPGraphics.DrawString(font, text, new Vector2(position.X + prefixOffset, position.Y), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer);
				
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset - 1, position.Y), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset + 1, position.Y), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset, position.Y - 1), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset, position.Y + 1), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset, position.Y + 2), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset, position.Y + 3), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset + 1, position.Y + 1), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset + 1, position.Y + 2), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset - 1, position.Y + 1), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				SPPGraphics.DrawString(fontBack, text, new Vector2(position.X + prefixOffset - 1, position.Y + 2), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
				
				// The tag appears only while more than 1 remains to count, outlined in the
				// backdrop colour.
				if (Global.SCORE - this.scoreApproach > 1) {
					
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX, tweenTextOffsetY + position.Y), Color.White, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX + -1, tweenTextOffsetY + position.Y), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX + 1, tweenTextOffsetY + position.Y), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX, tweenTextOffsetY + position.Y - 1), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX, tweenTextOffsetY + position.Y + 1), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX, tweenTextOffsetY + position.Y + 2), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX, tweenTextOffsetY + position.Y + 3), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX + 1, tweenTextOffsetY + position.Y + 1), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX + 1, tweenTextOffsetY + position.Y + 2), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX - 1, tweenTextOffsetY + position.Y + 1), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					SPPGraphics.DrawString(fontB, textB, new Vector2(position.X + tweenTextOffsetX - 1, tweenTextOffsetY + position.Y + 2), this.backdropColor, 0f, new Vector2(0, 0), 1, SpriteEffects.None, layer * 2);
					
				}
				
			}
		}
	}
}
