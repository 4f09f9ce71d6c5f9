/*
 * Runs the short intro shown before a level. It picks the level's background strip and display
 * name from Global.currentLevel, starts the level's music, slides in two strips and the uppercased
 * level name, and loads the level itself once a timer elapses. The constructor chooses the assets
 * and starts the timer. Init then spawns the sliding pieces from the fields the constructor set,
 * so Init must run after the constructor. The timer's Elapsed handler calls go. Levels 7 and 8 and
 * unknown level numbers reuse level 1's strip, and unknown numbers also fall back to level 1's
 * name and music.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

using SPPDMonoWindows.testgame.Menus.PreLevelScreen;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
	class PreLevelDisplay : Thing
	{
		private string title = "Menus/PreLevel/L1Title";
		
		private string purple = "Menus/PreLevel/Purple2";
		
		private string name = "";
		
		private SpriteFont fontLarge;
		
		/// <summary>
		/// This is the countdown to loading the level. It is created with 3100 and started in the
		/// constructor, so it counts from construction, not from Init.
		/// </summary>
		private ACTimer goTimer = new ACTimer(3100);

        public PreLevelDisplay() : base(0, 0)
		{
			goTimer.Start();
			goTimer.Elapsed += goTimerComplete;
			
			fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            // Characters that the font lacks are drawn as '[' instead of making SpriteFont throw.
            fontLarge.DefaultCharacter = '['; 
			
			// Each case sets the strip texture path, the title path and the name. The name is the
			// text the player sees, uppercased later in Init.
			switch (Global.currentLevel)
			{
				case 1:
                    title = "Menus/PreLevel/L1Title";
					name = "Troublesome Tech";
					purple = "Menus/PreLevel/Purple2";
                    
					break;

                case 2:
                    purple = "Menus/PreLevel/PurpleForest";
					title = "Menus/PreLevel/L4Title";
					name = "War of the Woods";
                    
					break;
				
				case 3:
                    purple = "Menus/PreLevel/PurpleRuthless";
					title = "Menus/PreLevel/L2Title";
                    name = "Retro Relic";

					break;
				
				case 4:
                    purple = "Menus/PreLevel/PurpleCookin";
					title = "Menus/PreLevel/L3Title";
					name = "Cookin Caves";

					break;

                case 5:
                    purple = "Menus/PreLevel/PurpleIce";
					title = "Menus/PreLevel/L1Title";
                    name = "ICY ISLAND";

					break;

                case 6:
                    purple = "Menus/PreLevel/PurpleMania";
					title = "Menus/PreLevel/L6Title";
                    name = "Mansion Mania";

					break;


                case 7:
                    purple = "Menus/PreLevel/Purple2";
					title = "Menus/PreLevel/L1Title";
                    name = "Sadistic Satellite";

					break;

                case 8:
                    purple = "Menus/PreLevel/Purple2";
					title = "Menus/PreLevel/L1Title";
                    name = "    ERROR    ";
                    break;

                default:
                    purple = "Menus/PreLevel/Purple2";
					title = "Menus/PreLevel/L1Title";
                    name = "Troublesome Tech";
					break;
					
			}
		}
		
		private void goTimerComplete(object sender, EventArgs e)
		{			
			// The timer is stopped before go, so no further Elapsed event can queue another level
			// load.
			goTimer.Stop();
			
			go();
		}
		
		public override void Init()
		{
			base.Init();
			
			// Level 7 is the only level that adds an extra object, a PreLevelShip, as well as
			// starting its music.
			switch (Global.currentLevel)
			{
				case 1:
                    Main.musicManager.playMusic(MusicManager.TechMusic, (float)1.0, false);
					break ;
				case 2:
                    Main.musicManager.playMusic(MusicManager.ForestMusic, (float)1.0, false);
					break ;
				case 3:
					Main.musicManager.playMusic(MusicManager.RuinsMusic, (float)1.0, false);
					break ;
				case 4:
					Main.musicManager.playMusic(MusicManager.CaveMusic, (float)1.0, false);
					break ;
                case 5:
                    Main.musicManager.playMusic(MusicManager.IceMusic, (float)1.0, false);
					break;
                case 6:
                    Main.musicManager.playMusic(MusicManager.CastleMusic, (float)1.0, false);
					break;
                case 7:
                    Main.level.addThing(new PreLevelShip());
                    Main.musicManager.playMusic(MusicManager.MoonMusic, (float)1.0, false);
                    break;
                case 8:
                    Main.musicManager.playMusic(MusicManager.GlitchMusic, (float)1.0, false);
					break;
				
				default:
					Main.musicManager.playMusic(MusicManager.TechMusic, (float)1.0, false);
					break ;
			}
			// Both strips come to rest at x 0 and y gameHeight/4 - 8, but they move in opposite
			// directions. This strip enters from 500 and leaves to -492. The next one enters from
			// -362 and leaves to 750.
			Main.level.addThing(new PreLevelSlidingGraphic(purple, new Microsoft.Xna.Framework.Vector2(500f, (float)(Main.gameHeight / 4 - 8)), new Microsoft.Xna.Framework.Vector2(0f, (float)(Main.gameHeight / 4 - 8)), new Microsoft.Xna.Framework.Vector2(-492f, (float)(Main.gameHeight / 4 - 8)), 9, 0.5f, 1.7f));
			Main.level.addThing(new PreLevelSlidingGraphic(purple, new Microsoft.Xna.Framework.Vector2(-362f, (float)(Main.gameHeight / 4 - 8)), new Microsoft.Xna.Framework.Vector2(0f, (float)(Main.gameHeight / 4 - 8)), new Microsoft.Xna.Framework.Vector2(750f, (float)(Main.gameHeight / 4 - 8)), 9, 0.5f, 1.7f));
            // The target x centres the name: gameWidth/4 - 32, minus half of the name's width
            // measured in fontLarge. For example, a name 200 pixels wide lands 132 pixels left of
            // gameWidth/4. The measurement uses the same uppercased string that is shown, because
            // changing case changes the width.
            Main.level.addThing(new TitleCardB(name.ToUpperInvariant(), null, new Microsoft.Xna.Framework.Vector2(600f, (float)(Main.gameHeight / 4 - 16)), new Microsoft.Xna.Framework.Vector2((float)(Main.gameWidth / 4 - 32 - (int)fontLarge.MeasureString(name.ToUpperInvariant()).X / 2), (float)(Main.gameHeight / 4 - 16)), new Microsoft.Xna.Framework.Vector2(-300f, (float)(Main.gameHeight / 4 - 16)), 12, 0.4f, 1.6f));
		}
        private void go()
        {
            // This uses the instant transition type, unlike the boxes-from-top transition used on
            // the end screen.
            Main.level.addThing(new Transition(Global.loadCurrentLevel(), Transition.TransitionType.instant));
        }

    }
}
