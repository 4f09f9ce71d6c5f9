/*
 * Tests the input layer by writing SPPInput's static state directly (keyboard states, xbox slots,
 * generic gamepads, the bindings table) and then calling its checks, Update, or a game tick. They
 * also check how button prompts are drawn and how bindings survive saving and loading. Defaults
 * puts that shared state back, and each game test calls it at the start and the end so held keys
 * or edited bindings do not carry into the next test. Virtual SDL joysticks attached through
 * P/Invoke provide real device events, and PumpEvents must run after each attach, change or detach
 * before SPPInput.Update can see it. Save followed by Restart sends the bindings through the save
 * file and the start-up loading path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input.Devices;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Options;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using XNADirectInputExample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The input model: keys and pads read through SPPInput, button prompts, rebinding in SET
    /// CONTROLS, -resetcontrols, and the bindings kept in the save.
    /// </summary>
    public class InputTests : GameTest
    {
        const SPPInputProfiles SP = SPPInputProfiles.SinglePlayer;

        /// <summary>
        /// The bindings and devices as the program starts with them, nothing held.
        /// </summary>
        static void Defaults()
        {
            // Tests write bindings straight into SPPInput.mappings, for example Jump set to Z, so
            // each reset rebuilds the table from InputDefaults.defaultMappings through
            // duplicateMappings.
            SPPInput.mappings = SPPInput.duplicateMappings(InputDefaults.defaultMappings);
            // All four profiles start with the keyboard as their last input device, so prompts and
            // checks read keyboard bindings even if an earlier test left a pad as the last device.
            foreach (SPPInputProfiles profile in new[] { SP, SPPInputProfiles.MPPlayer1, SPPInputProfiles.MPPlayer2, SPPInputProfiles.HighscoreInput })
                SPPInput.ForceKeyboardAsLastInput(profile);
            // With the current and previous states both empty, no key counts as held, pressed or
            // released at the start of a test.
            SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyboardPress = false;
            // The four xbox slots are cleared in both their current and previous states, so no pad
            // button can register a press.
            for (int i = 0; i < 4; i++)
                SPPInput.xboxState[i] = SPPInput.xboxStatePrev[i] = new GamePadState();
        }

        /// <summary>
        /// One frame of the game with these keys held.
        /// </summary>
        static void Frame(params Keys[] keys)
        {
            // The current state moves to previous before the new one is set, so a key counts as
            // pressed only on the first frame it is held. Frame(key) followed by Frame() is
            // therefore one tap.
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState(keys);
            GameHost.Tick(1);
        }

        static void Save()
        {
            Main.SaveGame();
            // One frame is run after SaveGame, the same wait other tests use before they read
            // savegame.sav.
            GameHost.Frames(1);
        }

        /// <summary>
        /// The start of the program: SPPInput.Initialize, then loadData (Main.LoadContent).
        /// </summary>
        static void Restart()
        {
            // Initialize runs first, and then loadData fills in the bindings. With
            // Global.resetControls set the result is the defaults; otherwise it is whatever was
            // last saved, as ResetControlsStartsWithTheDefaults checks.
            SPPInput.Initialize();
            // loadData is non-public, so it is found by reflection and invoked on Main.theGame.
            typeof(Main).GetMethod("loadData", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Main.theGame, new object[] { false, new Global.SaveGameData() });
        }

        static int Jump()
        {
            // Index 0 of a profile's list is the keyboard config, since the list order is
            // Keyboard, XBOX, Gamepad as asserted in the rebinding test. This returns the keyboard
            // key bound to Jump.
            return SPPInput.mappings[SP][0].GetMapping(SPPKeys.Jump, SP);
        }

        /// <summary>
        /// Draws "@" for the key as Main.DrawFormattedText does and returns a pixel of the icon, away
        /// from the label a letter key gets.
        /// </summary>
        static Color PromptPixel(SPPKeys key)
        {
            GraphicsDevice device = Main.graphicsDevice;
            SpriteFont font = Main.content.Load<SpriteFont>("font_SuperNew");
            Color[] pixel = new Color[1];
            // A 32 by 32 target is enough for the single "@" glyph drawn at y 16, and the target
            // is cleared to transparent first.
            using (RenderTarget2D target = new RenderTarget2D(device, 32, 32))
            using (SpriteBatch batch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp);
                // DrawFormattedText takes no batch argument, so the test batch is placed in
                // Main.screen for the call and removed again after End.
                Main.screen = batch;
                Main.DrawFormattedText(font, "@", new Vector2(0, 16), Color.White, Align.Left, key);
                batch.End();
                Main.screen = null;
                // The target is unbound before GetData reads it back.
                device.SetRenderTarget(null);
                // The pixel at (2,10) is compared with the pixel at (2,2) of the expected texture
                // from ImagePixel, so the two must fall on the same colour for the equality
                // asserts to hold.
                target.GetData(0, new Rectangle(2, 10, 1, 1), pixel, 0, 1);
            }
            return pixel[0];
        }

        static Color ImagePixel(string asset)
        {
            Color[] pixel = new Color[1];
            Main.content.Load<Texture2D>(asset).GetData(0, new Rectangle(2, 2, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        /// <summary>
        /// Pumps SDL's events into MonoGame, as each pass of Game.Run does.
        /// </summary>
        static void PumpEvents()
        {
            // Platform is a non-public field of Game, and SdlRunLoop is a non-public method on it,
            // so both are reached by reflection.
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main.theGame);
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
        }

        /// <summary>
        /// Forgets the pads SPPInput took at its first Update; unless taken is set, the next Update
        /// is a first one again and takes the pads attached then.
        /// </summary>
        static void Attachments(bool taken)
        {
            // Setting initAttached to false and clearing the attached flags and the gamepad list
            // makes the next Update take whatever pads are plugged in. Passing true after a test
            // stops a later Update from taking pads again.
            typeof(SPPInput).GetField("initAttached", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, taken);
            Array.Clear((bool[])typeof(SPPInput).GetField("attached", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            SPPInput.gamepads.Clear();
        }

        [Fact]
        public void KeysDriveTheChecksAndPromptsDrawTheBoundKeysImage()
        {
            GameHost.Run(() =>
            {
                Defaults();
                // The previous state is still empty from Defaults, so Enter counts as both pressed
                // and down.
                SPPInput.keyState = new KeyboardState(Keys.Enter);
                Assert.True(SPPInput.CheckPressed(SPPKeys.Confirm));
                Assert.True(SPPInput.CheckDown(SPPKeys.Confirm));
                Assert.True(SPPInput.CheckDown(SPPKeys.Confirm, SPPInputProfiles.Any));
                // Once the previous state also holds Enter, the key is down but no longer newly
                // pressed.
                SPPInput.keyStatePrev = SPPInput.keyState;
                Assert.False(SPPInput.CheckPressed(SPPKeys.Confirm));
                SPPInput.keyState = new KeyboardState();
                Assert.True(SPPInput.CheckReleased(SPPKeys.Confirm));
                Assert.True(SPPInput.CheckReleased(SPPKeys.Confirm, SPPInputProfiles.Any));

                // Confirm is bound to Enter by default, so its prompt shows the Enter key image.
                Assert.Equal(ImagePixel("Menus/InputUI/Keyboard/EnterKey"), PromptPixel(SPPKeys.Confirm));
                // A key with a character is the blank key with the character on it.
                SPPInput.mappings[SP][0].mappings[SPPKeys.Confirm] = (int)Keys.W;
                Assert.Equal(ImagePixel("Menus/InputUI/Keyboard/BlankKey"), PromptPixel(SPPKeys.Confirm));
                // A generic pad's numbered button is the blank button.
                SPPInput.gamepads.Add(new CustomGamepad { name = "Pad" });
                // Holding Button0 on the generic pad lets UpdateLastInputDeviceStatus make it the
                // last input device, so the prompt is then drawn from the pad's binding.
                SPPInput.gamepads[0].state[(int)GamepadButtons.Button0] = 1;
                SPPInput.UpdateLastInputDeviceStatus();
                Assert.Equal(ImagePixel("Menus/InputUI/Gamepad/BlankButton"), PromptPixel(SPPKeys.Confirm));
                // Defaults leaves SPPInput.gamepads alone, so the pad added here is removed by
                // hand before the reset.
                SPPInput.gamepads.Clear();
                Defaults();
            });
        }

        [Fact]
        public void AGenericJoystickIsPolledIntoTheGamepadBindings()
        {
            GameHost.Run(() =>
            {
                Defaults();
                // A webcam in the first slot is never polled, so the pad sits in slot 1 but first in the list.
                VirtualControllerDesc webcam = new VirtualControllerDesc { version = 1, naxes = 2, nbuttons = 4, name = Marshal.StringToHGlobalAnsi("Webcam") };
                // The returned device index is kept so the finally block can detach this joystick.
                int webcamIndex = SDL_JoystickAttachVirtualEx(ref webcam);
                VirtualPad pad = new VirtualPad(3, 12, 1);
                try
                {
                    // Held while it is plugged in: the first reading counts as a press.
                    pad.SetButton(0, true);
                    // The attach event is pumped before Attachments(false), so the pad is already
                    // known when Update takes pads for the first time.
                    PumpEvents();
                    Attachments(false);
                    SPPInput.Update();
                    Assert.Equal("Gamepad", SPPInput.GetLastInputDevice(SP).deviceID);
                    Assert.True(SPPInput.CheckDown(SPPKeys.Jump));

                    pad.SetButton(0, false);
                    // With the hat set to down and right, Down and Right are newly pressed while
                    // Left stays unpressed.
                    pad.SetHat(0, VirtualPad.HatDown | VirtualPad.HatRight);
                    PumpEvents();
                    SPPInput.Update();
                    Assert.True(SPPInput.CheckReleased(SPPKeys.Jump));
                    Assert.True(SPPInput.CheckPressed(SPPKeys.Down));
                    Assert.True(SPPInput.CheckPressed(SPPKeys.Right));
                    Assert.False(SPPInput.CheckPressed(SPPKeys.Left));
                    // Only the pad appears in the list, because the webcam is never polled.
                    Assert.Single(SPPInput.gamepads);
                }
                finally
                {
                    // The order matters here: detach, pump the removal into MonoGame, then
                    // Attachments(true) so no later Update takes pads again.
                    pad.Dispose();
                    SDL_JoystickDetachVirtual(webcamIndex);
                    Marshal.FreeHGlobal(webcam.name);
                    PumpEvents();
                    Attachments(true);
                    Defaults();
                }
            });
        }

        /// <summary>
        /// SDL's description of a virtual joystick; of type game controller (1) it is an XNA pad.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct VirtualControllerDesc
        {
            /// <summary>
            /// The struct is passed by ref to SDL_JoystickAttachVirtualEx, so its sequential field
            /// order and sizes have to match SDL's virtual joystick description.
            /// </summary>
            public ushort version, type, naxes, nbuttons, nhats, vendor, product, padding;
            public uint buttonMask, axisMask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLED, sendEffect;
        }

        delegate int RumbleCallback(IntPtr userdata, ushort low, ushort high);
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickAttachVirtualEx(ref VirtualControllerDesc desc);
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        /// <summary>
        /// The delegate stays in a static field so it cannot be collected while SDL holds its
        /// function pointer.
        /// </summary>
        static RumbleCallback rumbled;
        /// <summary>
        /// This holds the low-frequency strength from the last rumble call SDL made on the virtual
        /// controller.
        /// </summary>
        static int lastRumble;

        [Fact]
        public void RumbleReachesPlayerOnesPadWhilePlayerTwoIsStill()
        {
            GameHost.Run(() =>
            {
                Defaults();
                rumbled = (userdata, low, high) => { lastRumble = low; return 0; };
                // axisMask 0x3f sets the six low bits, one per axis, and buttonMask 0x7fff sets
                // fifteen bits, one per button, matching naxes and nbuttons.
                VirtualControllerDesc desc = new VirtualControllerDesc { version = 1, type = 1, naxes = 6, nbuttons = 15, axisMask = 0x3f, buttonMask = 0x7fff,
                    name = Marshal.StringToHGlobalAnsi("Virtual Controller"), rumble = Marshal.GetFunctionPointerForDelegate(rumbled) };
                int index = SDL_JoystickAttachVirtualEx(ref desc);
                try
                {
                    PumpEvents();
                    // Pressing A in xbox slot 0 makes that pad player one's last input device.
                    SPPInput.xboxState[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);
                    SPPInput.UpdateLastInputDeviceStatus();
                    Global.enableRumble = true;
                    MultiplayerLevel level = new MultiplayerLevel();
                    Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE = 12;
                    // Player one shakes at 12 and player two at 0. lastRumble staying above zero
                    // after both calls shows that player two's still call did not reach player
                    // one's pad.
                    Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE = 0;
                    // The elapsed time is one sixtieth of a second, the length of one frame.
                    GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
                    level.screenShakeP1(time);
                    level.screenShakeP2(time);
                    Assert.True(lastRumble > 0);
                }
                finally
                {
                    SDL_JoystickDetachVirtual(index);
                    PumpEvents();
                    Marshal.FreeHGlobal(desc.name);
                    // Both flags are put back to false and player one's amplitude back to 0, so
                    // later tests start without rumble.
                    Global.enableRumble = Global.isMultiplayer = false;
                    Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE = 0;
                    Defaults();
                }
            });
        }

        [Fact]
        public void ResetControlsStartsWithTheDefaults()
        {
            GameHost.Run(() =>
            {
                Defaults();
                // Jump is bound to Z and saved, so the save now differs from the default Space.
                SPPInput.mappings[SP][0].mappings[SPPKeys.Jump] = (int)Keys.Z;
                Save();

                Global.resetControls = true;
                Restart();
                // With resetControls set, the restart ignores the saved Z and clears the flag.
                Assert.Equal((int)Keys.Space, Jump());
                Assert.False(Global.resetControls);

                // A second restart without the flag loads Z again, which shows the reset did not
                // overwrite the save.
                Restart();
                Assert.Equal((int)Keys.Z, Jump());
                Defaults();
            });
        }

        [Fact]
        public void AKeyReboundInSetControlsWorksAndSurvivesARestart()
        {
            GameHost.Run(() =>
            {
                Defaults();
                Level start = Main.level;
                // The menu is placed in a fresh Level, and one tick is run before it is added. The
                // original level is put back at the end.
                Main.level = new Level();
                GameHost.Tick(1);
                SetControlsMenu menu = new SetControlsMenu();
                Main.level.addThing(menu);
                menu.state = "IN";
                Frame();

                // SINGLE PLAYER, then KEYBOARD; each menu waits 0.2 s before taking Confirm.
                foreach (Keys key in new[] { Keys.Enter, Keys.Enter })
                {
                    Frame(key);
                    // At 60 frames a second, 13 empty frames are about 0.22 s, just past each
                    // menu's 0.2 s wait before it takes Confirm.
                    for (int i = 0; i < 13; i++)
                        Frame();
                }
                Assert.Equal(3, menu.menu);
                // LEFT ... SELECT, then SPECIAL: Back/Cancel and Pause stay on the keyboard.
                foreach (Keys key in new[] { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Z, Keys.LeftControl, Keys.LeftAlt, Keys.Enter, Keys.LeftShift })
                {
                    Frame(key);
                    Frame();
                }
                Frame();
                Assert.Equal("OUT", menu.state);

                Frame(Keys.Z);
                Assert.True(SPPInput.CheckPressed(SPPKeys.Jump));
                // Space no longer jumps once Z has replaced it, and Cancel keeps Back.
                Frame(Keys.Space);
                Assert.False(SPPInput.CheckPressed(SPPKeys.Jump));
                Assert.Equal((int)Keys.Back, SPPInput.mappings[SP][0].GetMapping(SPPKeys.Cancel, SP));
                // The pads keep their bindings.
                Assert.Equal(new[] { "Keyboard", "XBOX", "Gamepad" }, SPPInput.mappings[SP].Select(c => c.deviceID));

                Save();
                Restart();
                Assert.Equal((int)Keys.Z, Jump());

                // RESTORE DEFAULTS
                menu.state = "IN";
                // Down, Down, Enter chooses RESTORE DEFAULTS, which brings Jump back to Space.
                foreach (Keys key in new[] { Keys.Down, Keys.Down, Keys.Enter })
                {
                    Frame(key);
                    Frame();
                }
                Assert.Equal((int)Keys.Space, Jump());
                Main.level = start;
                Defaults();
            });
        }

        [Fact]
        public void BuildGamepadStateSetsTheSlotOfEachGamepadButton()
        {
            ButtonState[] buttons = new ButtonState[21];
            buttons[0] = buttons[19] = buttons[20] = ButtonState.Pressed;
            // The hat at 13500 is 135 degrees in hundredths, so it points down-right. Axis values
            // of -0.8, 0.8, -1 and 0.9 set slots, but 0.7 on the fourth axis sets none. Of the
            // pressed buttons 0, 19 and 20, only 0 and 19 show up in slots 0 to 39.
            int[] state = SPPInput.BuildGamepadState(new ExtendedGamePadState(new float[] { -0.8f, 0.8f, -1f, 0.7f, 0, 0, 0, 0.9f }, buttons, 13500));
            GamepadButtons[] on = { GamepadButtons.Pov1Down, GamepadButtons.Pov1Right, GamepadButtons.YAxisDown, GamepadButtons.XAxisLeft,
                GamepadButtons.ZAxisMinus, GamepadButtons.Slider2Plus, GamepadButtons.Button0, GamepadButtons.Button19 };
            Assert.Equal(on.Select(b => (int)b).OrderBy(i => i), Enumerable.Range(0, 40).Where(i => state[i] == 1));

            // Up wraps past 0; a centred hat (-1) and half-way axes set nothing.
            Assert.Equal(new[] { (int)GamepadButtons.Pov1Up }, Enumerable.Range(0, 40).Where(i => SPPInput.BuildGamepadState(new ExtendedGamePadState(new float[0], null, 0))[i] == 1));
            Assert.Equal(new[] { (int)GamepadButtons.Pov1Up }, Enumerable.Range(0, 40).Where(i => SPPInput.BuildGamepadState(new ExtendedGamePadState(new float[0], null, 35000))[i] == 1));
            // A centred hat of -1 and axes at plus or minus 0.5 leave every slot at 0.
            Assert.All(SPPInput.BuildGamepadState(new ExtendedGamePadState(new float[] { 0.5f, -0.5f }, null, -1)), v => Assert.Equal(0, v));
        }

        [Fact]
        public void UnboundKeysAndDevicesMapToMinusOne()
        {
            GameHost.Run(() =>
            {
                Defaults();
                InputDeviceMapping keyboard = new InputDeviceMapping { deviceID = "Keyboard" };
                Assert.Equal((int)Keys.Space, SPPInput.GetMapping(SPPKeys.Jump, SP, keyboard));
                Assert.Equal(-1, SPPInput.GetMapping(SPPKeys.None, SP, keyboard));
                Assert.Equal(-1, SPPInput.GetMapping(SPPKeys.Special, SPPInputProfiles.MPPlayer2, keyboard));
                // XBOX device number 2 has no binding entry, so Jump maps to -1 for it.
                Assert.Equal(-1, SPPInput.GetMapping(SPPKeys.Jump, SP, new InputDeviceMapping { deviceID = "XBOX", deviceNumber = 2 }));
                // An unbound key is never pressed, and drawn with the default image.
                SPPInput.keyState = new KeyboardState(Keys.RightShift, Keys.Escape);
                Assert.False(SPPInput.CheckPressed(SPPKeys.Special, SPPInputProfiles.MPPlayer2));
                Assert.Equal(ImagePixel("Menus/InputUI/New"), PromptPixel(SPPKeys.None));
                Defaults();
            });
        }

        [Fact]
        public void EscapeIsCancelAndStartOnlyForProfileAny()
        {
            GameHost.Run(() =>
            {
                Defaults();
                // Escape counts as Cancel and Start only under the Any profile. Single player's
                // Cancel needs Back.
                SPPInput.keyState = new KeyboardState(Keys.Escape);
                Assert.True(SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.Any));
                Assert.True(SPPInput.CheckPressed(SPPKeys.Start, SPPInputProfiles.Any, ""));
                Assert.False(SPPInput.CheckPressed(SPPKeys.Cancel, SP));
                Assert.False(SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.Any));
                SPPInput.keyState = new KeyboardState(Keys.Back);
                Assert.True(SPPInput.CheckPressed(SPPKeys.Cancel, SP));
                Assert.True(SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.Any));
                Defaults();
            });
        }

        [Fact]
        public void HighscoreInputBorrowsTheSinglePlayerPadButNotItsKeyboard()
        {
            GameHost.Run(() =>
            {
                Defaults();
                // Pressing A in slot 0 makes the xbox pad the last device for HighscoreInput, so
                // its Confirm is A.
                SPPInput.xboxState[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);
                SPPInput.UpdateLastInputDeviceStatus();
                InputDeviceMapping pad = SPPInput.GetLastInputDevice(SPPInputProfiles.HighscoreInput);
                Assert.Equal("XBOX", pad.deviceID);
                Assert.Equal((int)Buttons.A, SPPInput.GetMapping(SPPKeys.Confirm, SPPInputProfiles.HighscoreInput, pad));
                Assert.True(SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.HighscoreInput));

                // Name entry types letters, so Space (single player's Jump) is not borrowed, and
                // its own Enter is single player's Confirm.
                InputDeviceMapping keyboard = new InputDeviceMapping { deviceID = "Keyboard" };
                // The highscore profile has no keyboard Jump, but its keyboard Confirm matches
                // single player's.
                Assert.Equal(-1, SPPInput.GetMapping(SPPKeys.Jump, SPPInputProfiles.HighscoreInput, keyboard));
                Assert.Equal(SPPInput.GetMapping(SPPKeys.Confirm, SP, keyboard), SPPInput.GetMapping(SPPKeys.Confirm, SPPInputProfiles.HighscoreInput, keyboard));
                Defaults();
            });
        }

        [Fact]
        public void EmptyBindingsInTheSaveKeepTheFieldsAfterThem()
        {
            XmlSerializer xs = new XmlSerializer(typeof(Global.SaveGameData));
            // The round trip is run with an empty bindings map and with a map holding one XBOX
            // config.
            foreach (SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> map in new[] {
                new SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>>(),
                new SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> { { SP, new List<InputDeviceConfig> { new InputDeviceConfig { deviceID = "XBOX" } } } } })
            {
                StringWriter text = new StringWriter();
                // The fields written after inputMappings get non-default values, so the asserts
                // below fail if reading the bindings swallowed them.
                xs.Serialize(text, new Global.SaveGameData { inputMappings = map, moonLevel = true, saveVersion = 1, moonJewls = 3 });
                Global.SaveGameData data = (Global.SaveGameData)xs.Deserialize(new StringReader(text.ToString()));
                Assert.Equal(map.Count, data.inputMappings.Count);
                Assert.Equal(map.Values.Sum(l => l.Count), data.inputMappings.Values.Sum(l => l.Count));
                Assert.True(data.moonLevel);
                Assert.Equal(1, data.saveVersion);
                Assert.Equal(3, data.moonJewls);
            }
        }
    }
}
