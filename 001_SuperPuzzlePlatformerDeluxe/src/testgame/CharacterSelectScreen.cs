/*
 * Runs the outfit-selection menu. It shows a grid of ten tiles: nine outfits in a 3×3 block plus a
 * random tile below the centre. One player, or two in multiplayer, moves a cursor over the tiles
 * and confirms. The screen slides in from the right while its state is "IN" and slides back out
 * while it is "OUT"; Heartbeat drives that slide and calls SelectionUpdate for cursor movement and
 * makeSelections for confirm and cancel. FixedUpdate advances the heading wobble, the flicker
 * counter and the inCharacterSelect switch. The chosen slot lives in the static currentSelection
 * fields and becomes Global.currentPlayerType or Global.currentPlayerTwoType on confirm, while
 * moving to level select or back to the main menu is done by writing the state strings of other
 * MainMenuScreen members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.CharacterSelect;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// A Thing that owns the grid tiles, both selectors and the description box but does not draw
    /// them itself. Init hands them to Main.level, and each update only moves them. Its own
    /// position.X acts as the horizontal slide offset for the whole menu, and its Draw adds the
    /// heading and the stats panels.
    /// </summary>
    class CharacterSelectScreen : Thing
    {
        /// <summary>
        /// Static 1-based slot numbers, 1 to 10, for each player's cursor; 10 is the random tile.
        /// Being static they carry over between instances, so a new screen opens on the last slot
        /// used, and after a random confirm they hold the rolled slot rather than 10. Every array
        /// lookup subtracts 1 from them.
        /// </summary>
        public static int currentSelection = 1,
            currentSelectionPlayerTwo = 1;
        /// <summary>
        /// Copied from the current slots at the top of SelectionUpdate. After input is handled in
        /// the same call, a difference means the cursor moved and the description text must be
        /// rebuilt.
        /// </summary>
        private int previousSelection = 0,
            previousSelectionPlayerTwo = 0;
        /// <summary>
        /// numOfColumns is the step for Up and Down: moving down from slot 4 adds 3 to reach slot
        /// 7.
        /// </summary>
        private int numOfColumns = 3,
            numOfRows = 3;
        /// <summary>
        /// Slot count used to wrap out-of-range slots back into 1 to 10: 11 becomes 1 and 0 becomes
        /// 10.
        /// </summary>
        private int numOfPosition = 10;
        /// <summary>
        /// Tile layout around (gameWidth / 4, gameHeight / 4) with a 34-pixel pitch. Slots 1–3 form
        /// the top row, 4–6 the middle row and 7–9 the bottom row, and slot 10 sits under slot 8 at
        /// +68; the third argument is the slot number. SelectionUpdate adds this screen's
        /// position.X to each tile's startPos.X every update, so the grid slides with the screen.
        /// </summary>
        private CharacterSelection selection1 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 - 34, Main.gameHeight / 4 - 34, 1),
            selection2 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4, Main.gameHeight / 4 - 34, 2),
            selection3 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 + 34, Main.gameHeight / 4 - 34, 3),
            selection4 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 - 34, Main.gameHeight / 4, 4),
            selection5 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4, Main.gameHeight / 4, 5),
            selection6 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 + 34, Main.gameHeight / 4, 6),
            selection7 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 - 34, Main.gameHeight / 4 + 34, 7),
            selection8 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4, Main.gameHeight / 4 + 34, 8),
            selection9 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4 + 34, Main.gameHeight / 4 + 34, 9),
            selection10 = new CharacterSelection(SuperPuzzlePlatformerDeluxe.Main.gameWidth / 4, Main.gameHeight / 4 + 68, 10);
        /// <summary>
        /// Player one's cursor. SelectionUpdate replaces the constructor coordinates every update
        /// by snapping the cursor onto the tile for currentSelection. Its select and unSelect calls
        /// mark the lock, and its isSelected flag stops arrow movement.
        /// </summary>
        private CharacterSelector selector = new CharacterSelector(64, 64);
        /// <summary>
        /// Player two's cursor. It is moved onto a tile from currentSelectionPlayerTwo only in
        /// multiplayer, but it always takes its visibility from this screen.
        /// </summary>
        private CharacterSelectorPlayer2 selector2 = new CharacterSelectorPlayer2(640, 64);
        /// <summary>
        /// One text box shared by both players, so whichever player's slot changed last in an
        /// update decides its text. Its Y follows this screen's X slide in SelectionUpdate.
        /// </summary>
        private CharacterDescription description = new CharacterDescription();
        /// <summary>
        /// In Draw, infoBar is the frame of each stat row and infoBarBar is the fill inside it.
        /// </summary>
        private Texture2D title = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Menus/players/CharacterSelectTitle"),
            infoBar = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Menus/players/InfoBar"),
            infoBarBar = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Menus/players/InfoBarBar");
        /// <summary>
        /// Distance to the right of the constructor x at which the screen starts, so it begins off
        /// to the side and slides in.
        /// </summary>
        private float outOffset = 500;
        /// <summary>
        /// Lerp rate per second for the slide. At 60 updates per second, 6 / 60 = 0.1, so each
        /// update closes about a tenth of the remaining gap.
        /// </summary>
        private int moveSpeed = 6;
        /// <summary>
        /// Set to "IN" or "OUT" by this class and by other menu screens. "IN" slides the screen to
        /// destination and enables input; "OUT" slides it back to startPos and hides it on arrival.
        /// It starts as "OUT", so nothing shows until some other code sets it to "IN".
        /// </summary>
        public string state = "OUT";
        /// <summary>
        /// spriteRotation target while sliding out; while coming in, the rotation eases back to 0.
        /// </summary>
        private float rotationOut = 2;
        private KeyboardState currentKeyState;
        /// <summary>
        /// Slide target while "IN". Y stays 0 and X is set in Heartbeat: 0 in multiplayer and -56
        /// in single player. The test |x - destination.X| &lt; 16 against this target gates both
        /// input and panel drawing.
        /// </summary>
        Point destination = new Point();
        /// <summary>
        /// Position captured in the constructor after the outOffset shift, and used as the
        /// off-screen target while "OUT".
        /// </summary>
        Vector2 startPos;
        float selectionOffset = 0;
        float sinWave = 0.0f,
            sinWave2 = 0.0f,
            wave = 90,
            wave2 = 90;
        /// <summary>
        /// when true player is on the character select screen.  Is used to change the display.
        /// </summary>
        public static bool inCharacterSelect = true;
        /// <summary>
        /// Switches to the two-player flow: separate MPPlayer1 and MPPlayer2 input profiles, a
        /// second cursor and panel, and a confirm step that waits for both players to lock.
        /// </summary>
        public bool isMultiplayer = false;
        /// <summary>
        /// Lock flags for each player's confirm in multiplayer. Both must be true in the same
        /// makeSelections call to leave for level select, after which both are cleared. In single
        /// player only the Cancel branch reads playerOneSelected.
        /// </summary>
        private bool playerOneSelected = false,
            playerTwoSelected = false;
        /// <summary>
        /// Must be true, together with the slide closeness test, for confirm input to be read.
        /// </summary>
        private bool canSelect = true;

        /// <summary>
        /// Outfit text indexed by slot - 1; entry 9, for slot 10, describes the random tile. Each
        /// string is upper-cased before it is shown.
        /// </summary>
        private string[] descriptionArray = new string[] { 
            " Outfit: Cape.  Hold Jump to Glide. ''You can't cast aspersions on someone just because they're wearing a cape'' ",
            " Outfit: Ninja.  Press jump while in the air to double jump.  ''It's mercy, compassion and forgiveness I lack, Not rationality.'' ",
            " Outfit: Jetpack.  Hold jump to launch into the air.  ''Don't fly too close to the sun...'' ",
            " Outfit: hachimaki.  Melee Attack. Press the shoot button as fast as you can. ''My psychiatrist told me that punching things would make me feel better...'' ",
            " Outfit: Rocket Man.  Short range ballistic missles that can cause massive damage. ''HAHA BOOMS!'' ",
            " Outfit: Domino Mask.  Duel weild pistols. ''Don't think of it as a gun. Think of it as a part of your body that fires bullets.'' ",
            " Outfit: Cyborg.  Hold shoot to fire a continuous laser.  ''You are inferior'' ",
            " Outfit: Beezleblock Jr.  A mysterious stranger.  ''Glamore is about feeling good without your skin'' ",
            " Outfit: Space Suit. Hold shoot to charge. Low Gravity.  ",
            " Random Character. Random Character. Random Character. Random Character. Random Character. "};
        /// <summary>
        /// shown for characters that are still locked.
        /// </summary>
        private string[] lockedDescriptionArray = new string[] { 
            " ERROR ERROR ERROR ERROR",
            " Collect 100 or more Block Bits in a single play. Collect 100 or more Block Bits in a single play. ",
            " Collect 3 or more Jewels in a single play. Collect 3 or more Jewels in a single play. ",
            " Collect 3 or more Stars in a single play. Collect 3 or more Stars in a single play. ",
            " Collect 500 or more Block Bits in a single play. Collect 500 or more Block Bits in a single play. ",
            " Collect 6 or more Jewels in a single play. Collect 6 or more Jewels in a single play. ",
            " Collect 10 or more Stars in a single play. Collect 10 or more Stars in a single play. ",
            " Complete the final challenge to unlock this character. Complete the final challenge to unlock this character. ",
            " ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ? ?   ",
            " Random Character. Random Character. Random Character. Random Character. Random Character. "};

        
        /// <summary>
        /// In the constructor each font gets '[' as DefaultCharacter, so a character missing from
        /// the font is drawn as '[' instead of making SpriteFont throw. font draws the special-move
        /// text and fontShadow the stat labels. fontLarge and fontLargeBack draw the two offset
        /// layers of the heading.
        /// </summary>
        private SpriteFont font,
            fontShadow,
            fontLarge,
            fontLargeBack;

        /// <summary>
        /// blip marks cursor moves and backing out, select marks a successful confirm, and
        /// cantSelect marks a confirm on a locked slot.
        /// </summary>
        private SoundEffect blip,
            select,
            cantSelect;

        /// <summary>
        /// Counts fixed ticks while "IN". Draw uses its parity to flash the random tile's stat bars
        /// every other tick.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// Angle in radians that grows by 0.09 each fixed tick while "IN" and spins the heading
        /// offsets.
        /// </summary>
        float rotation = 0;
        /// <summary>
        /// Points one unit from position in opposite directions along the spinning angle. The front
        /// and back heading layers are drawn at these points, so the two layers circle in
        /// counter-phase.
        /// </summary>
        Vector2 positionB,
                positionC;
        /// <summary>
        /// Progress value that grows by 0.1 per fixed tick and is used to delay flipping
        /// inCharacterSelect by about ten ticks after a state change.
        /// </summary>
        float swap = 0;
        /// <summary>
        /// Builds the screen off to the right, transparent and hidden; it only appears once its
        /// state is set to "IN". The description starts on the current slot's unlocked or locked
        /// text, chosen through Global.characterUnlocks.
        /// </summary>
        public CharacterSelectScreen(int x, int y) :
            base(0, 0, null, 0, 0)
        {
            if (Global.characterUnlocks[currentSelection - 1] == true)
            {
                description.text = descriptionArray[currentSelection - 1].ToUpperInvariant();
            }
            else
            {
                description.text = lockedDescriptionArray[currentSelection - 1].ToUpperInvariant();
            }
            // Starts outOffset (500) to the right of x. For example, x = 0 starts at 500 and, in
            // single player, slides to -56.
            position.X = x + outOffset;
            position.Y = y;
            spriteAlpha = 0;
            startPos = position;

            camera = Global.CAMERAMENU;

            blip = Main.content.Load<SoundEffect>("audio/menu_move");
            select = Main.content.Load<SoundEffect>("audio/pause");
            cantSelect = Main.content.Load<SoundEffect>("audio/cant_select");

            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            fontShadow = Main.content.Load<SpriteFont>("font_SuperNewShadow");
            fontShadow.DefaultCharacter = '[';
            
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';

            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';

            // Stays hidden until Heartbeat sees state "IN".
            visible = false;
        }

        /// <summary>
        /// Handles Cancel and Confirm only once the slide has nearly stopped (x within 16 of
        /// destination.X), so the player cannot act while the menu is still moving in. Heartbeat
        /// calls it only while state is "IN" and the unlock message, the multiplayer options menu
        /// and the message are all "OUT".
        /// </summary>
        private void makeSelections()
        {
            // Cancel always reads the SinglePlayer profile, in multiplayer too. With player one
            // unlocked it backs out to the main menu by setting the play menu and title to "IN"
            // and this screen to "OUT". With player one locked it only releases that lock, so a
            // first press unlocks and a second press leaves.
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer) && Math.Abs(x - destination.X) < 16) 
                {
                if (playerOneSelected == false)
	            {
                    // Pitch -0.5 plays the move sound half an octave lower for backing out.
                    blip.Play(Global.sfxVolume, -0.5f, 0);
                    MainMenuScreen.playMenu.state = "IN";
                    MainMenuScreen.title.state = "IN";
                    state = "OUT";
                    // Both cursors are released, so neither is still locked when the screen is
                    // shown again.
                    selector.unSelect();
                    selector2.unSelect();
                    playerOneSelected = false;
                    playerTwoSelected = false;
	            }
                    else
                    {
                        playerOneSelected = false;
                    selector.unSelect();
                    }
            }

            if (canSelect && Math.Abs(x - destination.X) < 16)
            {
                // Single-player confirm. The random slot 10 can always be picked; any other slot
                // needs its Global.characterUnlocks entry, and slot 9 also needs
                // Global.AstroCharUnlocked. A blocked slot only plays cantSelect and changes
                // nothing.
                if (isMultiplayer == false && SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
                {
                    if (currentSelection == 10 || Global.characterUnlocks[currentSelection - 1] == true)
                    {
                        if (currentSelection != 9 || Global.AstroCharUnlocked == true)
                        {
                            // Hands over to level select: this screen slides out, level select
                            // slides in, the title leaves, and a Swipe transition is added to the
                            // level.
                            state = "OUT";
                            MainMenuScreen.levelSelect.state = "IN";
                            MainMenuScreen.title.state = "OUT";
                            Main.level.addThing(new Swipe(Main.gameWidth / 4, Main.gameHeight / 2 + 48, Main.gameWidth / 4, -Main.gameHeight / 2));
                            select.Play(Global.sfxVolume, 0, 0);

                            // The random tile is resolved before the mapping below. The rolled
                            // slot is written back into the static currentSelection, so the cursor
                            // opens on the rolled outfit next time.
                            if (currentSelection == 10)
                            {
                                currentSelection = RollRandomSlot();
                            }

                            // Slot to player type: 1 Cape, 2 Ninja, 3 Jumpjet, 4 Fighter, 5
                            // Rocket, 6 DuelWield, 7 Laser, 8 Red, 9 Astro. Any other value leaves
                            // Global.currentPlayerType as it was.
                            if (currentSelection == 1) { Global.currentPlayerType = Player.playerTypes.Cape; }
                            else if (currentSelection == 2) { Global.currentPlayerType = Player.playerTypes.Ninja; }
                            else if (currentSelection == 3) { Global.currentPlayerType = Player.playerTypes.Jumpjet; }
                            else if (currentSelection == 4) { Global.currentPlayerType = Player.playerTypes.Fighter; }
                            else if (currentSelection == 5) { Global.currentPlayerType = Player.playerTypes.Rocket; }
                            else if (currentSelection == 6) { Global.currentPlayerType = Player.playerTypes.DuelWield; }
                            else if (currentSelection == 7) { Global.currentPlayerType = Player.playerTypes.Laser; }
                            else if (currentSelection == 8) { Global.currentPlayerType = Player.playerTypes.Red; }
                            else if (currentSelection == 9) { Global.currentPlayerType = Player.playerTypes.Astro; }
                        }
                        else { cantSelect.Play(Global.sfxVolume, 0, 0); }
                    }
                    else
                    {
                        cantSelect.Play(Global.sfxVolume, 0, 0);
                    }
                }

                // Multiplayer: each player's Confirm toggles their own lock through their own
                // input profile, under the same unlock rules as single player. Locking sets that
                // player's type at once. Pressing again unlocks the cursor but leaves the type in
                // Global unchanged.
                if (isMultiplayer)
                {
                    if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.MPPlayer1))
                    {
                        if (currentSelection == 10 || Global.characterUnlocks[currentSelection - 1] == true)
                        {
                            if (currentSelection != 9 || Global.AstroCharUnlocked == true)
                            {
                                // For player one the select sound plays on both locking and
                                // unlocking.
                                select.Play(Global.sfxVolume, 0, 0);
                                if (playerOneSelected == false)
                                {
                                    playerOneSelected = true;
                                    selector.select();

                                    // Slot 10 is first replaced by a rolled slot, which the chain
                                    // below then maps to a type.
                                    if (currentSelection == 10) { currentSelection = RollRandomSlot(); }
                                    // Same mapping as in single player, written to
                                    // Global.currentPlayerType for player one.
                                    if (currentSelection == 1) { Global.currentPlayerType = Player.playerTypes.Cape; }
                                    else if (currentSelection == 2) { Global.currentPlayerType = Player.playerTypes.Ninja; }
                                    else if (currentSelection == 3) { Global.currentPlayerType = Player.playerTypes.Jumpjet; }
                                    else if (currentSelection == 4) { Global.currentPlayerType = Player.playerTypes.Fighter; }
                                    else if (currentSelection == 5) { Global.currentPlayerType = Player.playerTypes.Rocket; }
                                    else if (currentSelection == 6) { Global.currentPlayerType = Player.playerTypes.DuelWield; }
                                    else if (currentSelection == 7) { Global.currentPlayerType = Player.playerTypes.Laser; }
                                    else if (currentSelection == 8) { Global.currentPlayerType = Player.playerTypes.Red; }
                                    else if (currentSelection == 9) { Global.currentPlayerType = Player.playerTypes.Astro; }
                                }

                                else
                                {
                                    playerOneSelected = false;
                                    selector.unSelect();
                                }
                            }
                            else
                            {
                                // In multiplayer, cantSelect plays at 1.5 times the effects
                                // volume.
                                cantSelect.Play(Global.sfxVolume * 1.5f, 0, 0);
                            }
                        }
                        else
                        {
                            cantSelect.Play(Global.sfxVolume * 1.5f, 0, 0);
                        }
                    }

                    // Player two mirrors player one. The select sound plays only when locking, and
                    // the results go to currentSelectionPlayerTwo and Global.currentPlayerTwoType.
                    if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.MPPlayer2))
                    {
                        // Player two can confirm slot 10. It is replaced by a rolled slot before
                        // the chain below maps it to a type.
                        if (currentSelectionPlayerTwo == 10 || Global.characterUnlocks[currentSelectionPlayerTwo - 1] == true)
                        {
                            if (currentSelectionPlayerTwo != 9 || Global.AstroCharUnlocked == true)
                            {

                                if (playerTwoSelected == false)
                                {
                                    select.Play(Global.sfxVolume, 0, 0);
                                    playerTwoSelected = true;
                                    selector2.select();

                                    if (currentSelectionPlayerTwo == 10) { currentSelectionPlayerTwo = RollRandomSlot(); }
                                    if (currentSelectionPlayerTwo == 1) { Global.currentPlayerTwoType = Player.playerTypes.Cape; }
                                    else if (currentSelectionPlayerTwo == 2) { Global.currentPlayerTwoType = Player.playerTypes.Ninja; }
                                    else if (currentSelectionPlayerTwo == 3) { Global.currentPlayerTwoType = Player.playerTypes.Jumpjet; }
                                    else if (currentSelectionPlayerTwo == 4) { Global.currentPlayerTwoType = Player.playerTypes.Fighter; }
                                    else if (currentSelectionPlayerTwo == 5) { Global.currentPlayerTwoType = Player.playerTypes.Rocket; }
                                    else if (currentSelectionPlayerTwo == 6) { Global.currentPlayerTwoType = Player.playerTypes.DuelWield; }
                                    else if (currentSelectionPlayerTwo == 7) { Global.currentPlayerTwoType = Player.playerTypes.Laser; }
                                    else if (currentSelectionPlayerTwo == 8) { Global.currentPlayerTwoType = Player.playerTypes.Red; }
                                    else if (currentSelectionPlayerTwo == 9) { Global.currentPlayerTwoType = Player.playerTypes.Astro; }
                                }
                                else
                                {
                                    playerTwoSelected = false;
                                    selector2.unSelect();
                                }
                            }
                            else
                            {
                                cantSelect.Play(Global.sfxVolume * 1.5f, 0, 0);
                            }
                        }
                        else
                        {
                            cantSelect.Play(Global.sfxVolume * 1.5f, 0, 0);
                        }
                    }

                    // Checked after both confirm blocks, so a lock by the second player in the
                    // same call is enough to move on. Locks and cursors are cleared before leaving
                    // so the next visit starts unlocked; the chosen types stay in Global.
                    if (playerOneSelected == true && playerTwoSelected == true)
                    {
                        state = "OUT";
                        MainMenuScreen.levelSelect.state = "IN";
                        MainMenuScreen.title.state = "OUT";
                        playerOneSelected = false;
                        playerTwoSelected = false;
                        selector.unSelect();
                        selector2.unSelect();

                        Main.level.addThing(new Swipe(Main.gameWidth / 4, Main.gameHeight / 2 + 48, Main.gameWidth / 4, -Main.gameHeight / 2));
                    }
                }
            }
        }

        /// <summary>
        /// Registers the ten tiles, then the two selectors, then the description with Main.level,
        /// which updates and draws them as separate things. Main.level must already exist when this
        /// runs.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Main.level.addThing(selection1);
            Main.level.addThing(selection2);
            
            Main.level.addThing(selection3);
            
            Main.level.addThing(selection4);
            Main.level.addThing(selection5);
            Main.level.addThing(selection6);
            
            Main.level.addThing(selection7);
            Main.level.addThing(selection8);
            Main.level.addThing(selection9);
            Main.level.addThing(selection10);

            
            Main.level.addThing(selector);
            Main.level.addThing(selector2);

            Main.level.addThing(description);
            
        }

        /// <summary>
        /// Horizontal panel offset set in Draw: 235 in multiplayer and -10 in single player. It is
        /// subtracted for player one's panel and added for player two's.
        /// </summary>
        int _mpXOffset = 0;

        /// <summary>
        /// Picks a 1-based slot from the unlocked outfits for the random tile, in single player and
        /// for either player in multiplayer.
        /// </summary>
        private int RollRandomSlot()
        {
            // Holds 1-based slot numbers so the result can go straight into a selection. Each
            // true entry in characterUnlocks at index i adds slot i + 1.
            List<int> allPossibles = new List<int>();
            int index = 0;
            foreach (bool b in Global.characterUnlocks)
            {
                if (b)
                {
                    allPossibles.Add(index + 1);
                }
                index++;
            }

            // Slot 9 is added from AstroCharUnlocked separately from its characterUnlocks entry.
            // For example, true entries at indices 0, 1 and 8 plus AstroCharUnlocked give the list
            // {1, 2, 9, 9}.
            if (Global.AstroCharUnlocked)
            {
                allPossibles.Add(9);
            }
            // One element of the list is picked through AC.ChooseInt; the random tile's own slot
            // 10 is never in the list.
            return global::zaltazo.AC.ChooseInt(allPossibles.ToArray());
        }

        /// <summary>
        /// Per-update driver for the grid. It eases the tiles to their slid positions, moves the
        /// description, snaps each cursor to its tile, reads arrow input, wraps out-of-range slots
        /// and refreshes the description when a slot changed. Cursors are snapped before input is
        /// read, so a cursor reaches a new tile one update after the key press.
        /// </summary>
        private void SelectionUpdate(GameTime gameTime)
        {
            previousSelection = currentSelection;
            previousSelectionPlayerTwo = currentSelectionPlayerTwo;
            
            // Each tile eases toward its startPos.X plus the screen's position.X at its own rate,
            // from 23 per second for slot 1 down to 6 for slot 10, so the tiles trail the screen
            // in a stagger. At 60 updates per second slot 1 covers about 38% of its gap per update
            // (23 / 60) and slot 10 about 10%.
            selection1.position.X = MathHelper.Lerp(selection1.position.X, position.X + selection1.startPos.X, 23 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection2.position.X = MathHelper.Lerp(selection2.position.X, position.X + selection2.startPos.X, 18 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection3.position.X = MathHelper.Lerp(selection3.position.X, position.X + selection3.startPos.X, 13 * (float)gameTime.ElapsedGameTime.TotalSeconds);

            selection4.position.X = MathHelper.Lerp(selection4.position.X, position.X + selection4.startPos.X, 11 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection5.position.X = MathHelper.Lerp(selection5.position.X, position.X + selection5.startPos.X, 9 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection6.position.X = MathHelper.Lerp(selection6.position.X, position.X + selection6.startPos.X, 8 * (float)gameTime.ElapsedGameTime.TotalSeconds);

            selection7.position.X = MathHelper.Lerp(selection7.position.X, position.X + selection7.startPos.X, 8 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection8.position.X = MathHelper.Lerp(selection8.position.X, position.X + selection8.startPos.X, 7 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection9.position.X = MathHelper.Lerp(selection9.position.X, position.X + selection9.startPos.X, 7 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            selection10.position.X = MathHelper.Lerp(selection10.position.X, position.X + selection10.startPos.X, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // The description moves vertically with the horizontal slide. A position.X of 500 puts
            // it 250 below startingY, and the single-player rest at -56 puts it 28 above.
            description.position.Y = position.X / 2 + description.startingY;

            // Cursor one sits exactly on its tile and follows that tile's staggered easing.
            switch (currentSelection)
            {
                case 1:
                    {
                        selector.position.X = selection1.position.X;
                        selector.position.Y = selection1.position.Y;
                        break;
                    }
                case 2:
                    {
                        selector.position.X = selection2.position.X;
                        selector.position.Y = selection2.position.Y;
                        break;
                    }
                case 3:
                    {
                        selector.position.X = selection3.position.X;
                        selector.position.Y = selection3.position.Y;
                        break;
                    }
                case 4:
                    {
                        selector.position.X = selection4.position.X;
                        selector.position.Y = selection4.position.Y;
                        break;
                    }
                case 5:
                    {
                        selector.position.X = selection5.position.X;
                        selector.position.Y = selection5.position.Y;
                        break;
                    }
                case 6:
                    {
                        selector.position.X = selection6.position.X;
                        selector.position.Y = selection6.position.Y;
                        break;
                    }
                case 7:
                    {
                        selector.position.X = selection7.position.X;
                        selector.position.Y = selection7.position.Y;
                        break;
                    }
                case 8:
                    {
                        selector.position.X = selection8.position.X;
                        selector.position.Y = selection8.position.Y;
                        break;
                    }
                case 9:
                    {
                        selector.position.X = selection9.position.X;
                        selector.position.Y = selection9.position.Y;
                        break;
                    }
                case 10:
                    {
                        selector.position.X = selection10.position.X;
                        selector.position.Y = selection10.position.Y;
                        break;
                    }
            }

            // Cursor two is placed on a tile only in multiplayer.
            if (isMultiplayer)
            {
                switch (currentSelectionPlayerTwo)
                {
                    case 1:
                        {
                            selector2.position.X = selection1.position.X;
                            selector2.position.Y = selection1.position.Y;
                            break;
                        }
                    case 2:
                        {
                            selector2.position.X = selection2.position.X;
                            selector2.position.Y = selection2.position.Y;
                            break;
                        }
                    case 3:
                        {
                            selector2.position.X = selection3.position.X;
                            selector2.position.Y = selection3.position.Y;
                            break;
                        }
                    case 4:
                        {
                            selector2.position.X = selection4.position.X;
                            selector2.position.Y = selection4.position.Y;
                            break;
                        }
                    case 5:
                        {
                            selector2.position.X = selection5.position.X;
                            selector2.position.Y = selection5.position.Y;
                            break;
                        }
                    case 6:
                        {
                            selector2.position.X = selection6.position.X;
                            selector2.position.Y = selection6.position.Y;
                            break;
                        }
                    case 7:
                        {
                            selector2.position.X = selection7.position.X;
                            selector2.position.Y = selection7.position.Y;
                            break;
                        }
                    case 8:
                        {
                            selector2.position.X = selection8.position.X;
                            selector2.position.Y = selection8.position.Y;
                            break;
                        }
                    case 9:
                        {
                            selector2.position.X = selection9.position.X;
                            selector2.position.Y = selection9.position.Y;
                            break;
                        }
                    case 10:
                        {
                            selector2.position.X = selection10.position.X;
                            selector2.position.Y = selection10.position.Y;
                            break;
                        }
                }
            }

            // Arrows are read only while this screen is "IN" and the multiplayer options menu is
            // "OUT"; a locked cursor ignores them.
            if (state == "IN" && MainMenuScreen.multiplayerOptionsMenu.state == "OUT")
            {
                if (!isMultiplayer && selector.isSelected == false)
                {
                    // Right adds 1 with no bound; the wrap further down turns 11 into 1.
                    if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.SinglePlayer))
                    {
                        currentSelection += 1;

                        blip.Play(Global.sfxVolume, 0, 0);
                    }
                    else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.SinglePlayer))
                    {
                        // Left from slot 1 jumps to the random tile, slot 10.
                        if (currentSelection == 1)
                        {
                            currentSelection = 10;
                        }
                        else
                        {
                            currentSelection -= 1;

                            blip.Play(Global.sfxVolume, 0, 0);
                        }
                    }
                    else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
                    {
                        // Down follows the grid with +3 (1→4, 4→7, 3→6), with special routes: 8
                        // goes to the random tile 10 beneath it, 7 goes to 2 and 9 goes to 1. From
                        // 10, +3 gives 13, which the wrap turns into 3.
                        if (currentSelection == 8)
                        {
                            currentSelection = 10;
                        }
                        else if (currentSelection == 7)
                        {
                            currentSelection = 2;
                        }
                        else if (currentSelection == 9)
                        {
                            currentSelection = 1;
                        }
                        else
                        {
                            currentSelection += numOfColumns;

                            blip.Play(Global.sfxVolume, 0, 0);
                        }
                    }
                    else if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
                    {
                        // Up is the reverse with -3, with special routes: 1 goes to 9, 10 goes
                        // back to 8 and 2 goes to 7. From 3, -3 gives 0, which the wrap turns into
                        // 10.
                        if (currentSelection == 1)
                        {
                            currentSelection = 9;
                        }
                        else if (currentSelection == 10)
                        {
                            currentSelection = 8;
                        }
                        else if (currentSelection == 2)
                        {
                            currentSelection = 7;
                        }
                        else
                        {
                            currentSelection -= numOfColumns;

                            blip.Play(Global.sfxVolume, 0, 0);
                        }
                    }
                }

                // Multiplayer repeats the same navigation for each player through the MPPlayer1
                // and MPPlayer2 profiles, each gated by that player's own cursor lock.
                if (isMultiplayer)
                {
                    if (selector.isSelected == false)
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.MPPlayer1))
                        {
                            currentSelection += 1;

                            blip.Play(Global.sfxVolume, 0, 0);
                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.MPPlayer1))
                        {
                            if (currentSelection == 1)
                            {
                                currentSelection = 10;
                            }
                            else
                            {
                                currentSelection -= 1;

                                blip.Play(Global.sfxVolume, 0, 0);
                            }
                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.MPPlayer1))
                        {
                            if (currentSelection == 8)
                            {
                                currentSelection = 10;
                            }
                            else if (currentSelection == 7)
                            {
                                currentSelection = 2;
                            }
                            else if (currentSelection == 9)
                            {
                                currentSelection = 1;
                            }
                            else
                            {
                                currentSelection += numOfColumns;

                                blip.Play(Global.sfxVolume, 0, 0);
                            }

                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.MPPlayer1))
                        {
                            if (currentSelection == 1)
                            {
                                currentSelection = 9;
                            }
                            else if (currentSelection == 10)
                            {
                                currentSelection = 8;
                            }
                            else if (currentSelection == 2)
                            {
                                currentSelection = 7;
                            }
                            else
                            {
                                currentSelection -= numOfColumns;

                                blip.Play(Global.sfxVolume, 0, 0);
                            }
                        }
                    }

                    if (selector2.isSelected == false)
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Right, SPPInputProfiles.MPPlayer2))
                        {
                            currentSelectionPlayerTwo += 1;

                            blip.Play(Global.sfxVolume, 0, 0);
                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Left, SPPInputProfiles.MPPlayer2))
                        {
                            if (currentSelectionPlayerTwo == 1)
                            {
                                currentSelectionPlayerTwo = 10;
                            }
                            else
                            {
                                currentSelectionPlayerTwo -= 1;

                                blip.Play(Global.sfxVolume, 0, 0);
                            }
                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.MPPlayer2))
                        {
                            if (currentSelectionPlayerTwo == 8)
                            {
                                currentSelectionPlayerTwo = 10;
                            }
                            else if (currentSelectionPlayerTwo == 7)
                            {
                                currentSelectionPlayerTwo = 2;
                            }
                            else if (currentSelectionPlayerTwo == 9)
                            {
                                currentSelectionPlayerTwo = 1;
                            }
                            else
                            {
                                currentSelectionPlayerTwo += numOfColumns;
                                blip.Play(Global.sfxVolume, 0, 0);
                            }
                        }
                        else if (SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.MPPlayer2))
                        {
                            if (currentSelectionPlayerTwo == 1)
                            {
                                currentSelectionPlayerTwo = 9;
                            }
                            else if (currentSelectionPlayerTwo == 10)
                            {
                                currentSelectionPlayerTwo = 8;
                            }
                            else if (currentSelectionPlayerTwo == 2)
                            {
                                currentSelectionPlayerTwo = 7;
                            }
                            else
                            {
                                currentSelectionPlayerTwo -= numOfColumns;
                                blip.Play(Global.sfxVolume, 0, 0);
                            }
                        }
                    }

                    // Player two's wrap runs right after its input, using the same one-lap rule as
                    // player one.
                    if (currentSelectionPlayerTwo > numOfPosition)
                    {
                        currentSelectionPlayerTwo -= numOfPosition;
                    }
                    else if (currentSelectionPlayerTwo < 1)
                    {
                        currentSelectionPlayerTwo += numOfPosition;
                    }

                    // A move by player two rewrites the shared description, but on slot 10 the
                    // text is left as it was.
                    if (previousSelectionPlayerTwo != currentSelectionPlayerTwo)
                    {
                        if (currentSelectionPlayerTwo != 10)
                        {
                            if (Global.characterUnlocks[currentSelectionPlayerTwo - 1] == true)
                            {
                                description.text = descriptionArray[currentSelectionPlayerTwo - 1].ToUpperInvariant();
                            }
                            else
                            {
                                description.text = lockedDescriptionArray[currentSelectionPlayerTwo - 1].ToUpperInvariant();
                            }
                        }
                    }
                }
                // Player one's wrap runs in both modes. Moving by one lap of 10 is enough, because
                // one key press changes the slot by at most 3.
                if (currentSelection > numOfPosition)
                {
                    currentSelection -= numOfPosition;
                }
                else if (currentSelection < 1)
                {
                    currentSelection += numOfPosition;
                }

                // This runs after player two's update, so if both cursors moved in the same call
                // the text shows player one's slot.
                if (previousSelection != currentSelection)
                {
                    // Slot 9's text follows Global.AstroCharUnlocked rather than its
                    // characterUnlocks entry, and slot 10 always shows the random-tile text.
                    if (currentSelection == 9)
                    {
                        if (Global.AstroCharUnlocked == true)
                        {
                            description.text = descriptionArray[currentSelection - 1].ToUpperInvariant();
                        }
                        else
                        {
                            description.text = lockedDescriptionArray[currentSelection - 1].ToUpperInvariant();
                        }
                    }
                    else if (currentSelection == 10)
                    {
                        description.text = descriptionArray[currentSelection - 1].ToUpperInvariant();
                    }
                    else
                    {
                        if (Global.characterUnlocks[currentSelection - 1] == true)
                        {
                            description.text = descriptionArray[currentSelection - 1].ToUpperInvariant();
                        }
                        else
                        {
                            description.text = lockedDescriptionArray[currentSelection - 1].ToUpperInvariant();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Fixed-step animation while "IN": counter and rotation advance and the heading offsets
        /// are recomputed. It also flips the static inCharacterSelect about ten ticks after a
        /// change: back to true while "IN", and to false while "OUT" once level select is "IN".
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (state == "IN")
            {
                counter++;
                
                rotation += 0.09f;
                
                // Rotating (0, 1) by rotation gives (-sin r, cos r), and positionC uses (0, -1),
                // the opposite point. At r = 0 the two points are position + (0, 1) and position +
                // (0, -1).
                positionB = position + Vector2.Transform(new Vector2(0, 1), Matrix.CreateRotationZ(rotation));
                positionC = position + Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(rotation));
                if (inCharacterSelect == false)
                {
                    swap += 0.1f;

                    // swap is reset to 0 at the flip, so the opposite transition starts its own
                    // count.
                    if (swap > 1)
                    {
                        swap = 0;
                        inCharacterSelect = true;
                    }
                }
            }
            // The flag drops only while MainMenuScreen.levelSelect.state is "IN".
            if (state == "OUT" && inCharacterSelect == true && MainMenuScreen.levelSelect.state == "IN")
            {
                swap += 0.1f;

                if (swap > 1)
                {
                    swap = 0;
                    inCharacterSelect = false;
                }
            }
        }

        /// <summary>
        /// Per-frame update. It runs SelectionUpdate on every call whatever the state, so the tiles
        /// follow the slide in both directions, and it copies this screen's visibility to both
        /// cursors. While "IN" it sets the slide target, reads input, and eases position, alpha and
        /// rotation in; while "OUT" it eases them back and hides the screen on arrival.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            SelectionUpdate(gameTime);
            selector.visible = visible;
            selector2.visible = visible;

            if (state == "IN")
            {
                visible = true;

                if (isMultiplayer)
                {
                    // In multiplayer, the Special key on the SinglePlayer profile opens the
                    // multiplayer options menu. While that menu is "IN", it blocks both
                    // makeSelections and arrow input.
                    if (SPPInput.CheckPressed(SPPKeys.Special, SPPInputProfiles.SinglePlayer) && MainMenuScreen.characterSelect.isMultiplayer == true)
                    {
                        MainMenuScreen.multiplayerOptionsMenu.state = "IN";
                    }

                    // Multiplayer rests at 0 and single player at -56, so in single player the
                    // whole grid sits 56 pixels further left.
                    destination.X = 0;
                }
                else
                {
                    destination.X = -56;
                }

                if (MainMenuScreen.unlockMessage.state == "OUT" &&
                    MainMenuScreen.multiplayerOptionsMenu.state == "OUT" &&
                    MainMenuScreen.message.state == "OUT")
                {
                    makeSelections();
                }                
                
                // Y eases toward destination.Y, which stays 0.
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                selectionOffset = MathHelper.Lerp(selectionOffset, 0, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Fades in at rate 3 per second while the rotation eases back to 0.
                spriteAlpha = MathHelper.Lerp(spriteAlpha, 1, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                spriteRotation = MathHelper.Lerp(spriteRotation, 0, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            else if (state == "OUT")
            {
                // Sliding out uses the full rate in X and half in Y, since moveSpeed / 2 is the
                // integer 3; dividing by 1 changes nothing.
                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed / 1 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, (moveSpeed / 2) * (float)gameTime.ElapsedGameTime.TotalSeconds);

                spriteAlpha = MathHelper.Lerp(spriteAlpha, 0, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                spriteRotation = MathHelper.Lerp(spriteRotation, rotationOut, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // The screen is hidden once it is within 0.1 pixel of startPos.X, and Heartbeat
                // then hides the cursors too.
                if (Math.Abs(position.X - startPos.X) < 0.1f)
                {
                    visible = false;
                }


            }
        }

        /// <summary>
        /// Draws the heading and the stats panels only while x is within 16 of destination.X, so
        /// this overlay does not show during most of the slide; base.Draw runs in every case.
        /// </summary>
        public override void Draw()
        {
            if (Math.Abs(x - destination.X) < 16)
            {
                if (isMultiplayer == true)
                {
                    _mpXOffset = 235;
                }
                else
                {
                    _mpXOffset = -10;
                }

                // Without Global.expansion, the heading is OUTFIT above the grid and SELECT below
                // it. Each word is drawn twice, with fontLarge at positionB and fontLargeBack at
                // positionC, on different layer depths so the two layers keep a fixed order.
                if(Global.expansion == false)
                {
                    if (MainMenuScreen.multiplayerOptionsMenu.state == "OUT")
                    {
                        SPPGraphics.DrawString(fontLarge, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionB.X - 36, Main.gameHeight / 4 - 76 + positionB.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                        SPPGraphics.DrawString(fontLargeBack, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionC.X - 36, Main.gameHeight / 4 - 76 + positionC.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.001f);
                        SPPGraphics.DrawString(fontLarge, "SELECT", new Vector2(Main.gameWidth / 4 + positionB.X - 39, Main.gameHeight / 4 + 64 + positionB.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                        SPPGraphics.DrawString(fontLargeBack, "SELECT", new Vector2(Main.gameWidth / 4 + positionC.X - 39, Main.gameHeight / 4 + 64 + positionC.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.001f);
                    }
                }
                else // expansion
                {
                    // With the expansion, single player shows only OUTFIT, moved 138 right and 12
                    // down; multiplayer shows both words, with OUTFIT raised 12 and SELECT lowered
                    // 9.
                    if (isMultiplayer == false)
                    {
                        if (MainMenuScreen.multiplayerOptionsMenu.state == "OUT")
                        {
                            SPPGraphics.DrawString(fontLarge, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionB.X - 36 + 138, Main.gameHeight / 4 - 76 + positionB.Y + 12), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                            SPPGraphics.DrawString(fontLargeBack, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionC.X - 36 + 138, Main.gameHeight / 4 - 76 + positionC.Y + 12), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.001f);
                        }
                    }
                    else
                    {
                        if (MainMenuScreen.multiplayerOptionsMenu.state == "OUT")
                        {
                            SPPGraphics.DrawString(fontLarge, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionB.X - 36, Main.gameHeight / 4 - 76 + positionB.Y - 12), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                            SPPGraphics.DrawString(fontLargeBack, "OUTFIT", new Vector2(Main.gameWidth / 4 + positionC.X - 36, Main.gameHeight / 4 - 76 + positionC.Y - 12), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.001f);
                            SPPGraphics.DrawString(fontLarge, "SELECT", new Vector2(Main.gameWidth / 4 + positionB.X - 39, Main.gameHeight / 4 + 64 + positionB.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.0001f);
                            SPPGraphics.DrawString(fontLargeBack, "SELECT", new Vector2(Main.gameWidth / 4 + positionC.X - 39, Main.gameHeight / 4 + 64 + positionC.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer + 0.001f);
                        }
                    }
                }

                // Player one's three stat rows have frames at y -32, -8 and +16 from gameHeight /
                // 4 + y, with each label 6 pixels above its frame. In single player, _mpXOffset =
                // -10 puts the frames 90 right of gameWidth / 4 + x; in multiplayer, 235 puts them
                // 155 left.
                DrawSprite(infoBar, (Main.gameWidth / 4) - _mpXOffset + (int)x + 80, (Main.gameHeight / 4) + (int)y - 32, 1, 0, 1, 0.05f, 1, 1f, 1f);
                DrawSprite(infoBar, (Main.gameWidth / 4) - _mpXOffset + (int)x + 80, (Main.gameHeight / 4) + (int)y - 8, 1, 0, 1, 0.05f, 1, 1f, 1f);
                DrawSprite(infoBar, (Main.gameWidth / 4) - _mpXOffset + (int)x + 80, (Main.gameHeight / 4) + (int)y + 16, 1, 0, 1, 0.05f, 1, 1f, 1f);

                SPPGraphics.DrawString(fontShadow, "JUMP", new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 111, Main.gameHeight / 4 + (int)y - 38), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                SPPGraphics.DrawString(fontShadow, "POWER", new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 107, Main.gameHeight / 4 + (int)y - 14), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                SPPGraphics.DrawString(fontShadow, "SPEED", new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 107, Main.gameHeight / 4 + (int)y + 10), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                SPPGraphics.DrawString(fontShadow, "SPECIAL:", new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 100, Main.gameHeight / 4 + (int)y + 34), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);

                // Slots 1 to 9 show their stats, or question marks when locked, while slot 10
                // shows flashing random bars.
                if (currentSelection < 10)
                {
                    if (Global.characterUnlocks[currentSelection - 1] == true)
                    {

                        // Each fill uses the slot's row in Global.characterStats: column 0 for
                        // JUMP, 1 for POWER and 2 for SPEED.
                        DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y - 32, infoBarBar, 1, 0, Global.characterStats[currentSelection - 1, 0], 1, 0.045f, 1f, 1f, 1f);
                        DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y - 8, infoBarBar, 1, 0, Global.characterStats[currentSelection - 1, 1], 1, 0.045f, 1f, 1f, 1f);
                        DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y + 16, infoBarBar, 1, 0, Global.characterStats[currentSelection - 1, 2], 1, 0.045f, 1f, 1f, 1f);

                        string specialString = Global.characterSpecials[currentSelection - 1].ToUpperInvariant();
                        // The special-move text is centred on panel x + 128 by subtracting half
                        // its measured width.
                        SPPGraphics.DrawString(font, specialString, new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 128 - font.MeasureString(specialString).X / 2, Main.gameHeight / 4 + (int)y + 44), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                    }
                    else
                    {
                        // Locked: the same question-mark string is centred in each of the three
                        // stat rows and on the special line.
                        string questionString = "?????";
                        SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2, Main.gameHeight / 4 + (int)y - 27), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                        SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2, Main.gameHeight / 4 + (int)y - 3), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                        SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2, Main.gameHeight / 4 + (int)y + 21), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                        SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 - _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2, Main.gameHeight / 4 + (int)y + 44), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                    }
                }
                else
                {
                    if (currentSelection == 10)
                    {
                        // On even ticks each bar takes a value picked from a fixed set of six, 0.1
                        // up to 1; on odd ticks no fill is drawn, so the bars flicker.
                        if (counter % 2 == 0)
                        {
                            DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y - 32, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);
                            DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y - 8, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);
                            DrawSprite((Main.gameWidth / 4) - _mpXOffset + (int)x + 81, (Main.gameHeight / 4) + (int)y + 16, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);

                        }
                    }
                }

                // Player two's panel mirrors player one's but adds _mpXOffset instead of
                // subtracting it. With -176 + 235 its frames land 59 right of gameWidth / 4 + x,
                // and its labels and fills use player one's offsets shifted by -256 + 235.
                if (isMultiplayer)
                {
                    DrawSprite(infoBar, (Main.gameWidth / 4) + (int)x - 176 + _mpXOffset, (Main.gameHeight / 4) + (int)y - 32, 1, 0, 1, 0.05f, 1, 1f, 1f);
                    DrawSprite(infoBar, (Main.gameWidth / 4) + (int)x - 176 + _mpXOffset, (Main.gameHeight / 4) + (int)y - 8, 1, 0, 1, 0.05f, 1, 1f, 1f);
                    DrawSprite(infoBar, (Main.gameWidth / 4) + (int)x - 176 + _mpXOffset, (Main.gameHeight / 4) + (int)y + 16, 1, 0, 1, 0.05f, 1, 1f, 1f);

                    SPPGraphics.DrawString(fontShadow, "JUMP", new Vector2(Main.gameWidth / 4 + (int)x + 111 - 256 + _mpXOffset, Main.gameHeight / 4 + (int)y - 38), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                    SPPGraphics.DrawString(fontShadow, "POWER", new Vector2(Main.gameWidth / 4 + (int)x + 107 - 256 + _mpXOffset, Main.gameHeight / 4 + (int)y - 14), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                    SPPGraphics.DrawString(fontShadow, "SPEED", new Vector2(Main.gameWidth / 4 + (int)x + 107 - 256 + _mpXOffset, Main.gameHeight / 4 + (int)y + 10), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                    SPPGraphics.DrawString(fontShadow, "SPECIAL:", new Vector2(Main.gameWidth / 4 + (int)x + 100 - 256 + _mpXOffset, Main.gameHeight / 4 + (int)y + 34), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);

                    // Same stats, locked and random branches as player one, read from
                    // currentSelectionPlayerTwo.
                    if (currentSelectionPlayerTwo < 10)
                    {
                        if (Global.characterUnlocks[currentSelectionPlayerTwo - 1] == true)
                        {
                            DrawSprite((Main.gameWidth / 4) + (int)x + 81 - 256 + _mpXOffset, (Main.gameHeight / 4) + (int)y - 32, infoBarBar, 1, 0, Global.characterStats[currentSelectionPlayerTwo - 1, 0], 1, 0.045f, 1f, 1f, 1f);
                            DrawSprite((Main.gameWidth / 4) + (int)x + 81 - 256 + _mpXOffset, (Main.gameHeight / 4) + (int)y - 8, infoBarBar, 1, 0, Global.characterStats[currentSelectionPlayerTwo - 1, 1], 1, 0.045f, 1f, 1f, 1f);
                            DrawSprite((Main.gameWidth / 4) + (int)x + 81 - 256 + _mpXOffset, (Main.gameHeight / 4) + (int)y + 16, infoBarBar, 1, 0, Global.characterStats[currentSelectionPlayerTwo - 1, 2], 1, 0.045f, 1f, 1f, 1f);

                            string specialString = Global.characterSpecials[currentSelectionPlayerTwo - 1].ToUpperInvariant();
                            SPPGraphics.DrawString(font, specialString, new Vector2(Main.gameWidth / 4 + _mpXOffset + (int)x + 128 - font.MeasureString(specialString).X / 2 - 256, Main.gameHeight / 4 + (int)y + 44), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                        }
                        else
                        {
                            string questionString = "?????";
                            SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 + _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2 - 256, Main.gameHeight / 4 + (int)y - 27), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                            SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 + _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2 - 256, Main.gameHeight / 4 + (int)y - 3), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                            SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 + _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2 - 256, Main.gameHeight / 4 + (int)y + 21), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                            SPPGraphics.DrawString(font, questionString, new Vector2(Main.gameWidth / 4 + _mpXOffset + (int)x + 128 - font.MeasureString(questionString).X / 2 - 256, Main.gameHeight / 4 + (int)y + 44), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(1), spriteEffect, 0.045f);
                        }
                    }
                    else
                    {
                        if (currentSelectionPlayerTwo == 10)
                        {
                            if (counter % 2 == 0)
                            {
                                DrawSprite((Main.gameWidth / 4) + _mpXOffset + (int)x + 81 - 256, (Main.gameHeight / 4) + (int)y - 32, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);
                                DrawSprite((Main.gameWidth / 4) + _mpXOffset + (int)x + 81 - 256, (Main.gameHeight / 4) + (int)y - 8, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);
                                DrawSprite((Main.gameWidth / 4) + _mpXOffset + (int)x + 81 - 256, (Main.gameHeight / 4) + (int)y + 16, infoBarBar, 1, 0, global::zaltazo.AC.ChooseFloat(new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1 }), 1, 0.045f, 1f, 1f, 1f);
                            }
                        }
                    }
                }
            }

            // Called outside the closeness test, so the base drawing happens on every frame.
            base.Draw();
        }
    }
}
