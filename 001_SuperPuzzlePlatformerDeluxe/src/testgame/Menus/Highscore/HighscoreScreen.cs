/*
 * Runs the screen shown after a run. Init plays its music and adds a background and the shared
 * unlock message. After a delay, three score boards are added, and once a name is entered the
 * player can page between them with left and right. Each frame, Heartbeat drives the delay timer,
 * handles paging and calls checkUnlocks, which starts at most one unlock message per call by
 * comparing global unlock flags with their already-announced twins. EndLevel stops the timer,
 * picks the music for Global.currentLevel and saves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    class HighscoreScreen : Level
    {
        /// <summary>
        /// Delays creation of the boards; Elapsed calls timer, and Heartbeat enables or pauses it
        /// while highScoreShown is false.
        /// </summary>
        ACTimer wait = new ACTimer();
        /// <summary>
        /// Set once by timer so Heartbeat stops driving wait after the boards exist.
        /// </summary>
        bool highScoreShown = false;

        /// <summary>
        /// Null until timer runs; Heartbeat's null check on this field is what keeps paging off
        /// before all three boards exist.
        /// </summary>
        public HighscoreDisplay highscoreDisplay;
        public HighscoreStats highScoreStats;
        public GlobalHighscoreDisplay globalHighscoreDisplay;
        /// <summary>
        /// Makes Main.checkAchievements run on the first checkUnlocks call of this screen only.
        /// </summary>
        bool achievementsChecked = false;

        /// <summary>
        /// Static, so one message object is shared by every HighscoreScreen; Init adds it to each
        /// new screen, and its state gates both the board delay and checkUnlocks.
        /// </summary>
        public static UnlockMessage unlockMessage = new UnlockMessage();

        /// <summary>
        /// Copy of page written at the end of every Heartbeat, readable without an instance.
        /// </summary>
        public static int pageRef;

        /// <summary>
        /// 0 is the stats panel, 1 the local board (the one with name entry), 2 the global board;
        /// starts on 1.
        /// </summary>
        public int page = 1;

        public HighscoreScreen() : base()
        {
            // Heartbeat starts the wait once this is the level whose layers the boards join.
            wait.Interval = 2000;
            wait.Elapsed += new TickEventHandler(timer);
        }

        public override void Init()
        {
            base.Init();
            addThing(new HighscoreBackground());

            unlockMessage.camera = Global.CAMERAHUD;
            addThing(unlockMessage);

            Main.cameraMenu.ScaleY = 0.01f;

            Main.musicManager.playMusic(MusicManager.HighscoreMusic, 1f, false);
        }
        private void checkUnlocks()
        {
            // Cleared as soon as one message is started; each later block checks it, so at most
            // one message begins per call and the rest wait for a later call.
            bool messageSlotAvailable = true;

            // Nothing new is raised while a message is showing; unannounced unlocks stay pending
            // and are found once the state is OUT again.
            if (unlockMessage.state == "OUT")
            {
                int index = 0;

                //check for level unlocks, etc

                foreach (bool unlocked in Global.levelUnlocks)
                {
                    // Gem rule: reaching a level's required gems unlocks the next level for
                    // indices 0–4, and from index 5 on unlocks the Moon and challenge 17 instead.
                    // E.g. totalGemsPerLevel[2]=30 with requiredGemsPerLevel[2]=25 sets
                    // levelUnlocks[3].
                    if (Global.totalGemsPerLevel[index] >= Global.requiredGemsPerLevel[index])
                    {
                        if (index < 5) { Global.levelUnlocks[index + 1] = true; }
                        else
                        {
                            Global.MoonUnlocked = true;
                            // Check for challenge levels unlock
                            Challenges.challengesUnlocks[17] = true;
                        }
                    }
                    // Announce the first level that is unlocked but not yet marked announced, mark
                    // it so it is never announced twice, and stop; gem checks for later levels
                    // then run on a later call.
                    if (unlocked && !Global.levelAlreadyUnlocked[index])
                    {
                        unlockMessage.newUnlockMessage("level", index);
                        messageSlotAvailable = false;
                        Global.levelAlreadyUnlocked[index] = true;
                        break;
                    }

                    index++;
                }

                if (messageSlotAvailable)
                {
                    index = 0;
                    foreach (bool unlocked in Global.characterUnlocks)
                    {
                        // Run-based outfit rules, applied before the flag comparison. Coins need
                        // more than 100 for Elf but 500 or more for Runner, so a run with 500
                        // coins unlocks both.
                        if (Global.coinsThisRun > 100) { Global.characterUnlocks[(int)Global.Character.Elf] = true; }
                        if (Global.jewelsThisRun >= 3) { Global.characterUnlocks[(int)Global.Character.Explorer] = true; }
                        if (Global.starsThisRun >= 3f) { Global.characterUnlocks[(int)Global.Character.Professor] = true; }
                        if (Global.coinsThisRun >= 500) { Global.characterUnlocks[(int)Global.Character.Runner] = true; }
                        if (Global.jewelsThisRun >= 6) { Global.characterUnlocks[(int)Global.Character.Bitty] = true; }
                        if (Global.starsThisRun >= 10f) { Global.characterUnlocks[(int)Global.Character.Robot] = true; }

                        // Same pattern as levels: only the first unlocked, unannounced outfit gets
                        // a message this call.
                        if (unlocked && !Global.charactersAlreadyUnlocked[index])
                        {
                            unlockMessage.newUnlockMessage("outfit", index);
                            messageSlotAvailable = false;
                            Global.charactersAlreadyUnlocked[index] = true;
                            break;
                        }

                        index++;
                    }
                }

                if (messageSlotAvailable)
                {
                    index = 0;
                    // Challenge unlocks are only announced here, not set, apart from challenge 17
                    // in the gem rule.
                    foreach (bool unlocked in Challenges.challengesUnlocks)
                    {
                        if (unlocked && !Challenges.challengesAlreadyUnlocked[index])
                        {
                            unlockMessage.newUnlockMessage("challenge", index);
                            messageSlotAvailable = false;
                            Challenges.challengesAlreadyUnlocked[index] = true;
                            break;
                        }

                        index++;
                    }
                }

                if (messageSlotAvailable)
                {
                    index = 0;
                    foreach (bool unlocked in SpecialChallenges.challengesUnlocks)
                    {
                        if (unlocked && !SpecialChallenges.challengesAlreadyUnlocked[index])
                        {
                            unlockMessage.newUnlockMessage("special challenge", index);
                            messageSlotAvailable = false;
                            SpecialChallenges.challengesAlreadyUnlocked[index] = true;
                            break;
                        }

                        index++;
                    }
                }

                // GLITCH unlock
                if (messageSlotAvailable)
                {
                    int clearedCount = 0;

                    foreach (bool cleared in Challenges.challengesCleared)
                        if (cleared)
                            clearedCount++;

                    // Glitch needs every entry of challengesCleared true; if the array held 18
                    // entries with 17 cleared, nothing happens. GlitchLevelUnlocked is set on
                    // every qualifying call, the message only once.
                    if (clearedCount >= Challenges.challengesCleared.Length)
                    {
                        Global.GlitchLevelUnlocked = true;

                        if (!Global.GlitchLevelALREADYUnlocked)
                        {
                            messageSlotAvailable = false;
                            unlockMessage.newUnlockMessage("level", (int)Global.LevelsIndex.Glitch);
                            Global.GlitchLevelALREADYUnlocked = true;
                        }
                    }
                }

                // Only announces Astro; AstroCharUnlocked is not set in this method.
                if (messageSlotAvailable && Global.AstroCharUnlocked && !Global.AstroCharALREADYUnlocked) 
                {
                    messageSlotAvailable = false;
                    unlockMessage.newUnlockMessage("outfit", (int)Global.Character.Astro);
                    Global.AstroCharALREADYUnlocked = true;
                }

                // Moon unlock
                if (messageSlotAvailable && Global.MoonUnlocked && !Global.MoonALREADYUnlocked)
                {
                    // Last block, so messageSlotAvailable is not cleared; MoonUnlocked comes from
                    // the gem rule above.
                    unlockMessage.newUnlockMessage("level", (int)Global.LevelsIndex.Moon);
                    Global.MoonALREADYUnlocked = true;
                }

            }

            // Runs regardless of the message state, on the first call only.
            if (!achievementsChecked)
            {
                Main.checkAchievements();
                achievementsChecked = true;
            }
        }
        public override void EndLevel()
        {
            base.EndLevel();
            // Stop the delay so timer cannot add boards after the screen has ended.
            wait.Stop();
            // Levels 1–8 each map to their own track with its own second argument; any other
            // value, including 0, falls back to TechMusic.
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
            // Saves again so unlock flags marked announced during this screen are stored.
            Main.SaveGame();
        }

        void timer(object sender, EventArgs e)
        {
            // Set first so Heartbeat no longer re-enables wait.
            highScoreShown = true;

            wait.Stop();

            // All three boards are created together, so a non-null highscoreDisplay in Heartbeat
            // means the other two exist too.
            highScoreStats = new HighscoreStats();
            highscoreDisplay = new HighscoreDisplay();
            globalHighscoreDisplay = new GlobalHighscoreDisplay();

            addThing(highScoreStats);
            addThing(highscoreDisplay);
            addThing(globalHighscoreDisplay);

            // Saves as soon as the boards appear.
            Main.SaveGame();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (!highScoreShown)
            {
                // While an unlock message is in, pause the delay and shorten it to 600 ms, so
                // boards appear 600 ms after the message leaves rather than after the first 2000
                // ms wait.
                if (unlockMessage.state == "IN")
                {
                    wait.Enabled = false;
                    wait.Interval = 600;
                }
                else
                {
                    if (!wait.Enabled) { wait.Enabled = true; }
                }
            }

            // Paging is allowed only after a name is entered on the local board.
            if (highscoreDisplay != null && highscoreDisplay.nameEntered)
            {
                int oldPage = page;

                // Right is checked first; if both keys are pressed in one frame only Right counts.
                if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer, ""))
                {
                    page++;
                    if (page == 2) //we're coming onto the global highscore page
                    {
                        globalHighscoreDisplay.refreshHighscoreBoard();
                    }
                }
                else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer, ""))
                {
                    page--;
                }

                // Wrap 0–2 in both directions. Arriving at 2 from either side refreshes the global
                // board, while Right from 2 wraps to 0 without a refresh.
                if(page > 2) { page = 0; }
                if(page < 0) { page = 2; globalHighscoreDisplay.refreshHighscoreBoard(); }
                // For each move the incoming panel's x is set to 550 or -250 and the outgoing
                // panel's outPos to the other value, so both slide the same way. E.g. Right from 1
                // to 2: the local board leaves toward -250 and the global board starts at 550.
                if (page == 0)
                {
                    if (oldPage == 1)
                    {
                        highscoreDisplay.state = "OUT";
                        highScoreStats.state = "IN";
                        globalHighscoreDisplay.state = "OUT";

                        highscoreDisplay.outPos = 550;
                        highScoreStats.x = -250;
                    }
                    else if (oldPage == 2)
                    {
                        highscoreDisplay.state = "OUT";
                        highScoreStats.state = "IN";
                        globalHighscoreDisplay.state = "OUT";

                        globalHighscoreDisplay.outPos = -250;
                        highScoreStats.x = 550;
                    }
                }
                else if (page == 1)
                {
                    if (oldPage == 0)
                    {
                        highscoreDisplay.state = "IN";
                        highScoreStats.state = "OUT";
                        globalHighscoreDisplay.state = "OUT";

                        highScoreStats.outPos = -250;
                        highscoreDisplay.x = 550;
                    }
                    else if (oldPage == 2)
                    {
                        highscoreDisplay.state = "IN";
                        highScoreStats.state = "OUT";
                        globalHighscoreDisplay.state = "OUT";

                        globalHighscoreDisplay.outPos = 550;
                        highscoreDisplay.x = -250;
                    }
                }
                else if (page == 2)
                {
                    if (oldPage == 1)
                    {
                        highscoreDisplay.state = "OUT";
                        highScoreStats.state = "OUT";
                        globalHighscoreDisplay.state = "IN";

                        highscoreDisplay.outPos = -250;
                        globalHighscoreDisplay.x = 550;
                    }
                    else if (oldPage == 0)
                    {
                        highscoreDisplay.state = "OUT";
                        highScoreStats.state = "OUT";
                        globalHighscoreDisplay.state = "IN";

                        globalHighscoreDisplay.x = -250;
                        highScoreStats.outPos = 550;
                    }
                }

            } pageRef = page;

            // Called every frame, even before the boards are shown, so unlock messages can play
            // during the delay.
            checkUnlocks();
        }
    }

}
