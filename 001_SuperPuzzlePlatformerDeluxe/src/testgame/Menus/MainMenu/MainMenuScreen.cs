/*
 * Runs the main menu as a level. It builds one shared set of static menu objects, and Init adds
 * them to the scene along with four cross-fading mode-7 backgrounds and a water plane. Each frame,
 * Heartbeat sets what is visible, fades the backgrounds and calls checkUnlocks. checkUnlocks shows
 * at most one unlock message per call, and only while a level select, challenges or character
 * select menu is IN. Each announced item is flagged as already unlocked, so repeated calls step
 * through pending unlocks one at a time.
 */
using System;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.AlbumScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Options;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
    class MainMenuScreen : Level
    {
        /// <summary>
        /// Static fields are initialised once and shared by every MainMenuScreen instance, so these
        /// menus keep their state when the screen is rebuilt.
        /// </summary>
        public static MainMenuTitle title = new MainMenuTitle();
        public static MainMenuMenu mainMenu = new MainMenuMenu(Main.gameWidth / 4, Main.gameHeight / 4 + 25);
        public static MainMenuOverlay overlay = new MainMenuOverlay();
        public static MainMenuOverlayB overlayB = new MainMenuOverlayB();
        public static LevelSelectMenuB levelSelect = new LevelSelectMenuB(Main.gameWidth / 4, Main.gameHeight / 4);
        public static CharacterSelectScreen characterSelect = new CharacterSelectScreen(0, 0);
        public static OptionsMenu optionsMenu = new OptionsMenu();
        public static MultiplayerOptionsMenu multiplayerOptionsMenu = new MultiplayerOptionsMenu();
        public static PlayMenu playMenu = new PlayMenu();
        public static AlbumScreen.AlbumScreen albumScreen = new AlbumScreen.AlbumScreen();
        public static ChallengesMenu.ChallengesMenu challengesMenu = new ChallengesMenu.ChallengesMenu();
        public static UnlockMessage unlockMessage = new UnlockMessage();
        public static Message message = new Message();
        public static LevelSelectHighscoreDisplay levelSelectHighscore = new LevelSelectHighscoreDisplay();
        public static MainMenuTicker ticker = new MainMenuTicker();

        /// <summary>
        /// Unlike the menus above, this is an instance field, so each new screen gets fresh
        /// controls.
        /// </summary>
        public UIControls uiControls = new UIControls();

        /// <summary>
        /// The four backgrounds share identical settings apart from their texture, and Heartbeat
        /// fades them a quarter cycle apart.
        /// </summary>
        Mode7b backgrounda;
        Mode7b backgroundb;
        Mode7b backgroundc;
        Mode7b backgroundd;

        /// <summary>
        /// The water starts hidden. Heartbeat shows it whenever character select is not active and
        /// keeps its yOffset tied to levelSelect.
        /// </summary>
        Mode7b water;

        /// <summary>
        /// Limits Main.checkAchievements to a single run per screen instance.
        /// </summary>
        Boolean achievementsChecked = false;

        /// <summary>
        /// wave is a phase in degrees that grows with elapsed time, and sinWave keeps the sine
        /// computed from it on the last frame.
        /// </summary>
        float wave = 0.0f;
        float sinWave = 0.0f;

        public MainMenuScreen() : base()
        {
            water = new Mode7b("Menus/LevelSelect/Water", 200, 0.3f, 32, 0.045f);
            water.skewing = 1280;
            water.hy = Main.gameHeight / 4 + 24;
            water.focalLength = 0.005f;
            water.breadth = 0.7f;
            water._nbScans = 180;
            water.scrollSpeed = 0.09f;
            water.x = Main.gameWidth / 4;
            water.layer = 0.4f;
            // The water is drawn with no horizon and zero fog.
            water.horizon = null;
            water.fog = Vector3.Zero;
            water.waveAmplitude = 0.15f;
            water.waveFreq = 20;
            water.visible = false;

            // Backgrounds a to d scroll with a negative speed and direction -1. The layer of 0.6
            // set here is replaced on every Heartbeat.
            backgrounda = new Mode7b("Menus/Main Menu/BGa", 200, 0.3f, 32, 0.045f);
            backgrounda.skewing = 512;
            backgrounda.hy = 190;
            backgrounda.focalLength = 0.008f;
            backgrounda.breadth = 1.2f;
            backgrounda._nbScans = 200;
            backgrounda.scrollSpeed = -0.17f;
            backgrounda.x = Main.gameWidth / 4;
            backgrounda.direction = -1;
            backgrounda.viewAngle = 72.0f;
            backgrounda.spriteAlpha = 1;
            backgrounda.layer = 0.6f;

            backgroundb = new Mode7b("Menus/Main Menu/BGb", 200, 0.3f, 32, 0.045f);
            backgroundb.skewing = 512;
            backgroundb.hy = 190;
            backgroundb.focalLength = 0.008f;
            backgroundb.breadth = 1.2f;
            backgroundb._nbScans = 200;
            backgroundb.scrollSpeed = -0.17f;
            backgroundb.x = Main.gameWidth / 4;
            backgroundb.direction = -1;
            backgroundb.viewAngle = 72.0f;
            backgroundb.spriteAlpha = 1;
            backgroundb.layer = 0.6f;

            backgroundc = new Mode7b("Menus/Main Menu/BGc", 200, 0.3f, 32, 0.045f);
            backgroundc.skewing = 512;
            backgroundc.hy = 190;
            backgroundc.focalLength = 0.008f;
            backgroundc.breadth = 1.2f;
            backgroundc._nbScans = 200;
            backgroundc.scrollSpeed = -0.17f;
            backgroundc.x = Main.gameWidth / 4;
            backgroundc.direction = -1;
            backgroundc.viewAngle = 72.0f;
            backgroundc.spriteAlpha = 1;
            backgroundc.layer = 0.6f;

            backgroundd = new Mode7b("Menus/Main Menu/BGd", 200, 0.3f, 32, 0.045f);
            backgroundd.skewing = 512;
            backgroundd.hy = 190;
            backgroundd.focalLength = 0.008f;
            backgroundd.breadth = 1.2f;
            backgroundd._nbScans = 200;
            backgroundd.scrollSpeed = -0.17f;
            backgroundd.x = Main.gameWidth / 4;
            backgroundd.direction = -1;
            backgroundd.viewAngle = 72.0f;
            backgroundd.spriteAlpha = 1;
            backgroundd.layer = 0.6f;
        }
        /// <summary>
        /// Resets the shared cameras to game scale with zero offsets, registers every menu object
        /// and the backgrounds, then starts the main menu music.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The transition is added before any menu object.
            addThing(new TransitionIn());

            Main.cameraMenu.Zoom = Main.gameScale;
            Main.cameraMenu.ScaleY = 1;

            Main.cameraGame.Zoom = Main.gameScale;
            Main.cameraGame.offset.X = 0;
            Main.cameraGame.offset.Y = 0;

            Main.cameraBackground.offset.X = 0;
            Main.cameraBackground.offset.Y = 0;

            Main.cameraGame.Rotation = 0;
            Main.cameraBackground.Zoom = Main.gameScale;

            // levelSelect is static and survives earlier visits, so its selection is re-enabled on
            // every entry.
            levelSelect.canSelect = true;

            addThing(title);
            addThing(overlay);
            addThing(overlayB);
            addThing(levelSelect);
            addThing(characterSelect);
            addThing(optionsMenu);
            addThing(backgrounda);
            addThing(backgroundb);
            addThing(backgroundc);
            addThing(backgroundd);
            addThing(playMenu);
            addThing(challengesMenu);
            addThing(albumScreen);

            addThing(uiControls);
            addThing(unlockMessage);

            addThing(message);
            addThing(multiplayerOptionsMenu);
            addThing(levelSelectHighscore);
            addThing(ticker);
            
            addThing(water);

            addThing(mainMenu);

            Main.musicManager.playMusic(MusicManager.MainMenuMusic, 1f, false);
        }

        /// <summary>
        /// Unlocks are checked in priority order: levels, challenges, special challenges, the
        /// glitch level, the astro outfit, then the moon. Once a message is queued, canUnlock
        /// blocks every later category until a later call.
        /// </summary>
        void checkUnlocks()
        {
            Boolean canUnlock = true;

            // Nothing is checked until the unlock message is OUT, and then only while one of the
            // three listed menus is IN.
            if (unlockMessage.state == "OUT")
            {
                //LEVELS!!!
                if (levelSelect.state == "IN" || challengesMenu.state == "IN" || characterSelect.state == "IN")
                {
                    // index follows the position in levelUnlocks, so the gem arrays and
                    // levelAlreadyUnlocked must be at least as long as levelUnlocks.
                    int index = 0;
                    foreach (Boolean unlocked in Global.levelUnlocks)
                    {
                        // Meeting the gem target unlocks the next level. For example, 30 gems
                        // against a requirement of 30 at index 2 sets levelUnlocks[3]. Indexes 5
                        // and above set challenge 17 instead.
                        if (Global.totalGemsPerLevel[index] >= Global.requiredGemsPerLevel[index])
                        {
                            //unlock level
                            if (index < 5)
                            {
                                Global.levelUnlocks[index + 1] = true;
                            }
                            else
                            {
                                Challenges.challengesUnlocks[17] = true;
                            }
                        }


                        // The unlock is already stored but not yet announced. The break skips
                        // index++, and later categories wait for another call.
                        if (unlocked && !Global.levelAlreadyUnlocked[index])
                        {
                            unlockMessage.newUnlockMessage("level", index);
                            canUnlock = false;

                            //new indicator (level select)
                            switch (index)
                            {
                                case 1:
                                    Main.level.addThing(new NewIndicator(-25, 4, MainMenuScreen.levelSelect));
                                    break;
                                case 2:
                                    Main.level.addThing(new NewIndicator(48, 38, MainMenuScreen.levelSelect));
                                    break;
                                case 3:
                                    Main.level.addThing(new NewIndicator(-39, -32, MainMenuScreen.levelSelect));
                                    break;
                                case 4:
                                    Main.level.addThing(new NewIndicator(-107, -35, MainMenuScreen.levelSelect));
                                    break;
                                case 5:
                                    Main.level.addThing(new NewIndicator(32, -60, MainMenuScreen.levelSelect));
                                    break;
                            }

                            // Setting this flag means the level is announced only once; the next
                            // call moves on to the next pending unlock.
                            Global.levelAlreadyUnlocked[index] = true;
                            break;
                        }

                        index++;
                    }


                    if (canUnlock)
                    {
                        //CHALLENGES!!!
                        index = 0;
                        // Challenges follow the same announce-once pattern, using their own
                        // already-unlocked flags.
                        foreach (Boolean unlocked in Challenges.challengesUnlocks)
                        {
                            if (unlocked && !Challenges.challengesAlreadyUnlocked[index])
                            {
                                unlockMessage.newUnlockMessage("challenge", index);
                                canUnlock = false;
                                Challenges.challengesAlreadyUnlocked[index] = true;

                                break;
                            }

                            index++;
                        }
                    }

                    if (canUnlock)
                    {
                        //SPECIAL CHALLENGES!!!
                        index = 0;
                        // Special challenges repeat the pattern with their own arrays.
                        foreach (Boolean unlocked in SpecialChallenges.challengesUnlocks)
                        {
                            if (unlocked && !SpecialChallenges.challengesAlreadyUnlocked[index])
                            {
                                unlockMessage.newUnlockMessage("special challenge", index);
                                canUnlock = false;
                                SpecialChallenges.challengesAlreadyUnlocked[index] = true;

                                break;
                            }

                            index++;
                        }
                    }

                    // special unlocks
                    // beat challenges to unlock secret level

                    if (canUnlock)
                    {
                        // index is reused here to count cleared challenges. With 18 entries all
                        // cleared it reaches 18, which meets Length, so the glitch level unlocks.
                        // An empty array also meets the test, with 0 >= 0.
                        index = 0;
                        foreach (Boolean cleared in Challenges.challengesCleared)
                        {
                            if (cleared)
                            {
                                index++;
                            }
                        }

                        if (index >= Challenges.challengesCleared.Length)
                        {
                            // The unlock flag is set again on every call while the condition
                            // holds. The ALREADY flag makes the message appear only once.
                            Global.GlitchLevelUnlocked = true;

                            if (!Global.GlitchLevelALREADYUnlocked)
                            {
                                canUnlock = false;
                                unlockMessage.newUnlockMessage("level", (int)Global.LevelsIndex.Glitch);

                                Global.GlitchLevelALREADYUnlocked = true;
                            }
                        }
                    }

                    // special unlocks
                    // unlocked astro character

                    if (canUnlock && Global.AstroCharUnlocked && !Global.AstroCharALREADYUnlocked)
                    {
                        // The astro outfit is announced once, and only when it is unlocked and
                        // nothing earlier was queued on this call.
                        canUnlock = false;
                        unlockMessage.newUnlockMessage("outfit", (int)Global.Character.Astro);

                        Global.AstroCharALREADYUnlocked = true;
                    }


                    // moon

                    if (canUnlock && Global.MoonUnlocked && !Global.MoonALREADYUnlocked)
                    {
                        // The moon check is last, so it does not need to clear canUnlock.
                        unlockMessage.newUnlockMessage("level", (int)Global.LevelsIndex.Moon);
                        Global.MoonALREADYUnlocked = true;
                    }
                }
            }

            // Achievements are checked on the first call even when no menu is IN and a message is
            // on screen.
            if (!achievementsChecked)
            {
                Main.checkAchievements();
                achievementsChecked = true;
            }
        }

        /// <summary>
        /// Runs each frame after the base update. Besides the steps below, it eases menu camera
        /// zoom 7.5% per frame toward gameScale.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // This flag is set again on every frame that the main menu runs.
            ChallengeTemplate.replay = true;

            // The ticker is visible whenever either the main menu or the play menu is visible.
            ticker.visible = mainMenu.visible || playMenu.visible;

            // The two checks are complementary: the water shows outside character select, and
            // backgrounda shows inside it.
            if (!CharacterSelectScreen.inCharacterSelect)
            {
                water.visible = true;
                backgrounda.visible = false;
            }
            if (CharacterSelectScreen.inCharacterSelect)
            {
                water.visible = false;
                backgrounda.visible = true;
            }
            checkUnlocks();

            // Clearing challenge 17 sets beezleDead. Index 17 is also the challenge that level gem
            // totals unlock.
            if (Challenges.challengesCleared[17])
            {
                Global.beezleDead = true;
            }

            //...semi-fake IN/OUT for TICKER

            
            if (playMenu.state == "IN" || mainMenu.state == "IN")
            {
                // The ticker's state copies whether the play menu or the main menu is IN, whatever
                // the ticker itself is doing.
                ticker.state = "IN";
            }
            else
            {
                ticker.state = "OUT";
            }

            //fix bad transition
            Main.cameraMenu.Zoom = MathHelper.Lerp(Main.cameraMenu.Zoom, Main.gameScale, 0.075f);

            // These are four sines a quarter cycle apart, so the names with cos hold shifted
            // sines. At wave 0 they give 0, 1, 0 and -1, and they pass through negative values for
            // half of each cycle.
            sinWave = (float)Math.Sin((double)(wave + 0) * (Math.PI / 180));
            float cosWave = (float)Math.Sin((double)(wave + 90) * (Math.PI / 180));

            float cosWave2 = (float)Math.Sin((double)(wave + 180) * (Math.PI / 180));
            float cosWave3 = (float)Math.Sin((double)(wave + 270) * (Math.PI / 180));

            // The phase advances 13.5 degrees per second whatever the frame rate, so one full
            // cycle takes about 26.7 seconds.
            wave += 13.5f * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Background alpha follows each phase directly, including its negative half.
            backgrounda.spriteAlpha = sinWave;
            backgroundb.spriteAlpha = cosWave;

            backgroundc.spriteAlpha = cosWave2;
            backgroundd.spriteAlpha = cosWave3;

            // Layer follows the same waves, overriding the constant set in the constructor.
            backgrounda.layer = sinWave;
            backgroundb.layer = cosWave;
            backgroundc.layer = cosWave2;
            backgroundd.layer = cosWave3;

            // The water follows levelSelect's vertical position; for example, levelSelect.y of 181
            // gives an offset of 0.
            water.yOffset = levelSelect.y - 181;
        }
    }
}
