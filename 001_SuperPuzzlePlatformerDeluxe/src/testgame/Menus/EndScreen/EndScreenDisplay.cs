/*
 * Shows the end-of-game scene, with credits text over layered background art, and returns to the
 * main menu on the first key press. Heartbeat polls input on each update and queues one
 * transition, guarded by leaving. Draw only renders and holds no state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.EndScreen
{
	class EndScreenDisplay : Thing
	{
		/// <summary>
		/// These textures load when the object is constructed, because field initialisers run
		/// before the constructor body.
		/// </summary>
		private Texture2D background = Main.content.Load<Texture2D>("EndScreen/BackgroundSky");

		private Texture2D horizon = Main.content.Load<Texture2D>("EndScreen/Horizon");

		private Texture2D moon = Main.content.Load<Texture2D>("EndScreen/Moon");

		private Texture2D house = Main.content.Load<Texture2D>("EndScreen/Mansion");

		private Texture2D player = Main.content.Load<Texture2D>("EndScreen/PlayerSil");

		private Texture2D graves = Main.content.Load<Texture2D>("EndScreen/ForgroundGraves");

		private SpriteFont font;

        private bool leaving = false;

        public EndScreenDisplay() : base(0, 0)
		{
			font = Main.content.Load<SpriteFont>("font_SuperNew");

            // Characters that the font lacks are drawn as '[' instead of making SpriteFont throw.
            font.DefaultCharacter = '[';
		}

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // The leaving flag stops a held or repeated press on later updates from queuing a
            // second transition while the first one runs.
            if (!leaving && 
                SPPInput.CheckPressed(SPPKeys.AnyKey, SPPInputProfiles.SinglePlayer, ""))
            {
                // The main menu is loaded behind a boxes-from-top transition.
                Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));

                leaving = true;
            }
        }
		
		public override void Draw()
		{
			// The same credits string is drawn twice at the same layer: first in white, then in
			// black one pixel right and one pixel down, so the text gets a one-pixel shadow
			// offset.
			SPPGraphics.DrawString(font, "     GAME BY" +
				"\n      JORDAN" +
				"\n    HALVERS" +
				"\n" +
				"\n    MUSIC BY" +
				"\n      MILES " +
				"\nTRENHOLM", new Microsoft.Xna.Framework.Vector2(232f, 50f), Color.White, 0f, spriteOrigin, new Microsoft.Xna.Framework.Vector2(1f, 1f), spriteEffect, 0.86f);
			SPPGraphics.DrawString(font, "     GAME BY" +
				"\n      JORDAN" +
				"\n    HALVERS" +
				"\n" +
				"\n    MUSIC BY" +
				"\n      MILES " +
				"\nTRENHOLM", new Microsoft.Xna.Framework.Vector2(233f, 51f), Color.Black, 0f, spriteOrigin, new Microsoft.Xna.Framework.Vector2(1f, 1f), spriteEffect, 0.86f);

			// Every scene piece uses fixed pixel coordinates, not values derived from
			// Main.gameWidth or Main.gameHeight, so none of them follow a change in game size.
			DrawSprite(0, 0, background, 1f, 0f, 21f, 1f, 0.99f, 1f, 1f, 1f);
			DrawSprite(horizon, 0, 120, 1f, 0f, 1f, 0.8f);
            DrawSprite(moon, 120, 42, 1f, 0f, 1f, 0.9f);
			DrawSprite(player, 149, 109, 1f, 0f, 1f, 0.7f);
            DrawSprite(graves, 0, 126, 1f, 0f, 1f, 0.1f);
            
		}
	}
}
