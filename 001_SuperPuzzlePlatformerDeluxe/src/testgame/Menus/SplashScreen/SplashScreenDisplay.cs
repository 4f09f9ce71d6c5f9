using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen
{
    /// <summary>
    /// The first thing the program shows. It creates the music manager and preloads the content,
    /// fades the logo in, holds it and fades it out, then hands over to the main menu.
    /// </summary>
    class SplashScreenDisplay : Thing
    {
        private float fadeTime = 0.5f;
        private float holdTime = 1.5f;
        private float counter = 0;
        private bool done = false;

        public SplashScreenDisplay() : base(0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/Splash/Logo");
            spriteOrigin = new Vector2(sprite.Width / 2, sprite.Height / 2);
            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4;
            spriteAlpha = 0;
            layer = 0.5f;
            camera = Global.CAMERAMENU;

            // Every screen after this one plays its music through Main.musicManager.
            Main.musicManager = new MusicManager();
        }

        public override void Init()
        {
            base.Init();

            SPPContent.Load();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            counter += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (counter < fadeTime)
            {
                spriteAlpha = counter / fadeTime;
            }
            else if (counter < fadeTime + holdTime)
            {
                spriteAlpha = 1;
            }
            else
            {
                spriteAlpha = MathHelper.Max(0, 1 - (counter - fadeTime - holdTime) / fadeTime);

                // The menu is built when the transition is made, and takes over one transition
                // step later.
                if (spriteAlpha == 0 && !done)
                {
                    done = true;
                    Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.instant));
                }
            }
        }
    }
}
