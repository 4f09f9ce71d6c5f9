using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Beelzeblock" (level 118): the boss fight in the mansion. BossHead runs the
    /// fight and adds CLEAR(true) when it dies, which goes on to the end screen; plain blocks
    /// keep falling so there is ground to fight on. Dying goes to the challenge end screen.
    /// </summary>
    class FinalBossLevel : Level1
    {
        /// <summary>
        /// The highscore screen starts this level straight after a Mansion Mania run, so the
        /// level makes itself regular challenge 17 for CLEAR, the end screen and a retry.
        /// </summary>
        public FinalBossLevel()
        {
            levelHud = new Hud(true);
            Global.currentLevel = 118;
            Challenges.currentChallenge = 17;
            MainMenuScreen.challengesMenu.page = 0;
        }

        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01", 0));
            addThing(new LevelEnvironment("Env/Environment05"));
            addThing(levelHud);
            addThing(new BossHead());
            FillRow(2);
            Main.musicManager.playMusic(MusicManager.CastleMusic, 1f, false);
        }

        /// <summary>
        /// The boss brings its own hazards, so there are no waves.
        /// </summary>
        public override void waveControl(GameTime gameTime)
        {
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            addThing(Place(new Block(0, 0, 0), AC.RandomDouble()));
        }
    }
}
