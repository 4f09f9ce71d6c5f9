/*
 * A level that stops the music as soon as it starts. After 33 heartbeats it adds a single
 * PreLevelDisplay, and the go flag stops it from being added again.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    internal class PreLevelScreen : Level
    {
        private int counter;
        private bool go;

        public override void Init()
        {
            base.Init();
            Main.musicManager.stopMusic();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            counter++;

            // The counter counts frames, not seconds, so the delay depends on the update rate.
            if (counter > 32 && !go)
            {
                go = true;
                addThing(new PreLevelDisplay());
            }
        }
    }
}
