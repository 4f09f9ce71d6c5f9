/*
 * Shows the animated title card before a multiplayer level and then hands off to that level. The
 * constructor picks a banner texture, title asset and display name from Global.currentLevel and
 * starts a timer. Init chooses the level's music and adds two sliding banner graphics plus a
 * TitleCardB carrying the upper-cased name. When the timer's Elapsed event fires, the handler
 * stops the timer and go() adds an instant Transition to the level built by
 * Multiplayer.loadCurrentLevel().
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    class PreLevelDisplayMultiplayer : Thing
    {
        private SpriteFont fontLarge;

        public PreLevelDisplayMultiplayer() : base( 0, 0 )
        {
            // goTimer already exists here because field initializers run before the constructor
            // body; the handler is attached right after starting it.
            goTimer.Start();
            goTimer.Elapsed += goTimerComplete;

            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            // Characters the SuperAlpha font cannot render are drawn as '[' instead of throwing
            // when the name is measured or drawn.
            fontLarge.DefaultCharacter = '[';

            switch (Global.currentLevel)
            {
                case 1:
                    title = "Menus/PreLevel/L1Title";
                    purple = "Menus/PreLevel/Purple2";
                    name = "Troublesome Tech";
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
                    // The padding spaces count toward the measured width in Init, so this name is
                    // still centred as a whole.
                    name = "    ERROR    ";
                    break;
                // Any level number outside 1 to 8, including 0, falls back to the level 1 assets
                // and name.
                default:
                    purple = "Menus/PreLevel/Purple2";
                    title = "Menus/PreLevel/L1Title";
                    name = "Troublesome Tech";
                    break;
            }
        }

        private string title = "Menus/PreLevel/L1Title";

        private string purple = "Menus/PreLevel/Purple2";

        private string name = "";

        private void goTimerComplete(object sender, EventArgs e)
        {
            goTimer.Stop();
            go();
        }

        /// <summary>
        /// Constructed with 3100 and started in the constructor, so the countdown runs from the
        /// moment this display is created rather than from Init.
        /// </summary>
        private ACTimer goTimer = new ACTimer(3100);
            
        public override void Init()
        {
            base.Init();

            // Music follows the same level numbering as the constructor's switch, and unknown
            // levels again get the level 1 track.
            switch (Global.currentLevel)
            {
                case 1:
                    Main.musicManager.playMusic(MusicManager.TechMusic, 2f, false);
                    break;
                case 2:
                    Main.musicManager.playMusic(MusicManager.ForestMusic, 2f, false);
                    break;
                case 3:
                    Main.musicManager.playMusic(MusicManager.RuinsMusic, 1f, false);
                    break;
                case 4:
                    Main.musicManager.playMusic(MusicManager.CaveMusic, 1f, false);
                    break;
                case 5:
                    Main.musicManager.playMusic(MusicManager.IceMusic, 2f, false);
                    break;
                case 6:
                    Main.musicManager.playMusic(MusicManager.CastleMusic, 1f, false);
                    break;
                case 7:
                    Main.musicManager.playMusic(MusicManager.MoonMusic, 2f, false);
                    break;
                case 8:
                    Main.musicManager.playMusic(MusicManager.GlitchMusic, 2f, false);
                    break;
                default:
                    Main.musicManager.playMusic(MusicManager.TechMusic, 2f, false);
                    break;
            }

            // The two banners share one texture and row but get mirrored x sequences, 500, 0, -492
            // and -362, 0, 750, so they move in opposite directions through x 0.
            Main.level.addThing(new PreLevelSlidingGraphic(purple, new Vector2(500, Main.gameHeight / 4 - 8),
                                    new Vector2(0, Main.gameHeight / 4 - 8),
                                    new Vector2(-492, Main.gameHeight / 4 - 8), 9, 0.5f, 1.7f));

            Main.level.addThing(new PreLevelSlidingGraphic(purple, new Vector2(-362, Main.gameHeight / 4 - 8),
                                    new Vector2(0, Main.gameHeight / 4 - 8),
                                    new Vector2(750, Main.gameHeight / 4 - 8), 9, 0.5f, 1.7f));

            // The card's middle x centres the name on gameWidth / 4 - 32. The measured width is
            // cast to int before halving, so a name 101 pixels wide gives an offset of 50.
            Main.level.addThing(new TitleCardB(name.ToUpperInvariant(), null, new Vector2(600, Main.gameHeight / 4 - 16),
                   new Vector2(Main.gameWidth / 4 - 32 - (int)fontLarge.MeasureString(name.ToUpperInvariant()).X / 2, Main.gameHeight / 4 - 16),
                   new Vector2(-300, Main.gameHeight / 4 - 16), 12, 0.4f,
                   1.6f));
        }

        /// <summary>
        /// Called only from goTimerComplete in this class.
        /// </summary>
        private void go()
        {
            // goes from here
            Main.level.addThing(new Transition(Multiplayer.Multiplayer.loadCurrentLevel(), Transition.TransitionType.instant));
        }
    }
}
