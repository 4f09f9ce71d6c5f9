/*
 * A HUD label shows the current tower score and a fixed best score side by side, each with a
 * one-pixel black drop shadow. The best value is captured once in the constructor. Heartbeat
 * rebuilds both strings from Global.towerScore on every call, so Draw always prints the latest
 * text. Nothing is drawn while the game state is "READY".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud
{
	class TowerBest : Thing
	{
		protected SpriteFont font;
		protected SpriteFont fontBack;
		protected SpriteFont fontB;
		
		protected string text = "";
		protected string textB = "";
		protected float scoreApproach;
		protected int prefixOffset;
		protected int prefixLength = 9;
		
		private Color backdropColor = Color.FromNonPremultiplied(57, 66, 133, 255);
		private int tweenTextOffsetX = 80;
		private int tweenTextOffsetY = 18;
		
		private Vector2 startPos;
		private int best;
		
		public TowerBest(int x, int y, int _best) : base()
		{
			best = _best;
			
			font = Main.content.Load<SpriteFont>("font_SuperNew");
			// '[' stands in for any character the font lacks, rather than drawing that character
			// failing.
			font.DefaultCharacter = '[';
			
			fontBack = Main.content.Load<SpriteFont>("font_SuperNew");
			fontBack.DefaultCharacter = '[';
			
			position.X = x;
			position.Y = y;
			
			layer = 0.00001f;
			// Uses the HUD camera rather than the level camera.
			camera = Global.CAMERAHUD;
			
			startPos = new Vector2(x, y);
		}
		
		public override void FixedUpdate(GameTime gameTime)
		{
			
			base.FixedUpdate (gameTime);
		}
		
		public override void Heartbeat(GameTime gameTime)
		{
			
			// Rebuilt on each heartbeat so the current score follows Global.towerScore; best never
			// changes after construction.
			text = "CURRENT: " + Global.towerScore;
			textB = "BEST: " + best;
			
			base.Heartbeat (gameTime);
		}
		
		public override void Draw ()
		{
			if(Global.GAMESTATE != "READY")
			{
				SPPGraphics.DrawString(font, 
				                       text, 
				                       new Vector2(position.X, position.Y), 
				                       Color.White, 
				                       0.0f, 
				                       new Vector2(0,0),
				                       1.0f,
				                       SpriteEffects.None,
				                       layer);
					
				// The black copy, moved one pixel down and right and drawn at double the layer
				// depth, serves as the shadow for the white text.
				SPPGraphics.DrawString(fontBack, 
				                       text, 
				                       new Vector2(position.X+1, position.Y+1), 
				                       Color.Black, 
				                       0.0f, 
				                       new Vector2(0,0),
				                       1.0f,
				                       SpriteEffects.None,
				                       layer*2);
						
				// The best label sits a fixed 160 px right of the current label and gets its own
				// shadow below.
				SPPGraphics.DrawString(font, 
				                       textB, 
				                       new Vector2(position.X+160, position.Y), 
				                       Color.White, 
				                       0.0f, 
				                       new Vector2(0,0),
				                       1.0f,
				                       SpriteEffects.None,
				                       layer);
					
				SPPGraphics.DrawString(fontBack, 
				                       textB, 
				                       new Vector2(position.X+160+1, position.Y+1), 
				                       Color.Black, 
				                       0.0f, 
				                       new Vector2(0,0),
				                       1.0f,
				                       SpriteEffects.None,
				                       layer*2);
			}
			
		}
	}
}
