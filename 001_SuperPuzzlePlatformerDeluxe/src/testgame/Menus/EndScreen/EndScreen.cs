/*
 * Builds the end-of-game level: after the base level setup it adds a transition-in effect, the
 * end-screen display and mansion things, then stops whatever music is playing and starts the
 * credits track.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.EndScreen
{
    class EndScreen : Level
    {
        public EndScreen()
            : base() 
        {        
        }

        public override void Init()
        {
            base.Init();

           
            addThing(new TransitionIn());
            addThing(new EndScreenDisplay());
            addThing(new EndScreenMansion());

            Main.musicManager.stopMusic();
            Main.musicManager.playMusic(MusicManager.CreditsMusic, 1, false);
        }

    }
}
