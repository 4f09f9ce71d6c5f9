/*
 * Shows the ten-row highscore table for the current level after a run, puts the run's score into
 * that level's shared table when it qualifies, and lets the player type a name of up to eight
 * characters for the new row. Init picks the table and shifts its rows down to open a slot.
 * Heartbeat runs each frame: it slides the panel, reads name input, and on Confirm or Cancel
 * writes the name and starts shrinking the menu camera until a level transition is queued. Three
 * timers set the fields that Draw reads: the marquee offset and dot count, the blinking header,
 * and the blinking cursor and prompt. Init must run before Draw, because Draw indexes highscores
 * and positionOverTake is only set in Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
	/// <summary>
	/// Each row of the highscores array holds strings: column 0 is the name, column 1 is the score
	/// (parsed with int.Parse in Init), and column 2 is the character key passed to
	/// CharacterAvatar.
	/// </summary>
	class HighscoreDisplay : Thing
	{
		public String text = "default";
		public String titleText = "";
		public String scoreText = "";
		Texture2D _sprite = Main.content.Load<Texture2D>("Menus/HighScore/HighscoreCharacterSheet"); 
		/// <summary>
		/// Draw drops this many leading characters from every name it draws. MarqueeUpdate lowers
		/// it from 10 to 0, so a name shows its last letters first. A 5-letter name shows nothing
		/// until this falls below 5, and it is complete at 0.
		/// </summary>
		int marqueePos = 10;
		ACTimer MarqueeTimer = new ACTimer();
		SpriteFont font;
		SpriteFont fontLarge;
		/// <summary>
		/// Pixel pitch between rows. Draw multiplies it by ScaleY cubed, so the rows close up as
		/// the menu camera shrinks.
		/// </summary>
		int verticalSpacing = 13;
		ACTimer blinkTimer = new ACTimer();
		ACTimer blink2Timer = new ACTimer();
		ACTimer waitTimer = new ACTimer();
		/// <summary>
		/// Vertical offset from position.Y to the first row. The header is drawn 24 pixels above
		/// it.
		/// </summary>
		int scoresOffsetY = 18;
		/// <summary>
		/// Set by the final Confirm or by Cancel. It switches Heartbeat to the collapse branch and
		/// Draw to its exit layout.
		/// </summary>
		bool goAway;
		int highestScore;
		int highestScoreParse;
		/// <summary>
		/// Makes sure the level transition is added only once, even though ScaleY keeps falling
		/// below -1 on later frames.
		/// </summary>
		bool load;
		/// <summary>
		/// Row index that the run's score took, or -1 when the score did not qualify. Draw
		/// highlights this row, and the final Confirm or Cancel writes the typed name into it.
		/// </summary>
		int positionOverTake = -1;
		/// <summary>
		/// Static and set to one of the Highscores level arrays, so the row shifting and the name
		/// writes change that array itself.
		/// </summary>
		public static string[,] highscores;
		/// <summary>
		/// Letter wheel for Up/Down selection. Index 0 is a space, so there are 27 entries, and
		/// currentLetterPos wraps from 26 to 0 and from 0 to 26.
		/// </summary>
		string[] letters = new string[]{ " ","A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
		int score;
		Texture2D leftArrow =  Main.content.Load<Texture2D>("Menus/LeftArrow");
		Texture2D rightArrow = Main.content.Load<Texture2D>("Menus/RightArrow");
		Texture2D escButton =  Main.content.Load<Texture2D>("Menus/EscMainMenu");
		Texture2D escButtonGamePad =  Main.content.Load<Texture2D>("Menus/EscMainMenuGamePad");
		bool isHighscore;

		/// <summary>
		/// "IN" eases the panel toward startPos.X. Any other value eases it toward outPos.
		/// </summary>
		public String state = "IN";
		/// <summary>
		/// Toggled every 400 ms by Blink2. It shows the bottom prompt and switches the entry cursor
		/// between "_" and the selected letter.
		/// </summary>
		bool pressEnterVisible;
		/// <summary>
		/// Starts as Global.currentPlayerName, so the last name used is already filled in and can
		/// be edited or backspaced.
		/// </summary>
		String enterName;
		int currentLetterPos;
		/// <summary>
		/// Grows by one per marquee tick up to 22. It sets how far the leader dots after each name
		/// may reach.
		/// </summary>
		int dotCounter;
		float wave;
		float sin;
		bool goToMainMenu;
		Vector2 startPos;
		public int outPos;

        /// <summary>
        /// True when no name is being typed. Init sets it when the score did not qualify, and the
        /// first Confirm during entry sets it. Once it is true, the next Confirm leaves the screen.
        /// </summary>
        public bool nameEntered;

		public HighscoreDisplay ()
			: base (0, 0, null)
		{
			sprite = Main.content.Load<Texture2D>("Menus/HighScore/Boarder");
			
			
			font = Main.content.Load<SpriteFont> ("font_SuperNew");
			// Any character the font lacks is drawn as '[' instead of making DrawString throw.
			font.DefaultCharacter = '[';
			fontLarge = Main.content.Load<SpriteFont> ("font_Score_small_map_white");
			fontLarge.DefaultCharacter = '[';
			// Rest position of the panel. startPos copies it below, and Heartbeat eases back
			// toward it while state is "IN".
			position.X = Main.gameWidth/4-102;
			position.Y = Main.gameHeight/4-80;
			spriteOffset.X-=80;
			spriteOffset.Y-=40;

			AddAnimation ("default", 0, 0, 1, 2, 3, 4);
			

			camera = Global.CAMERAMENU;
			// Stays hidden until Init has chosen a table, since Draw returns early while visible
			// is false.
			visible = false;

			startPos = position;
			score = Global.SCORE;
			enterName = Global.currentPlayerName;
			titleText = "PRESS @";
			scoreText = "SCORE: " + Global.SCORE;

			// Waits 500 ms before starting the marquee. go then steps it every 90 ms, so a full
			// reveal from offset 10 takes about 900 ms.
			waitTimer.Interval = 500;
			waitTimer.Enabled = true;
			waitTimer.Elapsed += go;

			// The header alternates between "HIGHSCORE" and the score every 1200 ms. Blink only
			// does this for a qualifying run.
			blinkTimer.Interval = 1200;
			blinkTimer.Enabled = true;
			blinkTimer.Elapsed += Blink;

			blink2Timer.Interval = 400;
			blink2Timer.Enabled = true;
			blink2Timer.Elapsed += Blink2;

			layer = 0.05f;
		
		}

		/// <summary>
		/// Fires once: it starts the marquee timer, then disables and stops the wait timer so the
		/// MarqueeUpdate handler is attached only once.
		/// </summary>
		void go (object sender, EventArgs e)
		{
			MarqueeTimer.Interval = 90;
			MarqueeTimer.Enabled = true;
			MarqueeTimer.Elapsed += MarqueeUpdate;
			waitTimer.Enabled = false;
			waitTimer.Stop ();
		}
		
		/// <summary>
		/// Picks the level's table, finds the insert slot, shifts rows down and writes the new
		/// score and character key. It then adds an avatar for each row. The name column of the new
		/// row is filled later, when Heartbeat sees Confirm or Cancel.
		/// </summary>
		public override void Init ()
		{
			base.Init ();
			visible = true;
			font.DefaultCharacter = '[';
			// Only levels 1 to 8 select a table. Any other level keeps whatever highscores
			// referenced before.
			if (Global.currentLevel == 1)
				highscores = Highscores.level1;
			if (Global.currentLevel == 2)
				highscores = Highscores.level2;
			if (Global.currentLevel == 3)
				highscores = Highscores.level3;
			if (Global.currentLevel == 4)
				highscores = Highscores.level4;
			if (Global.currentLevel == 5)
				highscores = Highscores.level5;
			if (Global.currentLevel == 6)
				highscores = Highscores.level6;
			if (Global.currentLevel == 7)
				highscores = Highscores.level7;
			if (Global.currentLevel == 8)
				highscores = Highscores.level8;
			
			score = Global.SCORE;
			// Scans from the bottom up and overwrites positionOverTake on every match, so it ends
			// on the smallest index whose score the run meets or beats, and a tie ranks above the
			// old entry. Example: with a descending table of 1000, 800, 600 and a score of 850,
			// index 2 matches, then index 1, and index 0 does not, so the slot is 1.
			for (int i = 9; i >= 0; i--) {
				
				if (score >= int.Parse(highscores[i, 1])) {
					isHighscore = true;
					positionOverTake = i;
				}
			}
			if (positionOverTake >= 0) {
				// Shifts rows down to free the slot. Row 9 is overwritten by row 8 and lost, and
				// row 9 is never copied because row 10 does not exist. For a slot of 7: i=9 does
				// nothing, i=8 moves row 8 into row 9, and i=7 moves row 7 into row 8 and then
				// writes the new score into row 7.
				for (int i = 9; i >= positionOverTake; i--) {
					
					if (i > positionOverTake && i != 9 ) {
						highscores[i + 1, 0] = highscores[i, 0];
						highscores[i + 1, 1] = highscores[i, 1];
						highscores[i + 1, 2] = highscores[i, 2];
					} else if (i == positionOverTake) {
						// The last slot has no row below it, so the old entry is simply replaced
						// rather than moved.
						if(positionOverTake == 9) {
							highscores[i, 1] = score.ToString();
							// The name column still holds the old name at this point. It is
							// replaced only when the player leaves via Confirm or Cancel.
							highscores[i, 2] = currentCharacter();
						}
						else {
							highscores[i + 1, 0] = highscores[i, 0];
							highscores[i + 1, 1] = highscores[i, 1];
							highscores[i + 1, 2] = highscores[i, 2];
							// The score is stored as a string, matching the other rows, so the
							// next Init can int.Parse it.
							highscores[i, 1] = score.ToString();
							highscores[i, 2] = currentCharacter();
						}
					}
				}
			}
			for (int i = 0; i <= 9; i++) {
				// One avatar per row, 13 pixels apart (the same as verticalSpacing), starting at
				// y=16. Each avatar is given this display.
				Main.level.addThing (new CharacterAvatar(highscores [i, 2], 30, 16 + (13 * i), this));
			}

            // Without a new entry there is nothing to type, so the first Confirm leaves the
            // screen.
            if (!isHighscore) nameEntered = true;
		}

		/// <summary>
		/// Maps the current player type to the avatar key stored in column 2. Any type not listed
		/// falls back to "cape".
		/// </summary>
		String currentCharacter ()
		{
			if (Global.currentPlayerType == Player.playerTypes.Cape)
				return "cape";
			if (Global.currentPlayerType == Player.playerTypes.Ninja)
				return "ninja";
			if (Global.currentPlayerType == Player.playerTypes.Jumpjet)
				return "jetpack";
			if (Global.currentPlayerType == Player.playerTypes.Fighter)
				return "fighter";
			if (Global.currentPlayerType == Player.playerTypes.Rocket)
				return "rocket";
			if (Global.currentPlayerType == Player.playerTypes.DuelWield)
				return "duelwield";
			if (Global.currentPlayerType == Player.playerTypes.Laser)
				return "laser";
			if (Global.currentPlayerType == Player.playerTypes.Red)
				return "red";
			return "cape";
		}
		
		void Blink (object sender, EventArgs e)
		{
			if (isHighscore) {
				// The score text is rebuilt from Global.SCORE each time. Once Heartbeat resets
				// SCORE to 0, the blink shows "SCORE: 0".
				if (scoreText == "HIGHSCORE") {
					scoreText = "SCORE: " + Global.SCORE;
				} else {
					scoreText = "HIGHSCORE";
				}
			}
		}
		void Blink2 (object sender, EventArgs e)
		{
			// Flips the flag. It keeps running after name entry, so the bottom prompt keeps
			// blinking.
			pressEnterVisible = (pressEnterVisible == true) ? false : true;
		}

		void MarqueeUpdate (object sender, EventArgs e)
		{
			// Clamped at 0, because a negative offset would make Substring throw in Draw.
			marqueePos = marqueePos > 0 ? marqueePos - 1 : marqueePos;
			if (dotCounter < 22)
				dotCounter++;
		}
		
		/// <summary>
		/// While goAway is false, it eases the panel and camera, handles name entry and waits for
		/// Confirm or Cancel. Once goAway is true, it only shrinks the camera and queues one level
		/// transition.
		/// </summary>
		public override void Heartbeat (GameTime gameTime)
		{
			base.Heartbeat (gameTime);
			if(!goAway)
			{
				if(state == "IN")
					position.X = MathHelper.Lerp(position.X, startPos.X, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);
				else
					position.X = MathHelper.Lerp(position.X, (float) outPos, (float)gameTime.ElapsedGameTime.TotalSeconds * 10);
				
				// sin bobs the side arrows by up to 3 pixels. wave advances 10 radians per second.
				sin = (float)System.Math.Sin(wave) * 3;
				wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 10;
				// Pulls the menu camera's ScaleY back toward 1, about a tenth of the gap per frame
				// at 60 fps. This undoes the collapse when the screen is entered again.
				Main.cameraMenu.ScaleY = MathHelper.Lerp(Main.cameraMenu.ScaleY, 1, 0.1f * ((float)gameTime.ElapsedGameTime.TotalSeconds * 60));
				
				if(!nameEntered) 
				{
				// Letter keys type straight into the name. Several letters pressed in one frame
				// are appended in A–Z order.
				if(SPPInput.keyPressed(Keys.A)) enterName += "A";
				if(SPPInput.keyPressed(Keys.B)) enterName += "B";
				if(SPPInput.keyPressed(Keys.C)) enterName += "C";
				if(SPPInput.keyPressed(Keys.D)) enterName += "D";
				if(SPPInput.keyPressed(Keys.E)) enterName += "E";
				if(SPPInput.keyPressed(Keys.F)) enterName += "F";
				if(SPPInput.keyPressed(Keys.G)) enterName += "G";
				if(SPPInput.keyPressed(Keys.H)) enterName += "H";
				if(SPPInput.keyPressed(Keys.I)) enterName += "I";
				if(SPPInput.keyPressed(Keys.J)) enterName += "J";
				if(SPPInput.keyPressed(Keys.K)) enterName += "K";
				if(SPPInput.keyPressed(Keys.L)) enterName += "L";
				if(SPPInput.keyPressed(Keys.M)) enterName += "M";
				if(SPPInput.keyPressed(Keys.N)) enterName += "N";
				if(SPPInput.keyPressed(Keys.O)) enterName += "O";
				if(SPPInput.keyPressed(Keys.P)) enterName += "P";
				if(SPPInput.keyPressed(Keys.Q)) enterName += "Q";
				if(SPPInput.keyPressed(Keys.R)) enterName += "R";
				if(SPPInput.keyPressed(Keys.S)) enterName += "S";
				if(SPPInput.keyPressed(Keys.T)) enterName += "T";
				if(SPPInput.keyPressed(Keys.U)) enterName += "U";
				if(SPPInput.keyPressed(Keys.V)) enterName += "V";
				if(SPPInput.keyPressed(Keys.W)) enterName += "W";
				if(SPPInput.keyPressed(Keys.X)) enterName += "X";
				if(SPPInput.keyPressed(Keys.Y)) enterName += "Y";
				if(SPPInput.keyPressed(Keys.Z)) enterName += "Z";

				// This else-if chain handles at most one wheel action per frame. Up and Down move
				// the selection with wrap-around, Left or Backspace deletes one character (nothing
				// happens on an empty name), and Right appends the selected letter.
				if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.HighscoreInput)) {
						currentLetterPos = (currentLetterPos < letters.Length-1) ? currentLetterPos + 1 : 0;
				} else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.HighscoreInput)){
						currentLetterPos = currentLetterPos > 0 ? currentLetterPos - 1 : letters.Length-1;
				} else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.HighscoreInput) || SPPInput.keyPressed(Keys.Back)){
						if(enterName.Length > 0)
						{
							enterName = enterName.Remove(enterName.Length-1);
						}
				} else if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.HighscoreInput)){
						enterName += letters[currentLetterPos];
				}

				// Confirm under the highscore profile also appends the selected letter, so
				// confirming a letter adds it to the name.
				if(SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.HighscoreInput)){
					enterName += letters[currentLetterPos];
				}
				// Caps the name at 8 characters by trimming from the end, so anything typed past
				// the limit is dropped.
				while(enterName.Length > 8) {
					enterName = enterName.Remove(enterName.Length-1, 1);
				}
				}
				
				// This is checked after the entry block. The first Confirm during entry only sets
				// nameEntered; a later Confirm fades the music, resets Global.SCORE, saves the
				// name globally and writes it into the slot row.
				if(SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer)){
					if(nameEntered) {
					Main.musicManager.fadeMusic();
					goAway = true;
					Global.SCORE = 0;
					Main.cameraMenu.ScaleY = 1;
					Global.currentPlayerName = enterName;
					if(isHighscore)
					{
						highscores[positionOverTake, 0] = Global.currentPlayerName;
					}
					}
					else
					{
						nameEntered = true;
					}
				}  
				// Cancel leaves right away, even during name entry, and still saves the partial
				// name into the slot row. It also sets the main menu's character select to "IN"
				// and its level select to "OUT", and marks the main menu as the destination.
				if(SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer)){
					MainMenuScreen.characterSelect.state = "IN";
					MainMenuScreen.levelSelect.state = "OUT";
					Main.musicManager.fadeMusic();
					goAway = true;
					goToMainMenu = true;
					Global.SCORE = 0;
					Main.cameraMenu.ScaleY = 1;
					Global.currentPlayerName = enterName;
					if(isHighscore)
					{
						highscores[positionOverTake, 0] = Global.currentPlayerName;
					}
				}
			}
			else
			{
				
				// Collapses ScaleY at 2 units per second. From 1, it takes about half a second to
				// drop below 0.05 and hide, and about one second to pass -1 and queue the
				// transition.
				Main.cameraMenu.ScaleY -= 2 * (float)gameTime.ElapsedGameTime.TotalSeconds;
				
				if(Main.cameraMenu.ScaleY < 0.05f)
				{
					visible = false;
				}
				if(Main.cameraMenu.ScaleY < -1 && !load)
				{
					load = true;
					// A newly unlocked challenge 17 (unlocked but not yet marked as already
					// unlocked) takes priority. It sends the player to FinalBossLevel whichever
					// key was used to leave.
					if(SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.Challenges.challengesUnlocks[17] && !SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.Challenges.challengesAlreadyUnlocked[17])
					{
						Main.level.addThing(new Transition(Global.loadLevel<FinalBossLevel>(), Transition.TransitionType.boxesFromTop));
					}
					
					else if(goToMainMenu)
						Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));
					else
						Main.level.addThing(new Transition(Global.loadCurrentLevel(), Transition.TransitionType.instant));
				}
			}
		}

		public override void FixedUpdate (GameTime gameTime)
		{
			base.FixedUpdate (gameTime);
		}
		
		/// <summary>
		/// Draws nothing while hidden. Otherwise it draws the main-menu hint, the ten rows, the
		/// blinking prompt, the header and the side arrows. The layout depends on goAway and on
		/// whether a row is the new entry.
		/// </summary>
		public override void Draw ()
		{
			base.Draw();
			
			if(visible)
			{
				Color scoreColor = Color.White;
				if(isHighscore)
				{
					// A new colour is picked every frame, so the new row and the header flicker.
					// Any value other than 1, 2 or 3 leaves the colour white.
					int chooseColor = AC.ChooseInt(new int[]{3, 1, 2});
					if(chooseColor == 1)
					{
						scoreColor = Color.HotPink;
					}
					else if(chooseColor == 2)
					{
						scoreColor = Color.LightBlue;
					}
					else if(chooseColor == 3)
					{
						scoreColor = Color.GreenYellow;
					}
				}

				if(!goAway)
				{
					Color dimWhite = Color.White;
					// Alpha 160 dims the main-menu hint against the full-white rows.
					dimWhite.A = 160;
					Main.DrawFormattedText(font, "@MAIN MENU", new Vector2(Main.PercentW(0), Main.PercentH(6)), dimWhite, Align.Left, SPPKeys.Cancel, SPPInputProfiles.SinglePlayer);
				}

				
				// Each row places its rank centred around x+16, the name left-aligned at x+59 and
				// the score right-aligned to end at x+196.
				for (int i = 0; i <= 9; i++) {
					String name = highscores [i, 0].ToUpperInvariant ();
					String score = highscores [i, 1].ToUpperInvariant ();
					String place = (i + 1).ToString () + ".";

					String dots = "";

					// Draws dotCounter − score.Length − name.Length + 1 dots, or none when that is
					// below 1. Example: name "BOB", score "1200", dotCounter 22 gives 16 dots. The
					// length used is the name stored in the table, before the entry row swaps in
					// enterName.
					for(int j = name.Length; j <= dotCounter-score.Length; j ++)
					{
						dots += ".";
					}
					
					if(!goAway)
					{
						// Row offset is i × 13 × ScaleY³. At ScaleY 0.5 the rows are about 1.6
						// pixels apart instead of 13, so the list folds together quickly.
						SPPGraphics.DrawString(font, dots,
						                           new Vector2(position.X + 60+font.MeasureString(name).X, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						// Other rows are drawn in white. Each piece also gets a second copy in
						// blue, offset 1 pixel right and down and drawn at a different layer
						// depth.
						if(i != positionOverTake)
						{
						SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           Color.White * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
						SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           Color.White * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
						SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           Color.White * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
						SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16 +1, position.Y + scoresOffsetY + 1+ (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						}
						else
						{
							String cursor = "_";
							// The cursor alternates between "_" and the letter currently on the
							// wheel, in step with Blink2's 400 ms toggle.
							cursor = pressEnterVisible ? cursor = "_" :  cursor = letters[currentLetterPos];
							// Once the name is confirmed, the cursor disappears and the row shows
							// exactly the text that will be saved.
							if(nameEntered) cursor = "";
							name = enterName + cursor;
							SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
						
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
							SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
							SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
							SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						}
					}
					else
					{
						// In the exit layout, other rows use fixed 13-pixel spacing with no ScaleY
						// factor, while the entry row still uses the cubed scale. No dots are
						// drawn.
						if(i != positionOverTake)
						{
				         	SPPGraphics.DrawString(font, place,
				                                   new Vector2(position.X - font.MeasureString(place).X / 2 + 16, position.Y + scoresOffsetY + (i * verticalSpacing)),
			                                       Color.White * spriteAlpha,
				                                   0f,
				                                   spriteOrigin,
				                                   new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
				                                   spriteEffect,
				                                   layer-0.001f);
					 	
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
							                           new Vector2(position.X + 59, position.Y + scoresOffsetY + (i * verticalSpacing)),
							                           Color.White * spriteAlpha,
							                           0f,
							                           spriteOrigin,
							                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
							                           spriteEffect,
							                           layer-0.001f);
							SPPGraphics.DrawString(font, score,
							                           new Vector2(position.X - font.MeasureString(score).X + 196, position.Y + scoresOffsetY + (i * verticalSpacing)),
							                           Color.White * spriteAlpha,
							                           0f,
							                           spriteOrigin,
							                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
							                           spriteEffect,
							                           layer-0.001f);
						  SPPGraphics.DrawString(font, place,
						                                   new Vector2(position.X - font.MeasureString(place).X / 2 + 16 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing)),
						                                   new Color(64, 138, 208, 255) * spriteAlpha,
						                                   0f,
						                                   spriteOrigin,
						                                   new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                                   spriteEffect,
						                                   layer-0.0005f);
					 	
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
							                           new Vector2(position.X + 59 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing)),
							                           new Color(64, 138, 208, 255) * spriteAlpha,
							                           0f,
							                           spriteOrigin,
							                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
							                           spriteEffect,
							                           layer-0.0005f);
							SPPGraphics.DrawString(font, score,
							                           new Vector2(position.X - font.MeasureString(score).X + 196 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing)),
							                           new Color(64, 138, 208, 255) * spriteAlpha,
							                           0f,
							                           spriteOrigin,
							                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
							                           spriteEffect,
							                           layer-0.0005f);
						} else {
							// In the exit layout, the entry row shows the final name without a
							// cursor.
							name = enterName;
							SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
						
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
							SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196, position.Y + scoresOffsetY + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           scoreColor * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.001f);
							SPPGraphics.DrawString(font, place,
						                           new Vector2(position.X - font.MeasureString(place).X / 2 + 16 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
						
							SPPGraphics.DrawString(font, name.Substring(System.Math.Min(marqueePos, name.Length)),
						                           new Vector2(position.X + 59 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
							SPPGraphics.DrawString(font, score,
						                           new Vector2(position.X - font.MeasureString(score).X + 196 + 1, position.Y + scoresOffsetY + 1 + (i * verticalSpacing * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY * Main.cameraMenu.ScaleY)),
						                           new Color(64, 138, 208, 255) * spriteAlpha,
						                           0f,
						                           spriteOrigin,
						                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
						                           spriteEffect,
						                           layer-0.0005f);
					 }
					}
				}
				
				// Shown only on Blink2's visible phase and never while leaving.
				if(pressEnterVisible && !goAway)
				{
					// On page 2 the prompt becomes a toggle label. It names the view that pressing
					// Special switches to, based on GlobalHighscoreDisplay._typeRef.
					if(HighscoreScreen.pageRef != 2)
						Main.DrawFormattedText(font, "PRESS @", new Vector2(Main.PercentW(50), position.Y + Main.PercentH(82)), Color.White * spriteAlpha, Align.Center, SPPKeys.Confirm, SPPInputProfiles.HighscoreInput);
					else
					{
						if(GlobalHighscoreDisplay._typeRef == "global")	
							Main.DrawFormattedText(font, "@SHOW FRIENDS ONLY", new Vector2(Main.PercentW(50), position.Y + Main.PercentH(82)), Color.White, Align.Center, SPPKeys.Special, SPPInputProfiles.SinglePlayer);
				   		else
							Main.DrawFormattedText(font, "@SHOW EVERYONE", new Vector2(Main.PercentW(50), position.Y + Main.PercentH(82)), Color.White, Align.Center, SPPKeys.Special, SPPInputProfiles.SinglePlayer);
					}
				}
				
				// The header's x uses the fixed rest offset (gameWidth/4 − 100) and not
				// position.X, so it stays centred on the box while the panel slides. It also rises
				// 4 pixels times ScaleY.
				SPPGraphics.DrawString(font, scoreText,
				                           new Vector2((Main.gameWidth/4-100) + sprite.Width/2 + (spriteOffset.X) - font.MeasureString(scoreText).X/2, position.Y + scoresOffsetY - 24 - (4 * Main.cameraMenu.ScaleY)),
				                           scoreColor * spriteAlpha,
				                           0f,
				                           spriteOrigin,
				                           new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY),
				                           spriteEffect,
				                           layer);
				
				// The side arrows appear only when x is within 4 of startPos.X or outPos, that is,
				// near either end of the slide.
				if(Math.Abs(startPos.X - x) < 4 || Math.Abs(outPos - x) < 4)
				{
					Color color = Color.White;
					if(!nameEntered)
						color.A = 80;
					// The left and right arrows bob in opposite directions by the same sin offset.
					Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(7) + sin, Main.PercentH(50)), color, Align.Center, SPPKeys.Left, SPPInputProfiles.SinglePlayer);
					Main.DrawFormattedText(font, "@", new Vector2(Main.PercentW(93) - sin, Main.PercentH(50)), color, Align.Center, SPPKeys.Right, SPPInputProfiles.SinglePlayer);
				}
			}
		}
	}
}
