/*
 * Runs a pre-match level that stops the music on Init and counts Heartbeat calls. On the 33rd call
 * it adds the multiplayer pre-level display once, and the go flag blocks any repeat.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    class PreLevelScreenMultiplayer : Level
    {
        #region Fields

        int counter=0;
        bool go = false;

        #endregion Fields

        #region Constructors

        public PreLevelScreenMultiplayer()
            : base()
        {
        }
        #endregion Constructors

        #region Methods

        public override void Init()
        {
            base.Init();

            Main.musicManager.stopMusic();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            counter++;

            // counter > 32 first holds on the 33rd Heartbeat. counter keeps rising after that, but
            // go stays true, so the display is added only once.
            if (counter > 32 && !go)
            {
                go = true;
                this.addThing(new PreLevelDisplayMultiplayer());
            }
        }
        #endregion Methods
    }
}
