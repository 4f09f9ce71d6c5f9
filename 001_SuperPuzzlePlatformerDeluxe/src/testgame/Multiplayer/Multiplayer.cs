/*
 * Holds the static state shared by two-player mode: each player's score, combo, multiplier, bullet
 * power, match and hit lists, wave, name and shake amount, along with win and death tallies, match
 * settings and the two play-area rectangles. HUD and block classes read and write these fields
 * directly. resetMultiplayerVariables restores the per-round values, and loadCurrentLevel picks
 * the level type from Global.currentLevel.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    class Multiplayer
    {
        public static int player1Wins;
        public static int player1Deaths;
        public static int player2Wins;
        public static int player2Deaths;

        public static int PLAY_AREA_1_WIDTH = 128;
        public static int PLAY_AREA_1_HEIGHT = 128;
        /// <summary>
        /// Static initialisers run once, when the class is first used, so a later change to
        /// Main.gameWidth does not move the play areas.
        /// </summary>
        public static int PLAY_AREA_1_OFFSET_X = (Main.gameWidth / 4) - 148; // game width 424 - width
        /// <summary>
        /// Centres the 128-pixel-tall area on a quarter of the game height.
        /// </summary>
        public static int PLAY_AREA_1_OFFSET_Y = (Main.gameHeight / 4) - 64;

        public static int PLAY_AREA_2_WIDTH = 128;
        public static int PLAY_AREA_2_HEIGHT = 128;
        /// <summary>
        /// Static initialisers run in textual order, so PLAY_AREA_1_WIDTH is already 128 here. The
        /// result is gameWidth/4 + 52, which puts area two 200 pixels right of area one and leaves
        /// a 72-pixel gap after area one's 128-pixel width.
        /// </summary>
        public static int PLAY_AREA_2_OFFSET_X = (Main.gameWidth / 4) - 76 + PLAY_AREA_1_WIDTH; // game width 424 - width
        public static int PLAY_AREA_2_OFFSET_Y = (Main.gameHeight / 4) - 64;

        // Player One
        public static string PLAYER_ONE_STATE = "ALIVE";
        public static int PLAYER_ONE_SCORE = 0;
        public static float PLAYER_ONE_COMBO = 0;
        public static int PLAYER_ONE_COMBOMULTIPLIER = 1;
        public static int PLAYER_ONE_BULLET_POWER = 1;
        public static float PLAYER_ONE_MATCH_COUNTER = 0;
        public static List<BlockPlayerOne> PLAYER_ONE_MATCH_ARRAY = new List<BlockPlayerOne>();
        public static List<Block> PLAYER_ONE_HIT_ARRAY = new List<Block>();
        public static int PLAYER_ONE_CURRENT_WAVE = 0; // for the exit
        public static string PLAYER_ONE_NAME = "AAA";
        public static float PLAYER_ONE_SHAKE_AMPLITUDE = 0;

        // Player Two
        public static string PLAYER_TWO_STATE = "ALIVE";
        public static int PLAYER_TWO_SCORE = 0;
        public static float PLAYER_TWO_COMBO = 0;
        public static int PLAYER_TWO_COMBOMULTIPLIER = 1;
        public static int PLAYER_TWO_BULLET_POWER = 1;
        public static float PLAYER_TWO_MATCH_COUNTER = 0;
        public static List<BlockPlayerTwo> PLAYER_TWO_MATCH_ARRAY = new List<BlockPlayerTwo>();
        public static List<Block> PLAYER_TWO_HIT_ARRAY = new List<Block>();
        public static int PLAYER_TWO_CURRENT_WAVE = 0; // for the exit
        public static string PLAYER_TWO_NAME = "AAA";
        public static float PLAYER_TWO_SHAKE_AMPLITUDE = 0;


        // settings
        public static int startingRows = 2;
        public static int startingPower = 1;
        public static bool paintBallMode = false;
        public static bool specialBlocks = true;
        public static int roundTime = 99;

        // unlockables
        public static bool paintBallModeUnlocked = false;
        public static int winner = 0;

        /// <summary>
        /// Resets only the per-round values: wins, deaths, state, name, match counter and shake
        /// amplitude keep their values. Each list is replaced with a new one rather than cleared,
        /// so any object still holding an old list keeps that list's contents.
        /// </summary>
        public static void resetMultiplayerVariables()
        {
            // Player One
            PLAYER_ONE_COMBO = 0;
            PLAYER_ONE_COMBOMULTIPLIER = 1;
            PLAYER_ONE_CURRENT_WAVE = 0;
            PLAYER_ONE_SCORE = 0;
            PLAYER_ONE_BULLET_POWER = 1;
            PLAYER_ONE_MATCH_ARRAY = new System.Collections.Generic.List<BlockPlayerOne>();
            PLAYER_ONE_HIT_ARRAY = new System.Collections.Generic.List<Block>();
            // Also sets the glitch level's per-player environment counter back to 0 for each
            // player.
            Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer1 = 0;

            // Player Two
            PLAYER_TWO_COMBO = 0;
            PLAYER_TWO_COMBOMULTIPLIER = 1;
            PLAYER_TWO_CURRENT_WAVE = 0;
            PLAYER_TWO_SCORE = 0;
            PLAYER_TWO_BULLET_POWER = 1;
            PLAYER_TWO_MATCH_ARRAY = new System.Collections.Generic.List<BlockPlayerTwo>();
            PLAYER_TWO_HIT_ARRAY = new System.Collections.Generic.List<Block>();
            Levels.MultiplayerGlitchLevel.currentEnvironmentPlayer2 = 0;
        }

        // multiplayer levels
        public static Level loadCurrentLevel()
        {
            Level loadedLevel;
            // The numbers 1 to 8 each select a level type. Any other value, including 0, falls
            // back to the same MultiplayerLevel as case 1.
            switch (Global.currentLevel)
            {
                case 1:
                    loadedLevel = Global.loadLevel<MultiplayerLevel>();
                    break;
                case 2:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerForest>();
                    break;
                case 3:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerRuins>();
                    break;
                case 4:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerLevel2>();
                    break;
                case 5:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerIceLevel>();
                    break;
                case 6:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerLevelMansion>();
                    break;
                case 7:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerMoonLevel>();
                    break;
                case 8:
                    loadedLevel = Global.loadLevel<Levels.MultiplayerGlitchLevel>();
                    break;
                default:
                    loadedLevel = Global.loadLevel<MultiplayerLevel>();
                    break;
            }
            return loadedLevel;
        }
    }
}
