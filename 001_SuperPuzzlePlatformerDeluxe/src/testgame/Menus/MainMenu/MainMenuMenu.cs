/*
 * Drives a four-entry vertical main menu that slides in and out from a point 120 pixels below its
 * destination, driven by the string field state. Heartbeat eases position and alpha each frame
 * and, while IN, runs makeSelections to handle wrapped Up/Down navigation and Confirm. Confirm
 * sets this menu OUT and sets the state fields of other MainMenuScreen menus to hand control to
 * them, or saves and exits. FixedUpdate picks the highlight color, and Draw cuts each entry from a
 * sprite sheet, stacking them height pixels apart.
 */
using System;
using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
	class MainMenuMenu : Thing
	{
		/// <summary>
		/// Set to "IN" by MainMenuScreen.playMenu and the other menus' code paths; anything other
		/// than "IN" or "OUT" leaves the menu frozen.
		/// </summary>
		public string state = "OUT";
		/// <summary>
		/// Its length, four, sets both the wrap range of currentSelection and how many entries Draw
		/// renders.
		/// </summary>
		private int[] menuSelections; 
		private Texture2D handSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");
		private float outOffset = 120; 
		private Point destination;
		private Vector2 startPos;
		private int moveSpeed = 6;
		private int currentSelection = 0; 
		private float wave = 90;
		private float selectionOfffest; 
		private SoundEffect blip; 
		private Color color = Color.White; 

		public MainMenuMenu(int x, int y) : base(0, 0, null) //needs to barely override regular Thing contructor
		{
			sprite = Main.content.Load<Texture2D>("Menus/Main Menu/MenuOptions");
			spriteWidth = 64;
			spriteHeight = 32;
			width = 80;
			height = 16;
			spriteOrigin.Y = spriteHeight / 2;
			spriteOrigin.X = spriteWidth / 2;
            
			menuSelections = new int[] { 0, 1, 2, 3 }; 
            
			position.X = x;
			// Starts outOffset below the target, so with y = 100 it begins at 220 and slides up to
			// 100.
			position.Y = y + outOffset;
			destination = new Point(x, y);
			layer = 0.2f;
			camera = Global.CAMERAMENU;
			spriteAlpha = 0f;
        
			// startPos is where the menu slides back to when OUT.
			startPos = position;

			blip = Main.content.Load<SoundEffect>("audio/menu_move");
		}
		public override void Init()
		{
			base.Init();
		}

		private void makeSelections()
		{
			// Clamps both volumes into 0..1 before blip.Play uses sfxVolume.
			if (Global.sfxVolume < 0)
			{
				Global.sfxVolume = 0;
			}
			if (Global.volumeMusic < 0)
			{
				Global.volumeMusic = 0;
			}
			if (Global.sfxVolume > 1)
			{
				Global.sfxVolume = 1;
			}
			if (Global.volumeMusic > 1)
			{
				Global.volumeMusic = 1;
			}


			if (SPPInput.CheckPressed(SPPKeys.Up))
			{
				currentSelection--;
				blip.Play(Global.sfxVolume, -0.25f, 0f);
			}
			else if (SPPInput.CheckPressed(SPPKeys.Down))
			{
				currentSelection++;
				blip.Play(Global.sfxVolume, -0.25f, 0f);
			}
			// Wraps around: Up from entry 0 lands on 3, Down from 3 lands on 0.
			if (currentSelection < 0)
			{
				currentSelection = menuSelections.Length - 1;
			}
			if (currentSelection > menuSelections.Length - 1)
			{
				currentSelection = 0;
			}

			// Confirm is accepted only once y is within 8 of the destination, so input is ignored
			// while the menu is still sliding in.
			if (state == "IN" && Math.Abs(y - destination.Y) < 8)
			{
				if (SPPInput.CheckPressed(SPPKeys.Confirm))
				{
					blip.Play(Global.sfxVolume, 0.25f, 0f);
					if (currentSelection == 0)
					{
						state = "OUT";
						MainMenuScreen.playMenu.state = "IN";
						return;
					}
					if (currentSelection == 1)
					{
						state = "OUT";
						MainMenuScreen.title.state = "OUT";
						MainMenuScreen.albumScreen.state = "IN";
						Global.PercentageUnlocked = Global.calculatePercentageUnlocked();
						Global.PercentageCompleted = Global.calculatePercentComplete();
						return;
					}
					if (currentSelection == 2)
					{
						state = "OUT";
						MainMenuScreen.optionsMenu.state = "IN";
						MainMenuScreen.title.state = "OUT";
						return;
					}
					if (currentSelection == 3) {
						Main.SaveGame ();
						Main.theGame.Exit ();
						return;
					}
					if (currentSelection == 4)
					{
						Main.level.addThing(new Transition(Global.loadLevel<HighscoreScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
					}
				}
			}
		}

		public override void Heartbeat(GameTime gameTime)
		{
			base.Heartbeat(gameTime);

			if (state == "IN")
			{
				visible = true;
				// With moveSpeed 6 at 60 frames per second the factor is about 0.1, so each frame
				// covers a tenth of the remaining distance, e.g. 120 left becomes 108.
				position.X = MathHelper.Lerp(position.X, destination.X, (float)moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				position.Y = MathHelper.Lerp(position.Y, destination.Y, (float)moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
				selectionOfffest = MathHelper.Lerp(selectionOfffest, 0, (float)6 * (float)gameTime.ElapsedGameTime.TotalSeconds);
				spriteAlpha = MathHelper.Lerp(spriteAlpha, 1f, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);
				makeSelections();
			}
			else
			{
				if (state == "OUT")
				{
					position.X = MathHelper.Lerp(position.X, startPos.X, (float)moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
					position.Y = MathHelper.Lerp(position.Y, startPos.Y, (float)moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
					spriteAlpha = MathHelper.Lerp(spriteAlpha, 0, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);
					// Hides only once it has nearly settled, so the fade-out stays visible.
					if (Math.Abs(position.Y - startPos.Y) < 0.1f)
					{
						visible = false;
					}
				}
			}

			// Advances 540 degrees per second; Draw converts it to radians.
			wave += 540 * (float)gameTime.ElapsedGameTime.TotalSeconds;
		}

		public override void FixedUpdate(GameTime gameTime)
		{
			base.FixedUpdate(gameTime);
			// The returned value picks one of three highlight colors; any other value keeps the
			// previous color.
			int choice = AC.ChooseInt(3, 1, 2);

			if (choice == 1)
			{
				color = Color.HotPink;
			}
			else if (choice == 2)
			{
				color = Color.LightBlue;
			}
			else if (choice == 3)
			{
				color = Color.GreenYellow;
			}
		}

		public override void Draw()
		{
			int spriteIndex;
			for (spriteIndex = 0; spriteIndex < menuSelections.Length; spriteIndex++)
			{
				
				float waviness = 0f;
				if (spriteIndex == currentSelection) {
					// Sine plus 3 gives 2..4, scaled by 3 in the draw call to shift the selected
					// entry right by 6 to 12 pixels.
					waviness = (float)Math.Sin (((wave + (float)(spriteIndex + 1) * 90)) * 0.017453292519943295) + 3f;
				}

				Color hi = Color.White;
                
                
				if (spriteIndex == currentSelection) {
					waviness = (float)Math.Sin (((wave + (float)(spriteIndex + 1) * 90f)) * 0.017453292519943295) + 3f;
					hi = color;
				}
				
				// Maps the entry index to a cell in the sheet: with one 64-pixel column, index 2
				// gives row 2 and box (0, 64, 64, 32).
				int columns = sprite.Width / spriteWidth;
				int row = spriteIndex / columns;
				int column = spriteIndex - row * columns;
				spriteBox = new Rectangle(column * spriteWidth, row * spriteHeight, spriteWidth, spriteHeight);
				SPPGraphics.Draw(this.sprite, new Vector2((int)(this.position.X) + this.selectionOfffest / 2f + waviness * 3f,
				                                ((int)this.position.Y + this.height * spriteIndex + (int)this.spriteOffset.Y)), new Rectangle?(this.spriteBox), hi,
				                 this.spriteRotation, new Vector2(this.origin.X + this.spriteOrigin.X, this.origin.Y + this.spriteOrigin.Y),
				                 new Vector2(this.scaleXY.X * (this.scale - 0.1f), this.scaleXY.Y * (this.scale - 0.1f)), this.spriteEffect, this.layer);
			}
			// The pointer is drawn only after the menu is near its destination, beside the current
			// entry at 10 plus currentSelection times height below position.
			if (Math.Abs (y - destination.Y) < 8) {
				DrawSprite (handSprite, (int)(position.X + selectionOfffest / 2f + 0f), (int)position.Y + (int)spriteOffset.Y + 10 + currentSelection * height, 1f, 0f, 1f, 0.2f, 1f, 1f, 1f);
			}
		}
	}
}
