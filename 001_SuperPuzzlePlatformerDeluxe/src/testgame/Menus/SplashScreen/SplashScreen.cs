/*
 * A level whose Init runs the base setup and then adds a SplashScreenDisplay to it.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen {
	class SplashScreen : Level {
		public SplashScreen() : base() {
		}
		
		public override void Init() {
			base.Init();
			
			addThing(new SplashScreenDisplay());
			
		}
	}
}
