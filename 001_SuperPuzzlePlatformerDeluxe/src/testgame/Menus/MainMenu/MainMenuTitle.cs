/*
 * Main menu title logo. It plays a fade-in animation once, then swaps to a shine sheet and spawns
 * flash and sparkle effects. A public state string drives it. In "START" it holds just below its
 * destination and waits for Confirm, which is accepted only after the fade-in ends. Confirm moves
 * both the title and MainMenuScreen.mainMenu to "IN", which eases the title onto its destination.
 * "OUT" eases it back to its start and fades it out; nothing in this class sets "OUT". Draw adds
 * the start prompt, six bobbing DELUXE letters and two border pieces that track the level-select
 * screen's y.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
		class MainMenuTitle:Thing
		{
				/// <summary>
				/// Field initializers run before the constructor body, so these textures are
				/// already loaded when it starts.
				/// </summary>
				private Texture2D deluxe = Main.content.Load<Texture2D>("Menus/Main Menu/DELUXE");
				private Texture2D shine = Main.content.Load<Texture2D>("Menus/Main Menu/TitleShine");
				private Texture2D boarder = Main.content.Load<Texture2D>("Menus/Main Menu/Boarder");
				private Texture2D pressStart = Main.content.Load<Texture2D>("Menus/Main Menu/pressStart");
				private Texture2D pressStartPad = Main.content.Load<Texture2D>("Menus/Main Menu/pressStartPad");
				private Point destination;
				private bool doneFading = false;
				private Vector2 startPos;

				private SpriteFont font;
		
				private float counter = 0;
				public string state = "START";

				private bool active = true;
				private int moveSpeed = 10;
				private float wave = 90;
		
				private bool oneShot = true;

				private bool drawAll = true;
				public MainMenuTitle():base()
				{
						sprite = Main.content.Load<Texture2D>("Menus/Main Menu/MenuFadeIn");

						font = Main.content.Load<SpriteFont>("font_SuperNew");
						font.DefaultCharacter = '[';	
				
						spriteWidth = 140;
						spriteHeight = 65;
			
						AddAnimation("shine", 30, new int[] {1,2,3,4,5,0});
						// Fade-in holds frames 0, 1 and 2 for three entries each, then plays 4, 3,
						// 4. That makes 12 entries, indexed 0 to 11.
						AddAnimation("fadein", 30, new int[] {0,0,0,1,1,1,2,2,2,4,3,4});
				
						currentAnim = "fadein";
						layer = 0.02f;
				
						// The start position is 32 pixels left of the destination's X, at Y -320.
						// It is saved as startPos, so "OUT" returns the title here.
						position.X = (Main.gameWidth/4)-(sprite.Width / 2) - 32;
						position.Y = -320;
			
						destination = new Point((Main.gameWidth/4)-(sprite.Width / 2),(Main.gameHeight/4) - 80);
				
						camera = Global.CAMERAMENU;
			
						spriteAlpha = 1;
			
						startPos = position;
				}

				protected override void animationComplete()
				{
						base.animationComplete();
			
						// doneFading makes this block run only once. A later completion of the
						// shine animation therefore does not spawn another flash or reset the
						// sheet.
						if(!doneFading)
						{
								doneFading = true;
								animSpeed = 0;
								animIndex = 10;
								Main.level.addThing(new ScreenFlash());
				
				Main.level.addThing(new SparkleEffectBig(x + 40, y - 6));
				sprite = shine;
				currentAnim = "shine";
			}
		}
		
		public override void Heartbeat(GameTime gameTime)
		{
			base.Heartbeat(gameTime);
			
			if(state == "START")
			{
				position.X = destination.X;
				position.Y = destination.Y + 12;
				
				spriteAlpha = MathHelper.Lerp(spriteAlpha, 1.0f, 2.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
				
				// Confirm is ignored until the fade-in has finished and doneFading is set.
				if(SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer) && doneFading)
				{
					state = "IN";
					MainMenuScreen.mainMenu.state = "IN";
				}
				
				// Only the 12-entry fade-in reaches index 9; the 6-entry shine never does. oneShot
				// limits the blink effect to a single spawn.
				if(animIndex == 9 && oneShot)
				{
					Main.level.addThing(new BlinkEffect01(x - 200, y + 70));
					
					oneShot = false;
				}
			}
			
			if(state == "IN")
			{
				drawAll = true;
				
				// Each frame closes moveSpeed times dt of the remaining gap. At 60 fps that is
				// 10/60, about 17 percent, so the title eases in and never overshoots.
				position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

				spriteAlpha = MathHelper.Lerp(spriteAlpha, 1.0f, 2.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
			}
			else if(state == "OUT")
			{
				position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

				spriteAlpha = MathHelper.Lerp(spriteAlpha, 0, 3.0f * (float)gameTime.ElapsedGameTime.TotalSeconds);
				
				// Once the title is within 0.1 of its start Y, the prompt and DELUXE letters stop
				// drawing. The base sprite and borders are still drawn.
				if(Math.Abs(position.Y - startPos.Y) < 0.1f)
				{
					drawAll = false;
				}
			}
			
			// wave is in degrees and advances 540 per second, which is one and a half bob cycles
			// per second.
			wave += 90.0f * 6 * (float)gameTime.ElapsedGameTime.TotalSeconds;
		}
		
		public override void Draw()
		{
			base.Draw();
			
			if(doneFading && drawAll)
			{
				if(state == "START")
				{
					Main.DrawFormattedText(font, "PRESS @ TO START", new Vector2(Main.PercentW(50), Main.PercentH(80)), Color.White, Align.Center, SPPKeys.Confirm, SPPInputProfiles.SinglePlayer);
				}
			
				for(int i = 0; i <= 5; i++)
				{
					// Each letter's phase is 120 degrees after the previous one, so the six
					// letters bob as a rolling wave.
					float yOffset = (float)Math.Sin((wave + (i + 1) * 120) * (Math.PI / 180));
					// Finds cell i in a grid of 16 by 16 cells read left to right. For example, a
					// 64-wide sheet gives 4 columns, so i = 5 is row 1, column 1.
					int columns = deluxe.Width / 16;
					
					int row = (i / columns);
					int column = (i - (row * columns));
								
					spriteBox = new Rectangle(column * 16 ,row * 16, 16, 16);
			
					// Letters sit 18 pixels apart, starting 18 right of the title, 70 pixels down
					// plus the sine bob of up to one pixel.
					SPPGraphics.Draw(deluxe, new Vector2((int)position.X + (18 * i) + 18, (int)position.Y + (int)spriteOffset.Y + yOffset + 70), new Rectangle?(spriteBox), new Color(r, g, b), spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X, scaleXY.Y), spriteEffect, layer);
				}
			}
			
			// Both border pieces follow MainMenuScreen.levelSelect.y, so they scroll with it. The
			// second piece sits one border width to the right of the first and gameHeight/2 lower.
			DrawSprite(boarder, ((Main.gameWidth/4)-(boarder.Width / 2)), (int)MainMenuScreen.levelSelect.y - (Main.gameHeight/4) - 260, 1.0f, 0, 1, (layer + 0.55f), 1, 1, 1);
			DrawSprite(boarder, (((Main.gameWidth/4)+(boarder.Width / 2))), ((Main.gameHeight/2) + (int)MainMenuScreen.levelSelect.y) - (Main.gameHeight/4) - 260, 1.0f, 0, -1, (layer + 0.55f), 1, 1, 1);
		}
		}
}
