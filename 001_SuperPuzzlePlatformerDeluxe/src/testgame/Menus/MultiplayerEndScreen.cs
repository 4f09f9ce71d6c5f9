/*
 * Runs a level shown after a multiplayer match. Init saves the game, plays the highscore music,
 * adds a background and squashes the menu camera to almost no height. Two seconds later the timer
 * handler adds the end display. When the level ends, EndLevel restarts the music chosen by
 * Global.currentLevel and falls back to the tech track for any value outside 1 to 8.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    class MultiplayerEndScreen : Level
    {
        #region Fields

        /// <summary>
        /// One-shot delay timer shared by the constructor, which configures it, Init, which enables
        /// it, and the handler, which turns it off.
        /// </summary>
        private ACTimer wait = new ACTimer();

        #endregion Fields

        #region Constructors

        public MultiplayerEndScreen()
            : base()
        {
            // The end display appears 2000 ms after Init, once this is the level whose layers it
            // joins; the handler disables and stops the timer so it is added only once.
            wait.Interval = 2000d;
            wait.Elapsed += new TickEventHandler(timer);
        }

        #endregion Constructors

        #region Methods

        public override void EndLevel()
        {
            // The base level's end logic runs before the replacement track is started.
            base.EndLevel();

            // Cases 1 to 8 each pair a track with its own second argument, either 1 or 2. The
            // default case covers 0, negative values and anything above 8 with the same call as
            // case 1.
            switch (Global.currentLevel)
            {
                case 1:
                    Main.musicManager.playMusic(MusicManager.TechMusic, 2, false);
                    break;
                case 2:
                    Main.musicManager.playMusic(MusicManager.ForestMusic, 2, false);
                    break;
                case 3:
                    Main.musicManager.playMusic(MusicManager.RuinsMusic, 1, false);
                    break;
                case 4:
                    Main.musicManager.playMusic(MusicManager.CaveMusic, 1, false);
                    break;
                case 5:
                    Main.musicManager.playMusic(MusicManager.IceMusic, 2, false);
                    break;
                case 6:
                    Main.musicManager.playMusic(MusicManager.CastleMusic, 1, false);
                    break;
                case 7:
                    Main.musicManager.playMusic(MusicManager.MoonMusic, 2, false);
                    break;
                case 8:
                    Main.musicManager.playMusic(MusicManager.GlitchMusic, 2, false);
                    break;
                default:
                    Main.musicManager.playMusic(MusicManager.TechMusic, 2, false);
                    break;
            }
        }


        public override void Init()
        {
            base.Init();
            // Enabling the timer here rather than in the constructor starts the 2000 ms count when
            // the level is initialised, not when it is created.
            wait.Enabled = true;

            // The game is saved on every Init, before the end display exists.
            Main.SaveGame();

            Main.musicManager.playMusic(MusicManager.HighscoreMusic, 1, false);
            addThing(new HighscoreBackground());

            //rise up from nothingness
            Main.cameraMenu.ScaleY = 0.01f;
        }

        private void timer(object sender, EventArgs e)
        {
            wait.Enabled = false;
            wait.Stop();

            addThing(new MultiplayerEndDisplay());
        }

        /// <summary>
        /// Only forwards to the base level; all timed behaviour comes from the timer event.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
        }
        #endregion Methods
    }
}
