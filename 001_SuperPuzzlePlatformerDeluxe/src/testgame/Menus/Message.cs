/*
 * One-at-a-time banner message. newMessage only queues three strings. showMessage, polled on every
 * "OUT" heartbeat, promotes a queued message with a non-empty title to the display strings in
 * upper case, clears the queue and switches to "IN". In "IN" the banner slides to (20, 16), grows
 * and darkens its backdrop, then waits for any key near its destination. The key unducks the music
 * and returns the state to "OUT", where the banner slides back and shrinks until hidden. A
 * "CONGRATULATIONS" title also ducks the music, plays a fanfare and drops confetti.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
		class Message : Thing
		{
				//other variables
				private float wave;
				private string title = "";
				public string subtitle = "";
				public string bodyText = "";

				/// <summary>
				/// Queue of one entry holding title, subtitle and body. A second newMessage before
				/// it is shown overwrites the first, and an empty title means nothing is queued.
				/// </summary>
				private string[] message = {"","",""};
		
				public string state = "OUT";
				private int moveSpeed = 8;
				/// <summary>
				/// Captured from the constructor's x and y, (-140, 16); "OUT" slides back here.
				/// </summary>
				private Vector2 startPos;
				private Vector2 destination;

				private SpriteFont font;
				private SpriteFont fontLarge;
				private SpriteFont fontLargeBack;
				
				/// <summary>
				/// Backdrop opacity. It eases toward 0.75 while "IN" and toward 0 while "OUT", at
				/// twice moveSpeed.
				/// </summary>
				private float backAlpha;
		
				public Texture2D unlockImage;
		
				private SoundEffect sound;

				//constructor//
				public Message():base()
				{
						sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
						// Puts the origin at the horizontal centre of the transition square.
						spriteOrigin.X = sprite.Width/2;

						font = Main.content.Load<SpriteFont>("font_SuperNew");
						font.DefaultCharacter = '[';	

						fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
						fontLarge.DefaultCharacter = '[';	

						fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
						fontLargeBack.DefaultCharacter = '[';	
				
						camera = Global.CAMERAMENU;
						x = -140;
						y = 16;
						layer = 0.00005f;
			
						destination = new Vector2(20f, 16f);
				
						startPos = new Vector2(x, y);
			
						sound = Main.content.Load<SoundEffect>("audio/unlock_fanfare");
				}

				//new message
				public void newMessage(string _title = "", string _subTitle = "", string _body = "")
				{
						message[0] = _title;
						message[1] = _subTitle;
						message[2] = _body;
				}

				public void showMessage()
				{
					// A message with an empty title is never shown and stays queued.
					if(message[0] != ""){
						title = message[0].ToUpperInvariant ();
						subtitle = message[1].ToUpperInvariant();
						bodyText = message[2].ToUpperInvariant();
						state = "IN";
						// Clearing the queue stops the next "OUT" poll from showing the same
						// message again.
						message = new string[] {"","",""};
				
						//confetti
		
						if(title == "CONGRATULATIONS")
						{
								Main.musicManager.duck(-1.0f);

								// Plays at the sfx volume with no pitch shift and centred pan.
								sound.Play(Global.sfxVolume, 0.0f, 0.0f);

								// Ten confetti pieces start at y -16 and are spread 32 pixels
								// apart, from x 0 to 288.
								Main.level.addThing(new Confetti(0, -16, 0, 0.9f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(32, -16, 1, 1.1f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(64, -16, 0, 1.0f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(96, -16, 1, 1.1f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
				
								Main.level.addThing(new Confetti(128, -16, 0, 0.9f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(160, -16, 0, 1.0f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(192, -16, 1, 1.1f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(224, -16, 1, 1.0f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
				
								Main.level.addThing(new Confetti(256, -16, 0, 1.1f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
								Main.level.addThing(new Confetti(288, -16, 0, 1.2f, SPPSpriteEffect.Animation.none, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
						}
						//confetti
					}
				}
		
				//heartbeat//
				public override void Heartbeat(GameTime gameTime)
				{
						base.Heartbeat(gameTime);

						//state manager
						if(state == "IN")
						{
								visible = true;
					
								// wave here is in radians, for Math.Sin in Draw. It gains 0.13 per
								// sixtieth of a second, about 7.8 per second.
								wave += 0.13f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
					
								backAlpha = MathHelper.Lerp(backAlpha, 0.75f, moveSpeed * 2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
				
								position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
								position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

								// Snaps the banner onto the destination once within one pixel,
								// since the lerp alone only approaches it.
								if(Math.Abs(x - destination.X) < 1.0f)
								{
										x = destination.X;
								}
			
								scale = MathHelper.Lerp(scale, 60, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);		
			
								// Input is accepted once the banner is within 8 pixels, slightly
								// before it settles. Any key dismisses it.
								if(Math.Abs(x - destination.X) < 8.0f)
								{
										if(SPPInput.CheckPressed(SPPKeys.AnyKey, SPPInputProfiles.SinglePlayer))
										{
											Main.musicManager.unDuck();
											state = "OUT";
										}
								}
						}
						else if(state == "OUT")
						{
							// Because polling happens only in "OUT", a message queued during
							// display waits until the current one is dismissed. It can then start
							// while the old banner is still sliding out.
							showMessage();

								backAlpha = MathHelper.Lerp(backAlpha, 0, moveSpeed * 2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
				
								position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
								position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
								
								scale = MathHelper.Lerp(scale, 0, moveSpeed * 2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
							
								// Hides the banner once X is within 0.1 of the start. Scale and
								// backdrop keep easing regardless.
								if(Math.Abs(position.X - startPos.X) < 0.1f)
								{
										visible = false;
								}	
						}
				}
		
				//drawing//
				public override void Draw()
				{
						// Text is drawn only while "IN", so it vanishes the moment the banner is
						// dismissed while the backdrop slides away.
						if(state == "IN"){
								float xOffset = 0;
								int j = 0;
								
								foreach(char letter in title)
								{
										j++;
										
										// The phase step is 30 radians per letter and the bob is
										// plus or minus 2 pixels.
										float yOffset = (float)Math.Sin(wave + (j + 1) * 30) * 2;
										
										// Centres the whole title on position.X + 146 by
										// subtracting half its measured width, then places each
										// letter at its running offset. A back-font copy is drawn
										// 2 pixels right and down, at a layer one millionth
										// higher.
										SPPGraphics.DrawString(fontLarge, letter.ToString(), new Vector2((int)position.X + 146 + xOffset - fontLarge.MeasureString(title).X / 2, (int)position.Y + 40 + yOffset), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1.0f * scaleXY.X, 1.0f * scaleXY.Y), spriteEffect, layer - 0.00002f);
						
										SPPGraphics.DrawString(fontLargeBack, letter.ToString(), new Vector2((int)position.X + 146 + xOffset + 2 - fontLarge.MeasureString(title).X / 2, (int)position.Y + 40 + yOffset + 2), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1.0f * scaleXY.X, 1.0f * scaleXY.Y), spriteEffect, layer - 0.000019f);
						
										// Advances by the letter's own measured width, so the
										// per-letter layout adds up to the whole-title width used
										// for centring.
										xOffset += fontLarge.MeasureString(letter.ToString()).X;
								}

								SPPGraphics.DrawString(font, subtitle.ToUpperInvariant(), new Vector2((int)position.X + 146 - font.MeasureString(subtitle.ToUpperInvariant()).X / 2, (int)position.Y + 74), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1.0f * scaleXY.X, 1.0f * scaleXY.Y), spriteEffect, layer - 0.00002f);
								SPPGraphics.DrawString(font, bodyText.ToUpperInvariant(), new Vector2((int)position.X + 146 - font.MeasureString(bodyText.ToUpperInvariant()).X / 2, (int)position.Y + 92), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1.0f * scaleXY.X, 1.0f * scaleXY.Y), spriteEffect, layer - 0.00002f);
						}
			
						// Two copies of the transition square, 48 pixels above and below y, share
						// the scale that grows to 60. The first copy's opacity follows backAlpha.
						DrawSprite(sprite, (int)x, (int)y - 48, backAlpha, 0, scale, layer, 1, 1, 1);			
						DrawSprite((int)x, (int)y + 48, sprite, 0.94f, 0, scale, 5, layer - 0.00001f, 1, 1, 1);
				}
		}
}
