/*
 * Runs the slide-in options panel: it moves between an off-screen start and an on-screen
 * destination according to its string state, reads menu input once it has settled, and writes the
 * chosen settings straight into the shared Global and Main values. Init registers a UIBox frame
 * and two submenus with the level, and Heartbeat keeps the frame pinned to the panel each tick.
 * Input is read only while the panel is near its destination, the controls submenu is out and the
 * frame has finished opening. Cancel hands control back to the main menu and title and saves;
 * option 7 hands it to the delete-savegame menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Options
{
	class OptionsMenu : Thing
	{
		/// <summary>
		/// Off-screen resting point, copied from the initial x and y in the constructor; the panel
		/// lerps back here while state is "OUT".
		/// </summary>
		Vector2 startPos;
		Vector2 destination;
		int moveSpeed = 10;
		Texture2D selector;

		SpriteFont font;
		SpriteFont fontLarge;
		SpriteFont fontLargeBack;
		/// <summary>
		/// Angle in radians, advanced by 0.09 each fixed step while shown; it drives the opposite
		/// wobble of positionB and positionC used by the two title layers.
		/// </summary>
		float rotation;
		Vector2 positionB;
		Vector2 positionC;
		int counter;

		public string[] optionsStrings = new string[]{
			"SFX",
			"MUSIC",
			"FULLSCREEN",
			"RUMBLE",
			"BLAST PROCESSING",
			"SET CONTROLS",
			"CLEAR SAVEGAME"
		};
		/// <summary>
		/// 1-based index into optionsStrings (the highlighted row is selection - 1), kept in 1..7
		/// by the wrap in makeSelections.
		/// </summary>
		int selection = 1;

		/// <summary>
		/// Either "IN" (slide to destination, accept input) or "OUT" (slide back, then hide); other
		/// menus set it directly.
		/// </summary>
		public string state = "OUT";

		public SetControlsMenu setControlMenu = new SetControlsMenu();
		public DeleteSavegame deleteSaveMenu = new DeleteSavegame();
		UIBox uiBox = new UIBox();

		public OptionsMenu()
		{
			sprite = Main.content.Load<Texture2D>("Menus/Options/OptionsMenu");
			selector = Main.content.Load<Texture2D>("Menus/Options/Selector");

			fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
			// DefaultCharacter makes the SpriteFont draw '[' for any character it lacks instead of
			// throwing.
			fontLarge.DefaultCharacter = '[';
			fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
			fontLargeBack.DefaultCharacter = '[';
			font = Main.content.Load<SpriteFont>("font_SuperNew");
			font.DefaultCharacter = '[';

			camera = Global.CAMERAMENU;

			x = -260;
			y = 96;
			layer = 0.030f;

			destination = new Vector2(Main.gameWidth / 4 - 120, Main.gameHeight / 4 - 73);

			startPos = new Vector2(x, y);
		}

		#region METHODS
		public override void Init()
		{
			base.Init();
			// Registering the frame and both submenus with the level lets them update and draw on
			// their own; this panel only steers them through their fields.
			Main.level.addThing(uiBox);
			Main.level.addThing(setControlMenu);
			Main.level.addThing(deleteSaveMenu);

			uiBox.layer = 0.5f;
			uiBox.targetSize = new Vector2(208, 106);
			uiBox.topSize = 2;
			uiBox.opened = false;
		}

		void makeSelections()
		{
			// Movement is applied before the value changes below and wrapping happens afterwards,
			// so a selection of 0 or 8 can reach the checks briefly and match no option.
			if (SPPInput.CheckPressed(SPPKeys.Up))
				selection--;
			else if (SPPInput.CheckPressed(SPPKeys.Down))
				selection++;

			if (SPPInput.CheckPressed(SPPKeys.Right))
			{
				// Steps of 0.1: 0.5 becomes 0.6, and once the volume is 0.99 or more it is set to
				// 1.
				if (selection == 1)
					Global.sfxVolume = Global.sfxVolume < 0.99f ? Global.sfxVolume + 0.1f: 1f;

				if (selection == 2)
					Global.volumeMusic = Global.volumeMusic < 1f? Global.volumeMusic + 0.1f : 1;

				if (selection == 3)
					Main.setFullscreen();

				if (selection == 4)
					Global.enableRumble = !Global.enableRumble;

				if (selection == 5)
					Global.effectsQuality = !Global.effectsQuality;

				// unDuck is called after the music volume changes in either direction.
				if (selection == 2)
					Main.musicManager.unDuck();
			}
			else if (SPPInput.CheckPressed(SPPKeys.Left))
			{
				if (selection == 1)
					Global.sfxVolume = Global.sfxVolume > 0.0f ? Global.sfxVolume - 0.1f : 0f;

				if (selection == 2)
					Global.volumeMusic = Global.volumeMusic > 0.0f? Global.volumeMusic - 0.1f : 0f;

				if (selection == 3)
					Main.setFullscreen();

				if (selection == 4)
					Global.enableRumble = !Global.enableRumble;

				if (selection == 5)
					Global.effectsQuality = !Global.effectsQuality;

				// Repeated float subtraction of 0.1 can land just below zero; this puts the
				// effects volume back at 0.
				if (Global.sfxVolume < 0f)
					Global.sfxVolume = 0f;

				if (selection == 2)
					Main.musicManager.unDuck();
			}

			//ENTER
			if (SPPInput.CheckPressed(SPPKeys.Confirm))
			{
				if (selection == 3)
					Main.setFullscreen();
				if (selection == 4)
					Global.enableRumble = !Global.enableRumble;
				if (selection == 5)
					Global.effectsQuality = !Global.effectsQuality;

				// Options 6 and 7 respond only to Confirm, not Left or Right; choosing 7 also
				// sends this panel out.
				if (selection == 6)
					setControlMenu.state = "IN";

				if (selection == 7)
				{
					deleteSaveMenu.state = "IN";
					state = "OUT";
				}
			}

			// Wraps past either end: 8 becomes 1 and 0 becomes 7.
			selection = selection > optionsStrings.Length ? 1 : selection < 1 ? optionsStrings.Length : selection;

			// When the controls submenu reports closing, the flag is cleared and the Cancel check
			// below is skipped for this frame, so that frame's Cancel press does not also leave
			// the options panel.
			if (setControlMenu.closing == true)
			{
				setControlMenu.closing = false;
				return;
			}

			//BACK
			if (SPPInput.CheckPressed(SPPKeys.Cancel))
			{
				SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu.MainMenuScreen.mainMenu.state = "IN";
				SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu.MainMenuScreen.title.state = "IN";
				state = "OUT";

				// Settings are saved on every exit through Cancel.
				Main.SaveGame();
			}
		}
		#endregion


		#region UPDATE
		public override void FixedUpdate(GameTime gameTime)
		{
			base.FixedUpdate(gameTime);

			if (state == "IN")
			{
				counter++;
				// positionB and positionC sit one unit from position on opposite sides of a
				// circle, so the two title layers circle in opposite phase.
				rotation += 0.09f;
				positionB = position + Vector2.Transform(new Vector2(0, 1), Matrix.CreateRotationZ(rotation));
				positionC = position + Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(rotation));
			}
		}

		public override void Heartbeat(GameTime gameTime)
		{
			base.Heartbeat(gameTime);

			uiBox.x = x + 114;
			uiBox.y = y + 82;

			if (state == "IN")
			{
				visible = true;
				// Lerping by moveSpeed times elapsed seconds closes a fixed fraction of the
				// remaining gap per tick; at 60 ticks a second that is 10/60, about a sixth, so
				// the panel eases in and only approaches the target, which is why distance
				// thresholds are used.
				position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

				// Input waits until y is within 8 of the destination, the controls submenu is out
				// and the frame has finished opening.
				if (Math.Abs(y - destination.Y) < 8 && setControlMenu.state == "OUT" && uiBox.finishedOpening == true)
				{
					makeSelections();
				}

				uiBox.opened = true;
			}
			else if (state == "OUT")
			{
				position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

				uiBox.opened = false;

				// Hidden only once it is within 0.1 of the start, after it has slid off.
				if (Math.Abs(position.Y - startPos.Y) < 0.1f)
					visible = false;
			}
		}
		#endregion


		#region DRAW
		public override void Draw()
		{
			if (state == "IN" && uiBox.finishedOpening == true)
			{
				string text = "";

				if (setControlMenu.state == "OUT")
					text = "OPTIONS";
				else
					text = "SET CONTROLS";

				// The title is drawn only within 16 of the destination; both layers are centred on
				// the fontLarge width around x + 117 and differ in font, wobble offset and layer.
				if (Math.Abs(position.Y - destination.Y) < 16)
				{
					SPPGraphics.DrawString(fontLarge, text, new Vector2(positionB.X + 117 - fontLarge.MeasureString(text).X / 2, positionB.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer - 0.001f);
					SPPGraphics.DrawString(fontLargeBack, text, new Vector2(positionC.X + 117 - fontLarge.MeasureString(text).X / 2, positionC.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer - 0.0001f);
				}
			}

			if (setControlMenu.state == "OUT" && uiBox.finishedOpening == true)
			{
				// Rows start 45 below the panel and step by 12, so the seventh row sits at 45 + 6
				// * 12 = 117.
				int spacing = 12;
				int start = 45;

				for (int i = 0; i < optionsStrings.Length; i++)
				{
					// The selector is drawn beside the row matching the 1-based selection.
					if (selection - 1 == i)
						DrawSprite(selector, (int)x + 16, (int)y + start - 3 + i * spacing, 1, 0, 1, layer - 0.001f, 1, 1, 1);
					SPPGraphics.DrawString(font, optionsStrings[i], new Vector2((int)position.X + 30, (int)position.Y + start + i * spacing), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);

					// Value columns appear only while the panel is in; rows 5 and 6 are actions
					// with no value column.
					if (state == "IN")
					{
						switch (i)
						{
							case 0:
								string sfxBars = "";
								// About one bar per 0.1 of volume: at 0.5 the loop runs for j = 0
								// up to about 0.4, giving roughly five bars, drawn over a dim
								// ten-bar track.
								for (float j = 0; j < Global.sfxVolume; j += 0.1f)
									sfxBars += "|";

								SPPGraphics.DrawString(font, "||||||||||", new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), Color.Crimson * 0.7f * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);
								SPPGraphics.DrawString(font, sfxBars, new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), Color.LightGoldenrodYellow * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								break;
							case 1:
								string musicBars = "";
								for (float j = 0; j < Global.volumeMusic; j += 0.1f)
									musicBars += "|";

								SPPGraphics.DrawString(font, "||||||||||", new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), Color.Crimson * 0.7f * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.0018f);
								SPPGraphics.DrawString(font, musicBars, new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), Color.LightGoldenrodYellow * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								break;
							case 2:
								bool fullscreen = Main.isFullscreen;

								// The word for the current state is drawn green and the other dim
								// crimson; OFF sits 18 to the right of ON.
								SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), (fullscreen == true ? Color.LightGreen : Color.Crimson * 0.7f) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + start + i * spacing), (fullscreen == true ? Color.Crimson * 0.7f : Color.LightGreen) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								break;
							case 3:
								bool rumble = Global.enableRumble;

								SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), (rumble == true ? Color.LightGreen : Color.Crimson * 0.7f) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + start + i * spacing), (rumble == true ? Color.Crimson * 0.7f : Color.LightGreen) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								break;
							case 4:
								bool effectsQuality = Global.effectsQuality;

								SPPGraphics.DrawString(font, "ON", new Vector2((int)position.X + 162, (int)position.Y + start + i * spacing), (effectsQuality == true ? Color.LightGreen : Color.Crimson * 0.7f) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								SPPGraphics.DrawString(font, "OFF", new Vector2((int)position.X + 180, (int)position.Y + start + i * spacing), (effectsQuality == true ? Color.Crimson * 0.7f : Color.LightGreen) * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
								break;
						}
					}
				}
			}
		}
		#endregion
	}
}
