/*
 * Holds the game-wide shared state as static fields: play-area geometry, integer direction codes,
 * camera names, the current and previous game state, per-run counters, lifetime bests, unlock
 * arrays and the serializable shape of a save. Laser and other things read values such as
 * GAMESTATE, BULLET_SPEED and BULLET_POWER directly. resetGlobals clears the per-run values and
 * recomputes two progress ratios, and those ratios also read unlock arrays held by the Challenges
 * and SpecialChallenges classes, which must not be null. loadCurrentLevel turns the currentLevel
 * number into a new Level instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class Global
    {
        
        /// <summary>
        /// The enum order left, down, right, up gives the same values 0 to 3 as the integer
        /// constants LEFT, DOWN, RIGHT and UP below.
        /// </summary>
        public enum Direction
        {
			left,
			down,
			right,
			up
        }

		/// <summary>
		/// The serializable save layout holds seven sets of level name, type and score arrays plus
		/// fields that share names with the static counters and unlock arrays of this class.
		/// </summary>
		[System.Serializable]
		public struct SaveGameData
		{
			public string[] level1Names;
			public string[] level1Types;
			public string[] level1Scores;

			public string[] level2Names;
			public string[] level2Types;
			public string[] level2Scores;

			public string[] level3Names;
			public string[] level3Types;
			public string[] level3Scores;

			public string[] level4Names;
			public string[] level4Types;
			public string[] level4Scores;

			public string[] level5Names;
			public string[] level5Types;
			public string[] level5Scores;

			public string[] level6Names;
			public string[] level6Types;
			public string[] level6Scores;

			public string[] level7Names;
			public string[] level7Types;
			public string[] level7Scores;

			public string playerName;

			public int totalBlocksDestroyed;
			public int totalCoinsCollected;
			public int totalJewlsCollected;
			public int totalStarsCollected;
			public int totalDeaths;
			public double totalTimePlayed;
			public string FavouriteCharacter;
			
			public bool[] characterUnlocks;
			public bool[] levelUnlocks;
			public bool[] challengesUnlocks;
			public bool[] challengesCleared;

			public bool[] charactersAlreadyUnlocked;
			public bool[] levelsAlreadyUnlocked;
			public bool[] challengesAlreadyUnlocked;

			public int[] totalLevelGems;

		    public bool[] special01;
		    public bool[] special01Cleared;

			public int bestBlocks;
			public int bestCoins;
			public int[] bestJewels;
			public int bestStars;
			public int bestCombo;
			public float bestPlaytime;

			public bool isFullscreen;
			public float sfxVolume;
			public float musicVolume;
			public int bestTowerTime;
			public int bestTower2Time;

			public SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> inputMappings;

			public bool enableRumble;

            public bool moonLevel;
            public bool astroChar;
            public bool glitchy;

            public bool moonLevelAlreadyUnlocked;
            public bool astroCharAlreadyUnlocked;
            public bool glitchyAlreadyUnlocked;

            public int saveVersion;

            public bool[] specialUnlocks;
            public bool[] specialCleared;
            public bool[] specialAlreadyUnlocked;

            public int moonJewls;
		
		}
		/// <summary>
		/// The offsets are computed once, when the class is first initialized, from Main.gameWidth
		/// and Main.gameHeight. Static initializers run in textual order, so PLAY_AREA_WIDTH is set
		/// before PLAY_AREA_OFFSET_X uses it; for a game width of 800 the X offset is 200 - 64 + 16
		/// = 152.
		/// </summary>
		public static int PLAY_AREA_WIDTH = 128;
        public static int PLAY_AREA_HEIGHT = 128;
        public static int PLAY_AREA_OFFSET_X = Main.gameWidth/4 - (PLAY_AREA_WIDTH/2) + 16;
        public static int PLAY_AREA_OFFSET_Y = Main.gameHeight/4 - 64;
        public static int TILE_WIDTH = 16;

        public static float BLOCK_LAYER = 0.2f;
        public static float SPRITE_LAYER_THINGS = 0.19f;

        /// <summary>
        /// Outfit slots of characterUnlocks, as UnlockMessage names them.
        /// </summary>
        public enum Character { Elf = 1, Explorer = 2, Professor = 3, Runner = 4, Bitty = 5, Robot = 6, Astro = 8 }

        /// <summary>
        /// Level indexes of the level select, as UnlockMessage names them.
        /// </summary>
        public enum LevelsIndex { Moon = 6, Glitch = 7 }

        /// <summary>
        /// These are plain ints, and Laser compares its dir field against LEFT and RIGHT.
        /// </summary>
        public static int LEFT = 0, DOWN = 1, RIGHT = 2, UP = 3;

        /// <summary>
        /// Like the play-area offsets, this position is fixed when the class initializes and does
        /// not follow later size changes.
        /// </summary>
        public static Vector2 COMBOMETER_POSITION = new Vector2(((Main.gameWidth/4) - 130), ((Main.gameHeight / 4) - 108));

        public static String CAMERAGAME = "GAME";
        public static String CAMERAHUD = "HUD";
        public static String CAMERABACKGROUND = "BACKGROUND";
        public static String CAMERAMENU = "MENU";
        public static String CAMERAPLAYER1 = "GAME1";
        public static String CAMERAPLAYER2 = "GAME2";
        
		private static String gameState = "";
		/// <summary>
		/// The setter copies the old state into PREVIOUSGAMESTATE before storing the new one.
		/// Assigning the same value twice therefore makes the previous and current states equal,
		/// and only the last change is remembered. Laser skips its movement while this equals
		/// "PAUSED".
		/// </summary>
		public static String GAMESTATE{
			get { return gameState; }
			set{
                PREVIOUSGAMESTATE = gameState;
				gameState = value;
			}
		}

		public static string PREVIOUSGAMESTATE = "";
        public static String PLAYERSTATE = "ALIVE";
        public static int SCORE = 0;
        public static float COMBO = 0;
        public static int COMBOMULTIPLIER = 1;
        public static float BULLET_SPEED = 6.5f;
        /// <summary>
        /// Laser reads this for player id 0, and resetGlobals puts it back to 1.
        /// </summary>
        public static int BULLET_POWER = 1;
        public static float GLOBAL_COUNTER = 0;
        public static float MATCH_COUNTERr = 0;
        /// <summary>
        /// resetGlobals replaces both lists with new instances, so any code still holding the old
        /// list reference keeps the old contents.
        /// </summary>
        public static List<testgame.Things.Block> MATCH_ARRAY = new List<testgame.Things.Block>();
        public static List<testgame.Things.Block> HIT_ARRAY = new List<testgame.Things.Block>();

        public static int CURRENT_WAVE = 0;
        public static String PLAYERNAME = "AAA";

        public static float SHAKEAMPLITUDE = 0;

        public static bool MUTE = false;

        public static int tickTock = 0;

        public static double blinkTimer = 0;

        public static int thingCount = 0;
        public static bool warning = false;

        public static bool effectsQuality = true;
        
        public static float musicDuck = 1;
        public static float floorYOffset = 0;

		public static int towerBest = 0;
		public static int tower2Best = 0;

		public static int towerScore = 0;

        public static bool isMultiplayer = false;

		public static int chestRarity = 365;

		public static bool beezleDead = false;

		public static int minGoldBlockScore = 10000;

		public static bool indicatedDeaths = false;

		public static float specialDepth = 0;

        public static double secondsSinceStart = 0;

		public static bool resetControls = false;
       
		/// <summary>
		/// Clears only per-run values such as score, combo, wave, run counters and multiplayer.
		/// Lifetime totals, bests and unlock arrays are left untouched. The two percentages are
		/// recomputed from the unlock state at the moment of the call.
		/// </summary>
		public static void resetGlobals()
		{
            SCORE = 0;
            SHAKEAMPLITUDE = 0f;
            MATCH_ARRAY = new List<testgame.Things.Block>();
            HIT_ARRAY = new List<testgame.Things.Block>();
            CURRENT_WAVE = 0;
			COMBOMULTIPLIER = 1;
			COMBO = 0;
            BULLET_POWER = 1;
			
			PercentageUnlocked = calculatePercentageUnlocked();
			PercentageCompleted = calculatePercentComplete();


			jewelsThisRun = 0; 
			coinsThisRun = 0; 
			starsThisRun = 0; 
			blocksThisRun = 0; 
			currentPlayTime = 0;
			largestCombo = 0;

		    everHundredBlockCounter = 0;

            isMultiplayer = false;
		}

		/// <summary>
		/// Counts true flags over characterUnlocks, levelUnlocks and Challenges.challengesCleared
		/// at 1 each, special-challenge clears at 0.4 each, and the three bonus unlock flags at 1
		/// each, then divides by maxCount. The -3 on both sides offsets the three flags that start
		/// true. With the default arrays, maxCount is 9 + 6 + 18 - 3 = 30, and the three initial
		/// trues bring currentCount to 0, giving 0/30. The result is a fraction, not a percentage.
		/// </summary>
		public static float calculatePercentComplete() {

			float maxCount = (characterUnlocks.Length + levelUnlocks.Length + 18) - 3;
			float currentCount = -3;

			foreach (bool c in characterUnlocks) {
				if (c) {
					currentCount += 1;
				}
			}

			foreach (bool c in levelUnlocks) {
				if (c) {
					currentCount += 1;
				}
			}

			foreach (bool c in SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.Challenges.challengesCleared) {
				if (c) {
					currentCount += 1;
				}
			}

		    foreach (var c in SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.SpecialChallenges.challengesCleared)
		    {
                if (c)
                {
                    currentCount += 0.4f;
                }
		    }

		    if (AstroCharUnlocked)
		    {
                currentCount += 1;
		    }
            if (MoonUnlocked)
            {
                currentCount += 1;
            }
            if (GlitchLevelUnlocked)
            {
                currentCount += 1;
            }

			return currentCount / maxCount;
		}

        /// <summary>
        /// Works like calculatePercentComplete but counts unlocks instead of clears. Here the
        /// denominator takes Challenges.challengesUnlocks.Length in place of the fixed 18, while
        /// the 0.4 special entries and the three bonus flags add to the count without enlarging the
        /// denominator.
        /// </summary>
        public static float calculatePercentageUnlocked()
        {

            float maxCount = (characterUnlocks.Length + levelUnlocks.Length + SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.Challenges.challengesUnlocks.Length) - 3;
            float currentCount = -3;

            foreach (bool c in characterUnlocks)
            {
                if (c)
                {
                    currentCount += 1;
                }
            }

            foreach (bool c in levelUnlocks)
            {
                if (c)
                {
                    currentCount += 1;
                }
            }

            foreach (bool c in SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.Challenges.challengesUnlocks)
            {
                if (c)
                {
                    currentCount += 1;
                }
            }
            foreach (var c in SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.SpecialChallenges.challengesUnlocks)
            {
                if (c)
                {
                    currentCount += 0.4f;
                }
            }


            if (AstroCharUnlocked)
            {
                currentCount += 1;
            }
            if (MoonUnlocked)
            {
                currentCount += 1;
            }
            if (GlitchLevelUnlocked)
            {
                currentCount += 1;
            }

            return currentCount / maxCount;
        }
		
		/// <summary>
		/// Selects which branch of loadCurrentLevel is built.
		/// </summary>
		public static int currentLevel = 1;
		
		public static bool isUsingJoystick = false;
		
		public static string currentPlayerName = "";
		
		public static float frictionMod = 1f;
		
		public static int coinsThisRun = 0;
		public static int jewelsThisRun = 0;
		public static float starsThisRun = 0;
		
		public static float coinCombo = 0;
		public static float coinComboTimer = 0;
		
		public static bool firstTime = true;

		public static bool forceWindow = false;
		
		public static float volumeMusic = 0.5f;
		public static float sfxVolume = 0.5f;
		
		public static int totalBlocksDestroyed = 0;
		public static int totalCoinsCollected = 0;
		public static int totalJewlsCollected = 0;
		public static int totalStarsCollected = 0;
		public static int totalDeaths = 0;
		public static double totalTimePlayed = 0;
		public static float PercentageUnlocked = 0;
		public static float PercentageCompleted = 0;
		public static string FavouriteCharacter = "DUEL WIELD";
		
		public static float currentPlayTime = 0;
		
		public static int blocksThisRun = 0;
		
		/// <summary>
		/// Holds seven slots.
		/// </summary>
		public static int[] bestJewelsEver = new int[7]; //7 is for future planned level
		public static int bestMoonJewels = 0;
		public static int bestStarsEver = 0;
		public static float bestPlaytimeEver = 0;
		public static int bestBlocksEver = 0;
		public static int bestComboEver = 0;
		public static int bestCoinsEver = 0;
		
		public static bool enableRumble = false;
		
		/// <summary>
		/// Nine slots, with slots 0 and 8 starting unlocked. The Character enum names slots 1 to 6
		/// and 8, and slot 7 has no enum name.
		/// </summary>
		public static bool[] characterUnlocks = {true,false,false,false,false,false,false,false, true};
		public static bool[] charactersAlreadyUnlocked = {true,false,false,false,false,false,false,false, true};
		
		public static int currentSaveVersion = 1;
		
		public static int saveVersion = 0;
		
		/// <summary>
		/// Nine rows of three values each, one row per character slot, matching the nine entries of
		/// characterUnlocks and characterSpecials.
		/// </summary>
		public static float[,] characterStats = {
			{0.5f,0.5f,0.6f},//Default
			{0.8f,0.4f,1.0f},//Cape
			{1.0f,0.5f,0.25f},//Twin tail
			{0.7f,0.6f,0.5f},//Astronaut
			{0.2f,1.0f,0.5f},//Half
			{0.45f,0.8f,0.65f},//Rascal
			{0.4f,0.9f,0.6f},//Girl
            {0.666f, 0.666f, 0.666f}, //Three blocks? ðŸ˜
            {0.5f, 0.9f, 0.6f}, //Charlotte
		};
		
		public static string[] characterSpecials = {
			"Slow Fall",
			"Double Jump",
			"Jetpack",
			"Fast Attack",
			"Double Damage",
			"Dual Wield",
			"Laser",//Chapter2
			"Overpowered",
            "Charge Shot",

		};
			
		/// <summary>
		/// These six-entry arrays run in parallel, one entry per level index. levelUnlocks feeds
		/// both percentage calculations, and only index 0 starts unlocked.
		/// </summary>
		public static bool[] levelUnlocks = {true, false, false, false, false, false};
		public static bool[] levelAlreadyUnlocked = {true, false, false, false, false, false};
		public static int[] levelRequirements = {0, 5, 10, 20, 40, 80}; //Number of Jewls per difficulty
		public static int[] requiredGemsPerLevel = {4,  6,  10, 16, 20, 24};
		public static int[] totalGemsPerLevel = {0, 0, 0, 0, 0, 0};
		
		public static Player.playerTypes currentPlayerType = Player.playerTypes.Astro;
        public static Player.playerTypes currentPlayerTwoType = Player.playerTypes.Cape;
		
		public static int everHundredBlockCounter = 0;

        /// <summary>
        /// These three flags each add 1 to both percentage calculations.
        /// </summary>
        public static bool MoonUnlocked = false;
        public static bool AstroCharUnlocked = false;
        public static bool GlitchLevelUnlocked = false;

        public static bool MoonALREADYUnlocked = false;
        public static bool AstroCharALREADYUnlocked = false;
        public static bool GlitchLevelALREADYUnlocked = false;

        public static bool expansion = true;

        public static int currentThread;
        public static int largestCombo = 0;

        /// <summary>
        /// Numbers 1 to 8 and 101 to 118 build specific level classes through loadLevel. Numbers
        /// 200 to 207 build a ChallengeTemplate from a named text file. Any other value, including
        /// 0, falls through to GlassBreakLevel, the same level as 116.
        /// </summary>
        public static Level loadCurrentLevel()
		{
           
			Level res;
            switch (currentLevel)
            {
                case 1: res = loadLevel<testgame.Level1>();break;
				case 2: res = loadLevel<testgame.Forest>(); break;
				case 3: res = loadLevel<testgame.RuthlessRuins>();break;
                case 4: res = loadLevel<testgame.Level2>(); break;
                case 5: res = loadLevel<testgame.Level3>();break;
                case 6: res = loadLevel<testgame.ManicMansion>(); break;
                case 7: res = loadLevel<testgame.MoonLevel>();break;
                case 8: res = loadLevel<testgame.GlitchLevel>(); break;

				case 101: res = loadLevel<testgame.Survival_Spikes>();break;
				case 102: res = loadLevel<testgame.Survival_ShootBlock>(); break;
				case 103: res = loadLevel<testgame.Survival_TNT>();break;
				case 104: res = loadLevel<testgame.DrillChallenge>(); break;
				case 105: res = loadLevel<testgame.Survival_Chainsaws>();break;
				case 106: res = loadLevel<testgame.Survival_Canon>(); break;
				case 107: res = loadLevel<testgame.Survival_TowerFall>();break;
				case 108: res = loadLevel<testgame.Survival>(); break;
                case 109: res = loadLevel<testgame.Survival_MorningStar>(); break;
				case 110: res = loadLevel<testgame.Survival_TowerUp>(); break;
			    case 111: res = loadLevel<testgame.Survival_Caves>();break;
				case 112: res = loadLevel<testgame.Survival_CavesII>(); break;
				case 113: res = loadLevel<testgame.Survival_FireSpinner>();break;
				case 114: res = loadLevel<testgame.Survival_Icicles>(); break;
				case 115: res = loadLevel<testgame.IceChallenge>();break;

			    case 116: res = loadLevel<testgame.GlassBreakLevel>();break;
			    case 117: res = loadLevel<testgame.Survival_MorningStarII>();break;

			    case 118: res = loadLevel<testgame.FinalBossLevel>();break;

			    case 200: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("factoryspecial.txt");break;
			    case 201: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("forestspecial2.txt");break;
			    case 202: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("ruinsspecial.txt");break;
			    case 203: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("rockspecial2.txt");break;
			    case 204: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("icespecial3.txt");break;
			    case 205: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("mansionspecial.txt");break;
			    case 206: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("moonspecial.txt");break;
			    case 207: res = new testgame.Levels.ChallengeLevels.ChallengeTemplate("glitchspecial.txt");break;

                default: res = loadLevel<testgame.GlassBreakLevel>();break;
                
            }
			return res;
		}
        /// <summary>
        /// The type parameter is itself named Level and hides the Level class inside this method,
        /// so the return type is whatever type is requested. The new() constraint lets it be built
        /// with a parameterless constructor, and callers assign the result to the Level class.
        /// </summary>
        public static Level loadLevel<Level>() where Level : new()
		{
			return new Level();
		}
	}
}
