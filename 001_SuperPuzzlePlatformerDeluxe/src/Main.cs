/*
 * Runs the MonoGame loop for the platformer. It sets up a 640×400 virtual resolution, a group of
 * 2D cameras and sprite batches, and on each Update drives the current Level through PreFrame,
 * Update and a 60 Hz FixedUpdate that it paces by hand, followed by weakly held timers and music.
 * Persistent progress lives in static fields of Global, Highscores, Challenges, SpecialChallenges
 * and SPPInput. loadData copies an XML save read through SteamAPICLI into those fields during
 * LoadContent, and Save serializes them back. Saving is deferred: SaveGame and DeleteSave only
 * raise isSaving, and the next Update or OnExiting does the write. checkAchievements maps the same
 * statics onto Steam achievements and stats, and runs again a second later while StoreStats
 * returns true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using System.Xml;
using System.Xml.Serialization;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe
{
    /// <summary>
    /// Game subclass whose static members act as process-wide shared state: other code reaches the
    /// level, cameras, input snapshots, sprite batches and content through Main rather than through
    /// an instance.
    /// </summary>
    public class Main : Game
    {
        GraphicsDeviceManager graphics;

        /// <summary>
        /// Virtual render size in pixels; Resolution maps it onto the window, and the camera
        /// centers set in the constructor are derived from it.
        /// </summary>
        public static int gameWidth = 640;
        public static int gameHeight = 400;
        /// <summary>
        /// Window size used at startup; setFullscreen overwrites both with the display's current
        /// mode when it enters fullscreen.
        /// </summary>
        public static int screenWidth = 1280;
        public static int screenHeight = 800;

        /// <summary>
        /// Height divided by width, so 400 / 640 = 0.625, the inverse of the usual
        /// width-over-height ratio.
        /// </summary>
        public static float gameAspectRatio = (float)gameHeight / (float)gameWidth;
        /// <summary>
        /// Zoom given to most cameras; at a factor of 2 they show a 320×200 area of world space
        /// across the 640×400 virtual screen, the same size GameWidth and GameHeight return.
        /// </summary>
        public static float gameScale = 2f;

        /// <summary>
        /// Set from the result of SteamAPICLI.StoreStats in checkAchievements; while it is true,
        /// Update accumulates doCheckWait in seconds and runs the check again once more than one
        /// second has passed.
        /// </summary>
        public static bool doAchievementCheck = false;
        public static float doCheckWait = 0;
        public static bool splitScreen = false;

        /// <summary>
        /// Pending-save flag: SaveGame sets it, and Update or OnExiting clears it and writes, so
        /// repeated requests within one frame collapse into a single write.
        /// </summary>
        public static bool isSaving = false;
        public static bool isDeleting = false;

        /// <summary>
        /// The active scene. Update and Draw call into it on every frame with no null check, so it
        /// must be assigned before the first Update; LoadContent sets it to a SplashScreen.
        /// </summary>
        public static Level level;
        public static Camera2D cameraScreen;
        public static Camera2D cameraBackground;
        public static Camera2D cameraGame;
        public static Camera2D cameraHud;
        public static Camera2D cameraMenu;
        public static Camera2D cameraPlayer1;
        public static Camera2D cameraPlayer2;
        public static Camera2D cameraPlayer1Hud;
        public static Camera2D cameraPlayer2Hud;

        /// <summary>
        /// Timers are held through WeakReference, so registering one here does not keep an ACTimer
        /// alive; UpdateTimers removes entries whose target has been collected.
        /// </summary>
        private static List<WeakReference> _timers = new List<WeakReference>();

        public static float screenAspectRatio;

        public static GraphicsDevice graphicsDevice;

        /// <summary>
        /// Pairs of current and previous input snapshots for telling a press from a hold; in this
        /// class only the mouse pair is refreshed, at the end of each active Update.
        /// </summary>
        public static KeyboardState currentKeyState;
        public static KeyboardState previousKeyState;
        public static GamePadState currentGamePadState;
        public static GamePadState previousGamePadState;
        public static GamePadState currentGamePadState2;
        public static GamePadState previousGamePadState2;
        public static MouseState currentMouseState;
        public static MouseState previousMouseState;

        /// <summary>
        /// Created in LoadContent at the 640×400 virtual size, without a depth buffer.
        /// </summary>
        public static RenderTarget2D mode7;
        public static RenderTarget2D background;
        public static RenderTarget2D cameraPlayer1Render;
        public static RenderTarget2D cameraPlayer2Render;

        public static Viewport viewport;

        public static bool isFullscreen = false;

        /// <summary>
        /// Stays null until something assigns it; Update ticks it only when it is non-null.
        /// </summary>
        public static MusicManager musicManager = null;
        /// <summary>
        /// Polled once per active Update, before SPPInput.Update and the level update.
        /// </summary>
        public static JoystickInput joystickInput;

        public static SpriteBatch screen;
        public static SpriteBatch finalDraw;
        public static ContentManager content;
        /// <summary>
        /// Set in the constructor so static code such as Quit can reach the running instance.
        /// </summary>
        public static Game theGame;
        public int currentFrame = 0;

        private int frameCounter;
        /// <summary>
        /// Tick accumulator for the hand-paced 60 Hz step in Update; it carries leftover time
        /// between frames and is reset to 0 when more than one step of backlog remains.
        /// </summary>
        private long elapsedTicks = 0;
        public int[] frameTimes = new int[1600];
        private TimeSpan elapsedTime = TimeSpan.Zero;

        /// <summary>
        /// frameCount counts active Updates; each time secondMillis passes 1000 the count is
        /// published to UPS and restarted.
        /// </summary>
        private int frameCount = 0;
        private double secondMillis = 0;
        private int FPS = 0;
        private int UPS = 0;

        /// <summary>
        /// Save name passed to SteamAPICLI for reading and writing, and joined to
        /// SteamAPICLI.TempDirectory when a version-0 save is backed up.
        /// </summary>
        private string filename = "savegame.sav";
        /// <summary>
        /// Length of one fixed step in ticks (1/60 s, about 166,667 ticks). It is compared against
        /// elapsedTicks, which accumulates ticks.
        /// </summary>
        private long fixedStepTicks = TimeSpan.FromMilliseconds(1000.0 / 60.0).Ticks;

        SpriteFont defaultFont;

        float frameTime = 1000f / 60f;

        /// <summary>
        /// renderFrames counts Draw calls while renderTime measures the interval; Draw publishes
        /// the count to FPS once more than a second has passed.
        /// </summary>
        int renderFrames = 0;
        Stopwatch renderTime = new Stopwatch();

        public static bool drawBackground = true;

        /// <summary>
        /// Half the virtual width, which is the world-space width visible at gameScale 2: 640 / 2 =
        /// 320. Integer division, so an odd width would round down.
        /// </summary>
        public static int GameWidth
        {
            get
            {
                return gameWidth / 2;
            }
        }

        /// <summary>
        /// Half the virtual height: 400 / 2 = 200, the world-space height visible at zoom 2.
        /// </summary>
        public static int GameHeight
        {
            get
            {
                return gameHeight / 2;
            }
        }

        /// <summary>
        /// Converts a percentage of GameHeight into pixels, truncating toward zero: PercentH(50) =
        /// 200 / 100 × 50 = 100. Values below 0 or above 100 are not clamped and give positions
        /// outside the visible area.
        /// </summary>
        public static int PercentH(int percent)
        {
            float h = Main.GameHeight / 100f * percent;
            return (int)h;
        }

        /// <summary>
        /// Same conversion against GameWidth: PercentW(25) = 320 / 100 × 25 = 80, and PercentW(33)
        /// = 105.6, truncated to 105.
        /// </summary>
        public static int PercentW(int percent)
        {
            float w = Main.GameWidth / 100f * percent;
            return (int)w;
        }

        /// <summary>
        /// Registers a timer that UpdateTimers will tick each active Update. Adding the same timer
        /// twice creates two entries, and it is then updated twice per frame.
        /// </summary>
        public static void AddTimer(ACTimer timer)
        {
            _timers.Add(new WeakReference(timer));
        }

        /// <summary>
        /// Drops every registration at once; the timers themselves are untouched but are no longer
        /// updated from here.
        /// </summary>
        public static void ClearTimers()
        {
            _timers.Clear();
        }

        /// <summary>
        /// Walks the list, updating live timers and removing collected ones in place. After
        /// RemoveAt, i is decremented so the element that moved into slot i is not skipped: with
        /// [dead A, live B], A is removed at i = 0, i becomes -1, the loop's i++ brings it back to
        /// 0, and B is updated. It is called only while the window is active, so timers pause when
        /// the game loses focus.
        /// </summary>
        public static void UpdateTimers(GameTime time)
        {
            for (int i = 0; i < _timers.Count; i++)
            {
                ACTimer timer = _timers[i].Target as ACTimer;
                // Both tests are needed: a target that was collected, or one that is alive but is
                // not an ACTimer, is removed.
                if (!_timers[i].IsAlive || timer == null)
                {
                    _timers.RemoveAt(i);
                    i--;
                }
                else
                {
                    timer.Update(time);
                }
            }
        }

        /// <summary>
        /// Appends one line to spplog.txt in the current working directory, opening and closing the
        /// file on every call; an I/O error propagates to the caller.
        /// </summary>
        public static void Log(string lines)
        {
            StreamWriter writer = new StreamWriter("spplog.txt", true);
            writer.WriteLine(lines);
            writer.Close();
        }

        /// <summary>
        /// Sets up what must exist before Initialize: the static content and game references, the
        /// GraphicsDeviceManager, the content root and every camera. Rendering uses the 640×400
        /// virtual size while the window starts at 1280×800.
        /// </summary>
        public Main()
        {
            theGame = this;
            Main.content = base.Content;
            this.graphics = new GraphicsDeviceManager(this);
            base.Content.RootDirectory = "Content";
            Resolution.Init(ref this.graphics);

            // The screen camera centers on the whole virtual area, (320, 200), at zoom 1. The
            // cameras that follow use zoom gameScale and center (160, 100), the middle of the
            // 320×200 area that zoom 2 shows.
            cameraScreen = new Camera2D();
            cameraScreen.position = new Vector2(Main.gameWidth / 2f, Main.gameHeight / 2f);
            cameraScreen.Zoom = 1;

            cameraBackground = new Camera2D();
            cameraBackground.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraBackground.Zoom = gameScale;

            cameraGame = new Camera2D();
            cameraGame.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraGame.Zoom = gameScale;

            cameraHud = new Camera2D();
            cameraHud.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraHud.Zoom = gameScale;

            cameraMenu = new Camera2D();
            cameraMenu.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraMenu.Zoom = gameScale;

            cameraPlayer1 = new Camera2D();
            cameraPlayer1.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraPlayer1.Zoom = gameScale;

            cameraPlayer2 = new Camera2D();
            cameraPlayer2.position = new Vector2(Main.gameWidth / 4f, Main.gameHeight / 4f);
            cameraPlayer2.Zoom = gameScale;

            cameraPlayer1Hud = new Camera2D();
            // Shifted 48 units right of the shared center, so it sits at (208, 100); the player 2
            // HUD camera below centers at x = 48 instead.
            cameraPlayer1Hud.position = new Vector2((Main.gameWidth / 4f) + 48, Main.gameHeight / 4f);
            cameraPlayer1Hud.Zoom = gameScale;

            cameraPlayer2Hud = new Camera2D();
            cameraPlayer2Hud.position = new Vector2(48, Main.gameHeight / 4f);
            cameraPlayer2Hud.Zoom = gameScale;

            // Read before LoadContent; LoadContent assigns graphicsDevice again at its end from
            // the created device.
            Main.graphicsDevice = base.GraphicsDevice;
            // VSync and the built-in fixed step are both off, so Update and Draw run as often as
            // possible and Update paces FixedUpdate itself with elapsedTicks.
            graphics.SynchronizeWithVerticalRetrace = false;
            base.IsFixedTimeStep = false;
            Resolution.SetVirtualResolution(Main.gameWidth, Main.gameHeight);
            Resolution.SetResolution(Main.screenWidth, Main.screenHeight, false);

            joystickInput = new JoystickInput();
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Order matters: SPPInput and SpecialChallenges are initialized before loadData because
        /// loadData writes entries into SPPInput.mappings and copies saved flags into the existing
        /// SpecialChallenges arrays, using their lengths as bounds.
        /// </summary>
        protected override void LoadContent()
        {
            SPPInput.Initialize();
            SpecialChallenges.Initialize();
            loadData();

            this.defaultFont = content.Load<SpriteFont>("font_SuperNew");

            // Any character missing from the font is drawn as '[' instead of raising an error.
            this.defaultFont.DefaultCharacter = '[';

            Main.mode7 = new RenderTarget2D(base.GraphicsDevice, Main.gameWidth, Main.gameHeight, false, SurfaceFormat.Color, DepthFormat.None);
            Main.screen = new SpriteBatch(base.GraphicsDevice);
            Main.finalDraw = new SpriteBatch(base.GraphicsDevice);
            // First scene. It has to be set here because Update and Draw need a level from their
            // first call.
            level = new SplashScreen();
            graphicsDevice = GraphicsDevice;
        }

        protected override void UnloadContent()
        {

        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // No Update follows Exit, so a save still pending is written here.
            if (isSaving)
            {
                // Cleared before writing, as in Update, so an exception thrown by Save leaves no
                // save pending.
                isSaving = false;
                Save();
            }
            base.OnExiting(sender, args);
        }

        /// <summary>
        /// Snapshots every persistent static into a SaveGameData, serializes it to XML and hands
        /// the text to SteamAPICLI.FileWrite under filename. Each of the seven highscore tables is
        /// a 10×3 string grid: column 0 becomes that level's Names array, column 1 its Scores and
        /// column 2 its Types, for rows 0 to 9. Volumes are clamped to [0, 1] before they are
        /// stored. loadData reverses this mapping field by field.
        /// </summary>
        private void Save()
        {
            Global.SaveGameData data = new Global.SaveGameData
            {
                level1Names = new string[] { Highscores.level1[0, 0], Highscores.level1[1, 0], Highscores.level1[2, 0], Highscores.level1[3, 0], Highscores.level1[4, 0], Highscores.level1[5, 0], Highscores.level1[6, 0], Highscores.level1[7, 0], Highscores.level1[8, 0], Highscores.level1[9, 0] },
                level1Scores = new string[] { Highscores.level1[0, 1], Highscores.level1[1, 1], Highscores.level1[2, 1], Highscores.level1[3, 1], Highscores.level1[4, 1], Highscores.level1[5, 1], Highscores.level1[6, 1], Highscores.level1[7, 1], Highscores.level1[8, 1], Highscores.level1[9, 1] },
                level1Types = new string[] { Highscores.level1[0, 2], Highscores.level1[1, 2], Highscores.level1[2, 2], Highscores.level1[3, 2], Highscores.level1[4, 2], Highscores.level1[5, 2], Highscores.level1[6, 2], Highscores.level1[7, 2], Highscores.level1[8, 2], Highscores.level1[9, 2] },

                level2Names = new string[] { Highscores.level2[0, 0], Highscores.level2[1, 0], Highscores.level2[2, 0], Highscores.level2[3, 0], Highscores.level2[4, 0], Highscores.level2[5, 0], Highscores.level2[6, 0], Highscores.level2[7, 0], Highscores.level2[8, 0], Highscores.level2[9, 0] },
                level2Scores = new string[] { Highscores.level2[0, 1], Highscores.level2[1, 1], Highscores.level2[2, 1], Highscores.level2[3, 1], Highscores.level2[4, 1], Highscores.level2[5, 1], Highscores.level2[6, 1], Highscores.level2[7, 1], Highscores.level2[8, 1], Highscores.level2[9, 1] },
                level2Types = new string[] { Highscores.level2[0, 2], Highscores.level2[1, 2], Highscores.level2[2, 2], Highscores.level2[3, 2], Highscores.level2[4, 2], Highscores.level2[5, 2], Highscores.level2[6, 2], Highscores.level2[7, 2], Highscores.level2[8, 2], Highscores.level2[9, 2] },

                level3Names = new string[] { Highscores.level3[0, 0], Highscores.level3[1, 0], Highscores.level3[2, 0], Highscores.level3[3, 0], Highscores.level3[4, 0], Highscores.level3[5, 0], Highscores.level3[6, 0], Highscores.level3[7, 0], Highscores.level3[8, 0], Highscores.level3[9, 0] },
                level3Scores = new string[] { Highscores.level3[0, 1], Highscores.level3[1, 1], Highscores.level3[2, 1], Highscores.level3[3, 1], Highscores.level3[4, 1], Highscores.level3[5, 1], Highscores.level3[6, 1], Highscores.level3[7, 1], Highscores.level3[8, 1], Highscores.level3[9, 1] },
                level3Types = new string[] { Highscores.level3[0, 2], Highscores.level3[1, 2], Highscores.level3[2, 2], Highscores.level3[3, 2], Highscores.level3[4, 2], Highscores.level3[5, 2], Highscores.level3[6, 2], Highscores.level3[7, 2], Highscores.level3[8, 2], Highscores.level3[9, 2] },

                level4Names = new string[] { Highscores.level4[0, 0], Highscores.level4[1, 0], Highscores.level4[2, 0], Highscores.level4[3, 0], Highscores.level4[4, 0], Highscores.level4[5, 0], Highscores.level4[6, 0], Highscores.level4[7, 0], Highscores.level4[8, 0], Highscores.level4[9, 0] },
                level4Scores = new string[] { Highscores.level4[0, 1], Highscores.level4[1, 1], Highscores.level4[2, 1], Highscores.level4[3, 1], Highscores.level4[4, 1], Highscores.level4[5, 1], Highscores.level4[6, 1], Highscores.level4[7, 1], Highscores.level4[8, 1], Highscores.level4[9, 1] },
                level4Types = new string[] { Highscores.level4[0, 2], Highscores.level4[1, 2], Highscores.level4[2, 2], Highscores.level4[3, 2], Highscores.level4[4, 2], Highscores.level4[5, 2], Highscores.level4[6, 2], Highscores.level4[7, 2], Highscores.level4[8, 2], Highscores.level4[9, 2] },

                level5Names = new string[] { Highscores.level5[0, 0], Highscores.level5[1, 0], Highscores.level5[2, 0], Highscores.level5[3, 0], Highscores.level5[4, 0], Highscores.level5[5, 0], Highscores.level5[6, 0], Highscores.level5[7, 0], Highscores.level5[8, 0], Highscores.level5[9, 0] },
                level5Scores = new string[] { Highscores.level5[0, 1], Highscores.level5[1, 1], Highscores.level5[2, 1], Highscores.level5[3, 1], Highscores.level5[4, 1], Highscores.level5[5, 1], Highscores.level5[6, 1], Highscores.level5[7, 1], Highscores.level5[8, 1], Highscores.level5[9, 1] },
                level5Types = new string[] { Highscores.level5[0, 2], Highscores.level5[1, 2], Highscores.level5[2, 2], Highscores.level5[3, 2], Highscores.level5[4, 2], Highscores.level5[5, 2], Highscores.level5[6, 2], Highscores.level5[7, 2], Highscores.level5[8, 2], Highscores.level5[9, 2] },

                level6Names = new string[] { Highscores.level6[0, 0], Highscores.level6[1, 0], Highscores.level6[2, 0], Highscores.level6[3, 0], Highscores.level6[4, 0], Highscores.level6[5, 0], Highscores.level6[6, 0], Highscores.level6[7, 0], Highscores.level6[8, 0], Highscores.level6[9, 0] },
                level6Scores = new string[] { Highscores.level6[0, 1], Highscores.level6[1, 1], Highscores.level6[2, 1], Highscores.level6[3, 1], Highscores.level6[4, 1], Highscores.level6[5, 1], Highscores.level6[6, 1], Highscores.level6[7, 1], Highscores.level6[8, 1], Highscores.level6[9, 1] },
                level6Types = new string[] { Highscores.level6[0, 2], Highscores.level6[1, 2], Highscores.level6[2, 2], Highscores.level6[3, 2], Highscores.level6[4, 2], Highscores.level6[5, 2], Highscores.level6[6, 2], Highscores.level6[7, 2], Highscores.level6[8, 2], Highscores.level6[9, 2] },

                level7Names = new string[] { Highscores.level7[0, 0], Highscores.level7[1, 0], Highscores.level7[2, 0], Highscores.level7[3, 0], Highscores.level7[4, 0], Highscores.level7[5, 0], Highscores.level7[6, 0], Highscores.level7[7, 0], Highscores.level7[8, 0], Highscores.level7[9, 0] },
                level7Scores = new string[] { Highscores.level7[0, 1], Highscores.level7[1, 1], Highscores.level7[2, 1], Highscores.level7[3, 1], Highscores.level7[4, 1], Highscores.level7[5, 1], Highscores.level7[6, 1], Highscores.level7[7, 1], Highscores.level7[8, 1], Highscores.level7[9, 1] },
                level7Types = new string[] { Highscores.level7[0, 2], Highscores.level7[1, 2], Highscores.level7[2, 2], Highscores.level7[3, 2], Highscores.level7[4, 2], Highscores.level7[5, 2], Highscores.level7[6, 2], Highscores.level7[7, 2], Highscores.level7[8, 2], Highscores.level7[9, 2] },

                playerName = Global.currentPlayerName,

                totalBlocksDestroyed = Global.totalBlocksDestroyed,
                totalCoinsCollected = Global.totalCoinsCollected,
                totalJewlsCollected = Global.totalJewlsCollected,
                totalStarsCollected = Global.totalStarsCollected,
                totalDeaths = Global.totalDeaths,
                totalTimePlayed = Global.totalTimePlayed,

                characterUnlocks = Global.characterUnlocks,
                levelUnlocks = Global.levelUnlocks,
                specialUnlocks = SpecialChallenges.challengesUnlocks,
                specialCleared = SpecialChallenges.challengesCleared,
                specialAlreadyUnlocked = SpecialChallenges.challengesUnlocks,
                challengesUnlocks = Challenges.challengesUnlocks,
                challengesCleared = Challenges.challengesCleared,
                challengesAlreadyUnlocked = Challenges.challengesUnlocks,
                levelsAlreadyUnlocked = Global.levelUnlocks,
                charactersAlreadyUnlocked = Global.characterUnlocks,

                totalLevelGems = Global.totalGemsPerLevel,

                bestBlocks = Global.bestBlocksEver,
                bestCoins = Global.bestCoinsEver,
                bestJewels = Global.bestJewelsEver,
                bestStars = Global.bestStarsEver,
                bestCombo = Global.bestComboEver,
                bestPlaytime = Global.bestPlaytimeEver,

                sfxVolume = Math.Min(Math.Max(Global.sfxVolume, 0), 1),

                musicVolume = Math.Min(Math.Max(Global.volumeMusic, 0), 1),

                isFullscreen = Main.isFullscreen,
                bestTowerTime = Global.towerBest,
                bestTower2Time = Global.tower2Best,

                inputMappings = SPPInput.mappings,

                moonLevel = Global.MoonUnlocked,
                astroChar = Global.AstroCharUnlocked,
                glitchy = Global.GlitchLevelUnlocked,

                moonLevelAlreadyUnlocked = Global.MoonALREADYUnlocked,
                astroCharAlreadyUnlocked = Global.AstroCharALREADYUnlocked,
                glitchyAlreadyUnlocked = Global.GlitchLevelALREADYUnlocked,

                saveVersion = Global.currentSaveVersion,
                moonJewls = Global.bestMoonJewels 
                
            };
            // The XML is built in a MemoryStream, rewound to its start and read back as a string,
            // because FileWrite takes text.
            MemoryStream ms = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(Global.SaveGameData));
            xs.Serialize(ms, data);
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(ms);
            string xmlString = sr.ReadToEnd();
            SteamAPICLI.FileWrite(filename, xmlString);
            ms.Close();
        }

        /// <summary>
        /// Draws text aligned at position and puts, at an '@', the image of the button bound to key
        /// on the device that profile used last. Only strs[0] and strs[1], the text before and
        /// after the first '@', are drawn around one image. Without an '@' the text is also
        /// centered vertically on position.Y; with one, position.Y is the top of the line and every
        /// part is faded by color's alpha.
        /// </summary>
        public static void DrawFormattedText(SpriteFont font, string text, Vector2 position, Color color, Align alignment, SPPKeys key = SPPKeys.None, SPPInputProfiles profile = SPPInputProfiles.SinglePlayer)
        {
            // Measured with the '@' still in the string; only the plain-text branch uses this
            // size.
            Vector2 titleDims = font.MeasureString(text);
            string[] strs = text.Split('@');

            if (strs.Length > 1)
            {
                InputDeviceMapping lastDevice = SPPInput.GetLastInputDevice(profile);
                int mapping = SPPInput.GetMapping(key, profile, lastDevice);
                Texture2D texImg = SPPInput.GetUIImageForDevice(lastDevice.deviceID, mapping);

                bool keyLabel = false;
                bool numberedButton = false;

                // Keyboard keys that have a printable character in keyToChar share the blank key
                // image stored for Keys.A, and the character is drawn over it afterwards.
                if (lastDevice.deviceID == "Keyboard" && SPPInput.keyToChar.ContainsKey((Keys)mapping))
                {
                    texImg = SPPInput.GetUIImageForDevice(lastDevice.deviceID, (int)Keys.A);
                    keyLabel = true;
                }

                // On pads other than the keyboard or XBOX, Button0 to Button19 use the image for
                // GamepadButtons.Unused, and a number is drawn on top of it.
                if (lastDevice.deviceID != "Keyboard" && lastDevice.deviceID != "XBOX" && mapping >= (int)GamepadButtons.Button0 && mapping <= (int)GamepadButtons.Button19)
                {
                    texImg = SPPInput.GetUIImageForDevice(lastDevice.deviceID, (int)GamepadButtons.Unused);
                    numberedButton = true;
                }

                Vector2 first = font.MeasureString(strs[0]);
                Vector2 last = font.MeasureString(strs[1]);
                // An empty leading part measures with zero height, so it borrows the trailing
                // part's height; this keeps the image's vertical offset the same as when leading
                // text is present.
                if (strs[0] == "")
                {
                    first.Y = last.Y;
                }
                Vector2 img = new Vector2(texImg.Width, texImg.Height);
                // Full width of the run, used for alignment: text widths 40 and 60 with a 16-wide
                // image give 116, so Center moves position.X left by 58 and Right moves it left by
                // 116.
                float cTotalWidth = first.X + last.X + img.X;

                if (alignment == Align.Center)
                {
                    position.X -= cTotalWidth / 2f;
                }
                else if (alignment == Align.Right)
                {
                    position.X -= cTotalWidth;
                }

                if (strs[0] != "")
                {
                    SPPGraphics.DrawString(font, strs[0], new Vector2(position.X, position.Y), color * (color.A / 255f), 0, new Vector2(0f, 0f), new Vector2(1, 1), SpriteEffects.None, 0.00005f);
                }
                // The image starts right after the leading text and moves down by a quarter of the
                // line height, less half its own height; rounding keeps it on whole pixels. Its
                // tint stays white, but its alpha follows color's alpha.
                SPPGraphics.Draw(texImg, new Rectangle((int)(position.X + first.X), (int)Math.Round(position.Y + (first.Y / 4) - (img.Y / 2)), (int)img.X, (int)img.Y), null, Color.White * (color.A / 255f), 0, new Vector2(0, 0), SpriteEffects.None, 0.00005f);
                if(keyLabel){
                    // This indexing relies on the keyToChar check above, since keyLabel is only set when
                    // the key exists in the map.
                    char keyChar = SPPInput.keyToChar[(Keys)mapping];
                    Vector2 charDims = font.MeasureString(keyChar + "");
                    // Centered horizontally on the image, drawn in black 4 pixels above the line
                    // top, at a smaller layer depth than the image.
                    SPPGraphics.DrawString(font, keyChar + "", new Vector2(position.X + first.X + img.X / 2f - charDims.X / 2f, position.Y - 4), Color.Black * (color.A / 255f), 0, new Vector2(0f, 0f), new Vector2(1, 1), SpriteEffects.None, 0.00004f);
                }

                if (numberedButton)
                {
                    // Numbers are shown starting from 1: Button0 displays as "1" and Button19 as
                    // "20".
                    int buttonNumber = mapping - (int)GamepadButtons.Button0 + 1;
                    Vector2 numberSize = font.MeasureString(Convert.ToString(buttonNumber));
                    SPPGraphics.DrawString(font, Convert.ToString(buttonNumber), new Vector2(position.X + first.X + img.X / 2f - numberSize.X / 2f - .5f, position.Y - 1), Color.White * (color.A / 255f), 0, new Vector2(0f, 0f), new Vector2(1, 1), SpriteEffects.None, 0.00004f);
                }

                if (strs[1] != "")
                {
                    // Trailing text starts where the leading text and the image width end.
                    SPPGraphics.DrawString(font, strs[1], new Vector2(position.X + first.X + img.X, position.Y), color * (color.A / 255f), 0, new Vector2(0f, 0f), new Vector2(1, 1), SpriteEffects.None, 0.000045f);
                }
            }
            else
            {
                if (alignment == Align.Center)
                {
                    position.X -= titleDims.X / 2f;
                }
                else if (alignment == Align.Right)
                {
                    position.X -= titleDims.X;
                }
                // Only the plain branch centers vertically; the '@' branch keeps position.Y as the
                // top edge.
                position.Y -= titleDims.Y / 2f;
                SPPGraphics.DrawString(font, text, position, color, 0, new Vector2(0f, 0f), new Vector2(1, 1), SpriteEffects.None, 0.000045f);
            }
        }

        /// <summary>
        /// Reports achievements and stats through SteamAPICLI from the current static progress.
        /// Every achievement whose condition holds is set again on each call, so running it again
        /// reports unlocks gained since the last run. The StoreStats result, saved in
        /// doAchievementCheck, decides whether Update runs it once more a second later. The
        /// indexing needs characterUnlocks to hold at least 8 entries, Challenges.challengesCleared
        /// 18 and SpecialChallenges.challengesCleared 8, the sizes DeleteSave allocates.
        /// </summary>
        public static void checkAchievements()
        {
            if (Global.totalJewlsCollected > 100)
            {
                SteamAPICLI.SetAchievement("jewelThief");
            }
            if (Global.bestPlaytimeEver > 600)
            {
                SteamAPICLI.SetAchievement("gimmeABreak");
            }
            // PercentageCompleted is compared as a fraction: 1 stands for 100% and 1.2f for 120%,
            // so a value of 1.2 sets both achievements.
            if (Global.PercentageCompleted >= 1)
            {
                SteamAPICLI.SetAchievement("oneHundredPercent");
            }
            if (Global.PercentageCompleted >= 1.2f)
            {
                SteamAPICLI.SetAchievement("oneTwentyPercent");
            }
            SteamAPICLI.SetStat("deaths", Global.totalDeaths);
            // Progress is reported only when deaths are exactly 500, against a target of 1000;
            // indicatedDeaths limits it to one report for as long as that flag stays set.
            if (Global.totalDeaths == 500 && !Global.indicatedDeaths)
            {
                // Arg3 denotes a progression system where you need Arg3 of the "Progress" stat (deaths) to get the achievement
                SteamAPICLI.IndicateAchievementProgress("deathCounter", Global.totalDeaths, 1000);
                Global.indicatedDeaths = true;
            }

            /* Achievement composition stuffs */
            // Check for character unlocks
            if (Global.characterUnlocks[1])
            {
                // Index 0 has no achievement check; in DeleteSave's defaults, indices 0 and 8 are
                // unlocked from the start.
                SteamAPICLI.SetAchievement("ninjaUnlock");
            }
            if (Global.characterUnlocks[2])
            {
                SteamAPICLI.SetAchievement("jetPackUnlock");
            }
            if (Global.characterUnlocks[3])
            {
                SteamAPICLI.SetAchievement("fighterUnlock");
            }
            if (Global.characterUnlocks[4])
            {
                SteamAPICLI.SetAchievement("rocketeerUnlock");
            }
            if (Global.characterUnlocks[5])
            {
                SteamAPICLI.SetAchievement("duelWieldUnlock");
            }
            if (Global.characterUnlocks[6])
            {
                SteamAPICLI.SetAchievement("cyborgUnlock");
            }
            if (Global.characterUnlocks[7])
            {
                SteamAPICLI.SetAchievement("skullUnlock");
            }

            // Check for challenges
            if (Challenges.challengesCleared[0])
            {
                SteamAPICLI.SetAchievement("spikeChallenge");
            }
            if (Challenges.challengesCleared[1])
            {
                SteamAPICLI.SetAchievement("canonChallenge");
            }
            if (Challenges.challengesCleared[2])
            {
                SteamAPICLI.SetAchievement("tntChallenge");
            }
            if (Challenges.challengesCleared[3])
            {
                SteamAPICLI.SetAchievement("drillsChallenge");
            }
            if (Challenges.challengesCleared[4])
            {
                SteamAPICLI.SetAchievement("chainsawsChallenge");
            }
            if (Challenges.challengesCleared[5])
            {
                SteamAPICLI.SetAchievement("cannons2Challenge");
            }
            if (Challenges.challengesCleared[6])
            {
                SteamAPICLI.SetAchievement("towerChallenge");
            }
            if (Challenges.challengesCleared[7])
            {
                SteamAPICLI.SetAchievement("tnt2Challenge");
            }
            if (Challenges.challengesCleared[8])
            {
                SteamAPICLI.SetAchievement("morningstarChallenge");
            }
            if (Challenges.challengesCleared[9])
            {
                SteamAPICLI.SetAchievement("towerUpChallenge");
            }
            if (Challenges.challengesCleared[10])
            {
                SteamAPICLI.SetAchievement("fireballsChallenge");
            }
            if (Challenges.challengesCleared[11])
            {
                SteamAPICLI.SetAchievement("fireballs2Challenge");
            }
            if (Challenges.challengesCleared[12])
            {
                SteamAPICLI.SetAchievement("fireSpinnersChallenge");
            }
            if (Challenges.challengesCleared[13])
            {
                SteamAPICLI.SetAchievement("iciclesChallenge");
            }
            if (Challenges.challengesCleared[14])
            {
                SteamAPICLI.SetAchievement("homingMisslesChallenge");
            }
            if (Challenges.challengesCleared[15])
            {
                SteamAPICLI.SetAchievement("GlassBreakerChallenge");
            }
            if (Challenges.challengesCleared[16])
            {
                SteamAPICLI.SetAchievement("MorningStar2Challenge");
            }
            if (Challenges.challengesCleared[17])
            {
                SteamAPICLI.SetAchievement("BeezleBlockChallenge");
            }
            if (SpecialChallenges.challengesCleared[0])
            {
                SteamAPICLI.SetAchievement("factorySpecial");
            }
            if (SpecialChallenges.challengesCleared[1])
            {
                SteamAPICLI.SetAchievement("forestSpecial");
            }
            if (SpecialChallenges.challengesCleared[2])
            {
                SteamAPICLI.SetAchievement("ruinsSpecial");
            }
            if (SpecialChallenges.challengesCleared[3])
            {
                SteamAPICLI.SetAchievement("rockSpecial");
            }
            if (SpecialChallenges.challengesCleared[4])
            {
                SteamAPICLI.SetAchievement("iceSpecial");
            }
            if (SpecialChallenges.challengesCleared[5])
            {
                SteamAPICLI.SetAchievement("castleSpecial");
            }
            if (SpecialChallenges.challengesCleared[6])
            {
                SteamAPICLI.SetAchievement("moonSpecial");
            }
            if (SpecialChallenges.challengesCleared[7])
            {
                SteamAPICLI.SetAchievement("glitchSpecial");
            }

            // Store stat changes
            doAchievementCheck = SteamAPICLI.StoreStats();
        }

        /// <summary>
        /// Applies a save to the static game state. With the default arguments it reads filename
        /// through SteamAPICLI; with haveSave true it applies s instead and skips the file. A
        /// missing file leaves every default in place. A file that fails to deserialize leaves
        /// state untouched too, except that Global.firstTime is already false. Fields that are
        /// null, as in saves that lack them, keep their current values and are not overwritten.
        /// </summary>
        private void loadData(bool haveSave = false, Global.SaveGameData s = new Global.SaveGameData())
        {
            FileStream file = null;
            if (!haveSave)
            {
                file = SteamAPICLI.FileRead(filename);
            }

            if (file != null || haveSave)
            {
                // Cleared before parsing, so a save that exists but cannot be read still stops the
                // game from counting as a first run.
                Global.firstTime = false;
                Global.SaveGameData data;
                if (!haveSave)
                {
                    XmlSerializer xs = new XmlSerializer(typeof(Global.SaveGameData));
                    try
                    {
                        // Both handlers close the file and abandon the load without touching the
                        // current state.
                        data = (Global.SaveGameData)xs.Deserialize(file);    
                    }catch(InvalidOperationException){
                        file.Close();
                        return;
                    }
                    catch (XmlException)
                    {
                        file.Close();
                        return;
                    }
                    file.Close();
                }
                else
                {
                    data = s;
                }
                // A missing name keeps the current player name.
                if (data.playerName != null)
                {
                    Global.currentPlayerName = data.playerName;
                }
                Global.totalBlocksDestroyed = data.totalBlocksDestroyed;
                Global.totalCoinsCollected = data.totalCoinsCollected;
                Global.totalJewlsCollected = data.totalJewlsCollected;
                Global.totalStarsCollected = data.totalStarsCollected;
                Global.totalDeaths = data.totalDeaths;
                Global.totalTimePlayed = data.totalTimePlayed;
                if (data.FavouriteCharacter != null)
                {
                    Global.FavouriteCharacter = data.FavouriteCharacter;
                }

                // Assignment replaces the array reference without copying values, so after a load
                // these arrays have whatever length the save stored.
                if (data.characterUnlocks != null)
                {
                    Global.characterUnlocks = data.characterUnlocks;
                }
                if (data.levelUnlocks != null)
                {
                    Global.levelUnlocks = data.levelUnlocks;
                }
                if(data.challengesUnlocks != null)
                {
                    Challenges.challengesUnlocks = data.challengesUnlocks;
                }
                if (data.challengesCleared != null)
                {
                    Challenges.challengesCleared = data.challengesCleared;
                }
                if(data.levelsAlreadyUnlocked != null)
                {
                    Global.levelAlreadyUnlocked = data.levelsAlreadyUnlocked;
                }
                if(data.charactersAlreadyUnlocked != null)
                {
                    Global.charactersAlreadyUnlocked = data.charactersAlreadyUnlocked;
                }

                if (data.challengesAlreadyUnlocked != null)
                {
                    Challenges.challengesAlreadyUnlocked = data.challengesAlreadyUnlocked;
                }
                if (data.totalLevelGems != null)
                {
                    Global.totalGemsPerLevel = data.totalLevelGems;
                }

                // Special-challenge flags are copied element by element into the existing arrays,
                // skipping saved entries beyond the current length, so the arrays keep their
                // allocated size. For example, a 10-entry saved array copied into an 8-entry one
                // fills indices 0 to 7.
                if (data.specialUnlocks != null)
                {
                    for (int i = 0; i < data.specialUnlocks.Count(); i++)
                    {
                        if (i < SpecialChallenges.challengesUnlocks.Count())
                        {
                            SpecialChallenges.challengesUnlocks[i] = data.specialUnlocks[i];
                        }
                    }
                }
                if (data.specialCleared != null)
                {
                    for (int i = 0; i < data.specialUnlocks.Count(); i++)
                    {
                        if (i < SpecialChallenges.challengesCleared.Count())
                        {
                            SpecialChallenges.challengesCleared[i] = data.specialCleared[i];
                        }
                    }
                }
                if (data.specialAlreadyUnlocked != null)
                {
                    for (int i = 0; i < data.specialUnlocks.Count(); i++)
                    {
                        if (i < SpecialChallenges.challengesAlreadyUnlocked.Count())
                        {
                            SpecialChallenges.challengesAlreadyUnlocked[i] = data.specialAlreadyUnlocked[i];
                        }
                    }
                }

                Global.bestBlocksEver = data.bestBlocks;
                Global.bestCoinsEver = data.bestCoins;
                // A bestJewels array with zero or one entries is ignored, and the current
                // per-level array is kept.
                if (data.bestJewels != null)
                {
                    if (data.bestJewels.Length > 1)
                    {
                        Global.bestJewelsEver = data.bestJewels;
                    }
                }
                Global.bestStarsEver = data.bestStars;
                Global.bestComboEver = data.bestCombo;
                Global.bestPlaytimeEver = data.bestPlaytime;

                // forceWindow overrides the saved preference. Because isFullscreen starts false,
                // the setFullscreen call below toggles into fullscreen.
                if (Global.forceWindow)
                {
                    data.isFullscreen = false;
                }
                if (data.isFullscreen)
                {
                    Main.setFullscreen();
                }

                Global.AstroCharUnlocked = data.astroChar;
                Global.MoonUnlocked = data.moonLevel;
                Global.GlitchLevelUnlocked = data.glitchy;

                // The ALREADY flags take the same saved values as the unlock flags, so anything
                // unlocked in the save also counts as already unlocked.
                Global.AstroCharALREADYUnlocked = data.astroChar;
                Global.MoonALREADYUnlocked = data.moonLevel;
                Global.GlitchLevelALREADYUnlocked = data.glitchy;

                // Clamped to [0, 1]: a saved 1.5 becomes 1 and -0.2 becomes 0.
                Global.sfxVolume = Math.Min(Math.Max(data.sfxVolume, 0), 1);
                Global.volumeMusic = Math.Min(Math.Max(data.musicVolume, 0), 1);
                Global.towerBest = data.bestTowerTime;
                Global.tower2Best = data.bestTower2Time;

                // Each table is rebuilt only when its Names array is present; the block then
                // expects Scores and Types to be present as well, with at least 10 entries in each
                // of the three. Row r takes Names[r], Scores[r] and Types[r] into columns 0, 1 and
                // 2, the layout that Save reads back.
                if (data.level1Names != null)
                {
                    string[,] lvl1 = new string[10, 3];
                    lvl1[0, 0] = data.level1Names[0];
                    lvl1[0, 1] = data.level1Scores[0];
                    lvl1[0, 2] = data.level1Types[0];
                    lvl1[1, 0] = data.level1Names[1];
                    lvl1[1, 1] = data.level1Scores[1];
                    lvl1[1, 2] = data.level1Types[1];
                    lvl1[2, 0] = data.level1Names[2];
                    lvl1[2, 1] = data.level1Scores[2];
                    lvl1[2, 2] = data.level1Types[2];
                    lvl1[3, 0] = data.level1Names[3];
                    lvl1[3, 1] = data.level1Scores[3];
                    lvl1[3, 2] = data.level1Types[3];
                    lvl1[4, 0] = data.level1Names[4];
                    lvl1[4, 1] = data.level1Scores[4];
                    lvl1[4, 2] = data.level1Types[4];
                    lvl1[5, 0] = data.level1Names[5];
                    lvl1[5, 1] = data.level1Scores[5];
                    lvl1[5, 2] = data.level1Types[5];
                    lvl1[6, 0] = data.level1Names[6];
                    lvl1[6, 1] = data.level1Scores[6];
                    lvl1[6, 2] = data.level1Types[6];
                    lvl1[7, 0] = data.level1Names[7];
                    lvl1[7, 1] = data.level1Scores[7];
                    lvl1[7, 2] = data.level1Types[7];
                    lvl1[8, 0] = data.level1Names[8];
                    lvl1[8, 1] = data.level1Scores[8];
                    lvl1[8, 2] = data.level1Types[8];
                    lvl1[9, 0] = data.level1Names[9];
                    lvl1[9, 1] = data.level1Scores[9];
                    lvl1[9, 2] = data.level1Types[9];
                    Highscores.level1 = lvl1;
                }

                if (data.level2Names != null)
                {
                    string[,] lvl2 = new string[10, 3];
                    lvl2[0, 0] = data.level2Names[0];
                    lvl2[0, 1] = data.level2Scores[0];
                    lvl2[0, 2] = data.level2Types[0];
                    lvl2[1, 0] = data.level2Names[1];
                    lvl2[1, 1] = data.level2Scores[1];
                    lvl2[1, 2] = data.level2Types[1];
                    lvl2[2, 0] = data.level2Names[2];
                    lvl2[2, 1] = data.level2Scores[2];
                    lvl2[2, 2] = data.level2Types[2];
                    lvl2[3, 0] = data.level2Names[3];
                    lvl2[3, 1] = data.level2Scores[3];
                    lvl2[3, 2] = data.level2Types[3];
                    lvl2[4, 0] = data.level2Names[4];
                    lvl2[4, 1] = data.level2Scores[4];
                    lvl2[4, 2] = data.level2Types[4];
                    lvl2[5, 0] = data.level2Names[5];
                    lvl2[5, 1] = data.level2Scores[5];
                    lvl2[5, 2] = data.level2Types[5];
                    lvl2[6, 0] = data.level2Names[6];
                    lvl2[6, 1] = data.level2Scores[6];
                    lvl2[6, 2] = data.level2Types[6];
                    lvl2[7, 0] = data.level2Names[7];
                    lvl2[7, 1] = data.level2Scores[7];
                    lvl2[7, 2] = data.level2Types[7];
                    lvl2[8, 0] = data.level2Names[8];
                    lvl2[8, 1] = data.level2Scores[8];
                    lvl2[8, 2] = data.level2Types[8];
                    lvl2[9, 0] = data.level2Names[9];
                    lvl2[9, 1] = data.level2Scores[9];
                    lvl2[9, 2] = data.level2Types[9];
                    Highscores.level2 = lvl2;
                }

                if (data.level3Names != null)
                {
                    string[,] lvl3 = new string[10, 3];
                    lvl3[0, 0] = data.level3Names[0];
                    lvl3[0, 1] = data.level3Scores[0];
                    lvl3[0, 2] = data.level3Types[0];
                    lvl3[1, 0] = data.level3Names[1];
                    lvl3[1, 1] = data.level3Scores[1];
                    lvl3[1, 2] = data.level3Types[1];
                    lvl3[2, 0] = data.level3Names[2];
                    lvl3[2, 1] = data.level3Scores[2];
                    lvl3[2, 2] = data.level3Types[2];
                    lvl3[3, 0] = data.level3Names[3];
                    lvl3[3, 1] = data.level3Scores[3];
                    lvl3[3, 2] = data.level3Types[3];
                    lvl3[4, 0] = data.level3Names[4];
                    lvl3[4, 1] = data.level3Scores[4];
                    lvl3[4, 2] = data.level3Types[4];
                    lvl3[5, 0] = data.level3Names[5];
                    lvl3[5, 1] = data.level3Scores[5];
                    lvl3[5, 2] = data.level3Types[5];
                    lvl3[6, 0] = data.level3Names[6];
                    lvl3[6, 1] = data.level3Scores[6];
                    lvl3[6, 2] = data.level3Types[6];
                    lvl3[7, 0] = data.level3Names[7];
                    lvl3[7, 1] = data.level3Scores[7];
                    lvl3[7, 2] = data.level3Types[7];
                    lvl3[8, 0] = data.level3Names[8];
                    lvl3[8, 1] = data.level3Scores[8];
                    lvl3[8, 2] = data.level3Types[8];
                    lvl3[9, 0] = data.level3Names[9];
                    lvl3[9, 1] = data.level3Scores[9];
                    lvl3[9, 2] = data.level3Types[9];
                    Highscores.level3 = lvl3;
                }

                if (data.level4Names != null)
                {
                    string[,] lvl4 = new string[10, 3];
                    lvl4[0, 0] = data.level4Names[0];
                    lvl4[0, 1] = data.level4Scores[0];
                    lvl4[0, 2] = data.level4Types[0];
                    lvl4[1, 0] = data.level4Names[1];
                    lvl4[1, 1] = data.level4Scores[1];
                    lvl4[1, 2] = data.level4Types[1];
                    lvl4[2, 0] = data.level4Names[2];
                    lvl4[2, 1] = data.level4Scores[2];
                    lvl4[2, 2] = data.level4Types[2];
                    lvl4[3, 0] = data.level4Names[3];
                    lvl4[3, 1] = data.level4Scores[3];
                    lvl4[3, 2] = data.level4Types[3];
                    lvl4[4, 0] = data.level4Names[4];
                    lvl4[4, 1] = data.level4Scores[4];
                    lvl4[4, 2] = data.level4Types[4];
                    lvl4[5, 0] = data.level4Names[5];
                    lvl4[5, 1] = data.level4Scores[5];
                    lvl4[5, 2] = data.level4Types[5];
                    lvl4[6, 0] = data.level4Names[6];
                    lvl4[6, 1] = data.level4Scores[6];
                    lvl4[6, 2] = data.level4Types[6];
                    lvl4[7, 0] = data.level4Names[7];
                    lvl4[7, 1] = data.level4Scores[7];
                    lvl4[7, 2] = data.level4Types[7];
                    lvl4[8, 0] = data.level4Names[8];
                    lvl4[8, 1] = data.level4Scores[8];
                    lvl4[8, 2] = data.level4Types[8];
                    lvl4[9, 0] = data.level4Names[9];
                    lvl4[9, 1] = data.level4Scores[9];
                    lvl4[9, 2] = data.level4Types[9];
                    Highscores.level4 = lvl4;
                }

                if (data.level5Names != null)
                {
                    string[,] lvl5 = new string[10, 3];
                    lvl5[0, 0] = data.level5Names[0];
                    lvl5[0, 1] = data.level5Scores[0];
                    lvl5[0, 2] = data.level5Types[0];
                    lvl5[1, 0] = data.level5Names[1];
                    lvl5[1, 1] = data.level5Scores[1];
                    lvl5[1, 2] = data.level5Types[1];
                    lvl5[2, 0] = data.level5Names[2];
                    lvl5[2, 1] = data.level5Scores[2];
                    lvl5[2, 2] = data.level5Types[2];
                    lvl5[3, 0] = data.level5Names[3];
                    lvl5[3, 1] = data.level5Scores[3];
                    lvl5[3, 2] = data.level5Types[3];
                    lvl5[4, 0] = data.level5Names[4];
                    lvl5[4, 1] = data.level5Scores[4];
                    lvl5[4, 2] = data.level5Types[4];
                    lvl5[5, 0] = data.level5Names[5];
                    lvl5[5, 1] = data.level5Scores[5];
                    lvl5[5, 2] = data.level5Types[5];
                    lvl5[6, 0] = data.level5Names[6];
                    lvl5[6, 1] = data.level5Scores[6];
                    lvl5[6, 2] = data.level5Types[6];
                    lvl5[7, 0] = data.level5Names[7];
                    lvl5[7, 1] = data.level5Scores[7];
                    lvl5[7, 2] = data.level5Types[7];
                    lvl5[8, 0] = data.level5Names[8];
                    lvl5[8, 1] = data.level5Scores[8];
                    lvl5[8, 2] = data.level5Types[8];
                    lvl5[9, 0] = data.level5Names[9];
                    lvl5[9, 1] = data.level5Scores[9];
                    lvl5[9, 2] = data.level5Types[9];
                    Highscores.level5 = lvl5;
                }

                if (data.level6Names != null)
                {
                    string[,] lvl6 = new string[10, 3];
                    lvl6[0, 0] = data.level6Names[0];
                    lvl6[0, 1] = data.level6Scores[0];
                    lvl6[0, 2] = data.level6Types[0];
                    lvl6[1, 0] = data.level6Names[1];
                    lvl6[1, 1] = data.level6Scores[1];
                    lvl6[1, 2] = data.level6Types[1];
                    lvl6[2, 0] = data.level6Names[2];
                    lvl6[2, 1] = data.level6Scores[2];
                    lvl6[2, 2] = data.level6Types[2];
                    lvl6[3, 0] = data.level6Names[3];
                    lvl6[3, 1] = data.level6Scores[3];
                    lvl6[3, 2] = data.level6Types[3];
                    lvl6[4, 0] = data.level6Names[4];
                    lvl6[4, 1] = data.level6Scores[4];
                    lvl6[4, 2] = data.level6Types[4];
                    lvl6[5, 0] = data.level6Names[5];
                    lvl6[5, 1] = data.level6Scores[5];
                    lvl6[5, 2] = data.level6Types[5];
                    lvl6[6, 0] = data.level6Names[6];
                    lvl6[6, 1] = data.level6Scores[6];
                    lvl6[6, 2] = data.level6Types[6];
                    lvl6[7, 0] = data.level6Names[7];
                    lvl6[7, 1] = data.level6Scores[7];
                    lvl6[7, 2] = data.level6Types[7];
                    lvl6[8, 0] = data.level6Names[8];
                    lvl6[8, 1] = data.level6Scores[8];
                    lvl6[8, 2] = data.level6Types[8];
                    lvl6[9, 0] = data.level6Names[9];
                    lvl6[9, 1] = data.level6Scores[9];
                    lvl6[9, 2] = data.level6Types[9];
                    Highscores.level6 = lvl6;
                }

                if(data.level7Names != null)
                {
                    string[,] lvl7 = new string[10, 3];
                    lvl7[0, 0] = data.level7Names[0];
                    lvl7[0, 1] = data.level7Scores[0];
                    lvl7[0, 2] = data.level7Types[0];
                    lvl7[1, 0] = data.level7Names[1];
                    lvl7[1, 1] = data.level7Scores[1];
                    lvl7[1, 2] = data.level7Types[1];
                    lvl7[2, 0] = data.level7Names[2];
                    lvl7[2, 1] = data.level7Scores[2];
                    lvl7[2, 2] = data.level7Types[2];
                    lvl7[3, 0] = data.level7Names[3];
                    lvl7[3, 1] = data.level7Scores[3];
                    lvl7[3, 2] = data.level7Types[3];
                    lvl7[4, 0] = data.level7Names[4];
                    lvl7[4, 1] = data.level7Scores[4];
                    lvl7[4, 2] = data.level7Types[4];
                    lvl7[5, 0] = data.level7Names[5];
                    lvl7[5, 1] = data.level7Scores[5];
                    lvl7[5, 2] = data.level7Types[5];
                    lvl7[6, 0] = data.level7Names[6];
                    lvl7[6, 1] = data.level7Scores[6];
                    lvl7[6, 2] = data.level7Types[6];
                    lvl7[7, 0] = data.level7Names[7];
                    lvl7[7, 1] = data.level7Scores[7];
                    lvl7[7, 2] = data.level7Types[7];
                    lvl7[8, 0] = data.level7Names[8];
                    lvl7[8, 1] = data.level7Scores[8];
                    lvl7[8, 2] = data.level7Types[8];
                    lvl7[9, 0] = data.level7Names[9];
                    lvl7[9, 1] = data.level7Scores[9];
                    lvl7[9, 2] = data.level7Types[9];
                    Highscores.level7 = lvl7;
                }

                Global.saveVersion = data.saveVersion;
                Global.bestMoonJewels = data.moonJewls;

                // A save with version 0, which is also what a save without the field deserializes
                // to, is copied to savegameBACKUP.sav in SteamAPICLI.TempDirectory; any error
                // during the copy is ignored and loading goes on.
                if (Global.saveVersion == 0)
                {
                    try
                    {
                        if (File.Exists(SteamAPICLI.TempDirectory + filename))
                        {
                            File.Copy(SteamAPICLI.TempDirectory + filename, SteamAPICLI.TempDirectory + "savegameBACKUP.sav", true);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }

                // Saved bindings replace the defaults unless a controls reset was requested;
                // resetControls is one-shot and is cleared right afterwards.
                if (data.inputMappings != null && !Global.resetControls)
                {
                    SPPInput.mappings = data.inputMappings;
                }

                Global.resetControls = false;


                // Add high score all keyboard config because as this is new, it won't exist in external save files
                SPPInput.mappings[SPPInputProfiles.HighscoreInput] = new List<InputDeviceConfig>();
                SPPInput.mappings[SPPInputProfiles.HighscoreInput].Add(InputDefaults.kDefaultKeyboard);
                // Marks the loaded data as current, so the next Save stamps
                // Global.currentSaveVersion.
                Global.saveVersion = Global.currentSaveVersion;

                // Logged after every completed load, including loads with haveSave true.
                Log("Loaded load");
            }
        }

        /// <summary>
        /// Only queues the write. Update performs it on its next call, or OnExiting does if the
        /// game closes first, so several calls in between still produce one write of the latest
        /// state.
        /// </summary>
        public static void SaveGame()
        {
            if (!isSaving)
            {
                isSaving = true;
            }
        }

        /// <summary>
        /// Resets persistent progress in memory to new-game values and queues a save, so the file
        /// is overwritten on the next Update. Array sizes match the indexing in checkAchievements:
        /// 9 characters with slots 0 and 8 unlocked, 6 levels with the first one unlocked, 18
        /// challenges and 8 special challenges. Player name, volumes, fullscreen and input mappings
        /// are left as they are.
        /// </summary>
        public static void DeleteSave()
        {
            Highscores.reset();
            Global.totalBlocksDestroyed = 0;
            Global.totalCoinsCollected = 0;
            Global.totalJewlsCollected = 0;
            Global.totalStarsCollected = 0;
            Global.totalDeaths = 0;
            Global.totalTimePlayed = 0;
            // New arrays are allocated instead of clearing the old ones in place, so code still
            // holding an old array keeps seeing the old values.
            Global.characterUnlocks = new bool[] { true, false, false, false, false, false, false, false, true };
            Global.charactersAlreadyUnlocked = new bool[] { true, false, false, false, false, false, false, false, true };
            Global.levelUnlocks = new bool[] { true, false, false, false, false, false };
            Global.levelAlreadyUnlocked = new bool[] { true, false, false, false, false, false };
            Challenges.challengesUnlocks = new bool[18];
            Challenges.challengesAlreadyUnlocked = new bool[18];
            Challenges.challengesCleared = new bool[18];
            SpecialChallenges.challengesUnlocks = new bool[8];
            SpecialChallenges.challengesAlreadyUnlocked = new bool[8];
            SpecialChallenges.challengesCleared = new bool[8];
            Global.totalGemsPerLevel = new int[] { 0, 0, 0, 0, 0, 0 };
            Global.bestBlocksEver = 0;
            Global.bestCoinsEver = 0;
            Global.bestJewelsEver = new int[] { 0, 0, 0, 0, 0, 0 };
            Global.bestStarsEver = 0;
            Global.bestComboEver = 0;
            Global.bestPlaytimeEver = 0;
            Global.towerBest = 0;
            Global.tower2Best = 0;
            Global.MoonUnlocked = false;
            Global.AstroCharUnlocked = false;
            Global.GlitchLevelUnlocked = false;
            Global.MoonALREADYUnlocked = false;
            Global.AstroCharALREADYUnlocked = false;
            Global.GlitchLevelALREADYUnlocked = false;
            Global.bestMoonJewels = 0;
            SaveGame();
        }

        /// <summary>
        /// Toggles the display mode. Switching to windowed always uses 1280×800; switching to
        /// fullscreen takes the default adapter's current mode. Update copies graphics.IsFullScreen
        /// back into isFullscreen every frame.
        /// </summary>
        public static void setFullscreen()
        {
            if (isFullscreen)
            {
                Resolution.SetResolution(1280, 800, false);
                isFullscreen = false;
            }
            else
            {
                // Uses the desktop's current mode, so fullscreen runs at native resolution and
                // Resolution scales the 640×400 scene to fit it.
                Main.screenWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                Main.screenHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                Resolution.SetResolution(Main.screenWidth, Main.screenHeight, true);
                isFullscreen = true;
            }
        }

        /// <summary>
        /// Per-frame order: the achievement retry timer, volume clamping, the session clock, any
        /// pending save and the fullscreen hotkeys run on every call, and PreFrame always runs.
        /// Input, level logic, the fixed step, timers, music and the mouse snapshot run only while
        /// the window is active, so gameplay stops while the game is unfocused.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (doAchievementCheck)
            {
                // Counted in seconds: with 16 ms frames, about 63 frames pass before doCheckWait
                // exceeds 1 and the check runs.
                doCheckWait += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (doCheckWait > 1f)
                {
                    doCheckWait = 0;
                    Main.checkAchievements();
                }
            }
            

            // Clamped every frame, so an out-of-range value set elsewhere lasts at most until the
            // next Update.
            Global.sfxVolume = Math.Min(Math.Max(Global.sfxVolume, 0), 1);
            Global.volumeMusic = Math.Min(Math.Max(Global.volumeMusic, 0), 1);

            // Counts even while the window is inactive.
            Global.secondsSinceStart += gameTime.ElapsedGameTime.TotalSeconds;

            // Handled before level.Update, so a save requested during this frame's level update is
            // written on the next frame.
            if (isSaving)
            {
                isSaving = false;
                Save();
            }

            // Keeps the flag in step with the real device state, whatever changed it.
            Main.isFullscreen = graphics.IsFullScreen;

            // Alt+Enter and F4 both toggle fullscreen, and they are checked even while the window
            // is inactive.
            if (SPPInput.keyDown(Keys.LeftAlt) && SPPInput.keyPressed(Keys.Enter, false))
            {
                setFullscreen();
            }

            if (SPPInput.keyPressed(Keys.F4, false))
            {
                setFullscreen();
            }

            level.PreFrame();

            if (IsActive)
            {
                // Joystick state is polled before SPPInput.Update and the level update on each
                // active frame.
                joystickInput.update();
                SPPInput.Update();


                level.Update(gameTime);

                frameCount++;
                secondMillis += gameTime.ElapsedGameTime.TotalMilliseconds;

                // Subtracting 1000 keeps the remainder: 1,010 ms of accumulated time publishes UPS
                // and leaves 10 ms toward the next second.
                if (secondMillis >= 1000)
                {
                    secondMillis -= 1000;
                    UPS = frameCount;
                    frameCount = 0;
                }

                if (!IsFixedTimeStep)
                {
                    // ElapsedGameTime is added here in ticks, not milliseconds, to match fixedStepTicks. At
                    // 60 Hz one tick is about 166,667 ticks. At most one FixedUpdate runs per
                    // Update. If more than one step of backlog is still left after that, it is
                    // dropped. For example, a 40 ms frame (400,000 ticks) runs one step and leaves
                    // 233,333, which is more than fixedStepTicks, so the counter resets to 0.
                    elapsedTicks += gameTime.ElapsedGameTime.Ticks;
                    if (elapsedTicks >= fixedStepTicks)
                    {
                        level.FixedUpdate(gameTime);
                        // Each counter drops by at most one per fixed step and never goes below 0,
                        // so its decay follows simulation time, not frame rate.
                        if (Block.numPlayed > 0)
                        {
                            Block.numPlayed--;
                        }
                        if (Collectable.numPlayed > 0)
                        {
                            Collectable.numPlayed--;
                        }
                        // Leftover time carries into the next frame: a 20 ms frame (200,000 ticks)
                        // starting from 0 runs one step and keeps 33,333 ticks.
                        elapsedTicks -= fixedStepTicks;
                        if (elapsedTicks > fixedStepTicks)
                        {
                            elapsedTicks = 0;
                        }
                    }
                }
                else
                {
                    // Reached only if IsFixedTimeStep is turned back on; MonoGame then paces
                    // Update itself, and FixedUpdate runs once per Update.
                    level.FixedUpdate(gameTime);
                }

                // Runs after the level's update and fixed step for this frame.
                UpdateTimers(gameTime);


                if (Main.musicManager != null)
                {
                    Main.musicManager.Update(gameTime);
                }

                base.Update(gameTime);
                // The mouse is sampled after the level update, so during level.Update
                // currentMouseState holds the sample from the previous active frame.
                Main.previousMouseState = currentMouseState;
                Main.currentMouseState = Mouse.GetState();
            }
        }

        /// <summary>
        /// Exit leads to OnExiting, which writes any save still queued.
        /// </summary>
        public static void Quit()
        {
            Main.theGame.Exit();
        }

        /// <summary>
        /// Draws the level to the backbuffer through Resolution's scaling, opens and closes
        /// finalDraw with the resolution transform, and then updates the frames-per-second count.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            if (!renderTime.IsRunning)
            {
                renderTime.Start();
            }
            SPPGraphics.ResetDepthBias();
            frameCounter++;

            // PreDraw runs before the backbuffer is bound and cleared for this frame.
            level.PreDraw();

            GraphicsDevice.SetRenderTarget(null);
            Resolution.BeginDraw();
            // The frame is cleared to a fixed dark color before level.Draw paints it.
            GraphicsDevice.Clear(new Color(15, 4, 16));
            level.Draw();

            GraphicsDevice.SetRenderTarget(null);
            // PointClamp sampling scales pixel art without smoothing, and the matrix from
            // Resolution maps the 640×400 space onto the window.
            finalDraw.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Resolution.getTransformationMatrix());
            screen = finalDraw;
            screen = null;
            finalDraw.End();
            base.Draw(gameTime);

            // PostFrame runs after all drawing for the frame has been submitted.
            level.PostFrame();
            if (DateTime.Now + TimeSpan.FromSeconds(1) > DateTime.Now)
            {
                renderFrames += 1;
            }
            // Once more than a second has passed, the count becomes FPS and both the counter and
            // the stopwatch restart: 72 draws in 1,004 ms give FPS = 72.
            if (renderTime.Elapsed.TotalMilliseconds > 1000)
            {
                renderTime.Restart();
                FPS = renderFrames;
                renderFrames = 0;
            }
        }
    }
}
