/*
 * Tracks keyboard, XInput pads and DirectInput gamepads each frame and answers whether a logical
 * game action (SPPKeys) was pressed, released or held for an input profile. Initialize must run
 * first: it builds the key-to-character table, creates the input manager, seeds every profile's
 * last device as keyboard, loads the button images and copies the default mappings. Update runs
 * once per frame. It polls devices, shifts current state into previous state, detects keyboard
 * any-key presses and records, per profile, which mapped device last produced a press. The Check
 * methods read the profile's device configs from mappings and turn the action into a raw key or
 * button code through InputDeviceConfig.GetMapping. They then compare the current and previous
 * frame states. All state is static and shared, including the scratch profiles list that the Check
 * methods reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using System.IO;
using Nuclex.Input;
using Nuclex.Input.Devices;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class SPPInput
    {
        /// <summary>
        /// Filled by Initialize with only the characters from KeyToChar that are strictly above
        /// space and below 127, so keys that KeyToChar maps to ' ' get no entry.
        /// </summary>
        public static Dictionary<Keys,char> keyToChar = new Dictionary<Keys,char>();

        /// <summary>
        /// Image returned by GetUIImageForDevice when a device's table has no entry for the
        /// requested code.
        /// </summary>
        private static Texture2D _defaultKey;
        /// <summary>
        /// Outer key is "XBOX", "Keyboard" or "Gamepad"; inner key is the raw integer code of a
        /// Buttons, Keys or GamepadButtons value.
        /// </summary>
        private static Dictionary<string, Dictionary<int, Texture2D>> _inputUIButtons = new Dictionary<string, Dictionary<int, Texture2D>>();

        /// <summary>
        /// Any device ID other than "XBOX" or "Keyboard", such as a DirectInput pad name, is folded
        /// into the "Gamepad" table. The outer indexer needs Initialize to have filled all three
        /// tables. For example, device "XBOX" with (int)Buttons.Y gives the Y image, while any
        /// unlisted code falls back to _defaultKey.
        /// </summary>
        public static Texture2D GetUIImageForDevice(string device, int key)
        {
            if (device != "XBOX" && device != "Keyboard")
                device = "Gamepad";
            if (_inputUIButtons[device].ContainsKey(key))
                return _inputUIButtons[device][key];
            else
                return _defaultKey;
        }

        /// <summary>
        /// Per profile, the list of device configs the Check methods search in order. Initialize
        /// replaces it with a deep copy of the defaults. The Check methods index mappings[prof]
        /// directly, so every profile they reach must have an entry.
        /// </summary>
        public static SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> mappings = new SerializableDictionary<SPPInputProfiles,List<InputDeviceConfig>>();
        /// <summary>
        /// Current and previous keyboard snapshots; press and release edges come from comparing the
        /// pair, so both must be advanced together once per frame.
        /// </summary>
        public static KeyboardState keyState, keyStatePrev;
        /// <summary>
        /// Four slots indexed by PlayerIndex 0 to 3. A new GamePadState reports no buttons down, so
        /// slots that Update never fills never produce presses.
        /// </summary>
        public static List<GamePadState> xboxState = new List<GamePadState>() { new GamePadState(), new GamePadState(), new GamePadState(), new GamePadState() };
        public static List<GamePadState> xboxStatePrev = new List<GamePadState>() { new GamePadState(), new GamePadState(), new GamePadState(), new GamePadState() };
        /// <summary>
        /// Per profile, the device that last produced a press; the Check methods restrict
        /// themselves to this device's ID unless the profile is Any.
        /// </summary>
        private static Dictionary<SPPInputProfiles, InputDeviceMapping> _lastInputDevices = new Dictionary<SPPInputProfiles, InputDeviceMapping>();

        /// <summary>
        /// DirectInput pads in the order UpdateGamepad first saw them, identified by name plus slot
        /// number; GetGamepad(int) indexes this list position.
        /// </summary>
        public static List<CustomGamepad> gamepads = new List<CustomGamepad>();
        public static InputManager input;
        /// <summary>
        /// Set after the first Update records which DirectInput slots had an attached device.
        /// </summary>
        private static bool initAttached = false;
        /// <summary>
        /// Filled only on the first Update; slots left false here are never polled by later
        /// Updates.
        /// </summary>
        private static bool[] attached = new bool[4];

        /// <summary>
        /// Keeps the stored device only while some config of the profile still has the same
        /// deviceID; deviceNumber is not compared. Otherwise HighscoreInput returns the
        /// SinglePlayer result without changing its own entry, and any other profile is reset to
        /// keyboard. A profile missing from mappings also counts as not found.
        /// </summary>
        public static InputDeviceMapping GetLastInputDevice(SPPInputProfiles profile)
        {
            bool found = false;
            if (mappings.ContainsKey(profile))
            {
                for (int i = 0; i < mappings[profile].Count; i++)
                {
                    if (_lastInputDevices.ContainsKey(profile) && mappings[profile][i].deviceID == _lastInputDevices[profile].deviceID)
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (!found && profile == SPPInputProfiles.HighscoreInput)
            {
                return GetLastInputDevice(SPPInputProfiles.SinglePlayer);
            }

            if (!found)
            {
                ForceKeyboardAsLastInput(profile);
            }

            return _lastInputDevices[profile];
        }

        /// <summary>
        /// Overwrites the profile's entry with a keyboard mapping; GetLastInputDevice uses this
        /// when the stored device no longer appears in the profile's configs.
        /// </summary>
        public static void ForceKeyboardAsLastInput(SPPInputProfiles profile)
        {
            _lastInputDevices[profile] = new InputDeviceMapping { deviceID = "Keyboard" };
        }

        /// <summary>
        /// Returns the raw code bound to an action on one exact device, matching both deviceID and
        /// deviceNumber, with the first match winning. It returns -1 for SPPKeys.None or when no
        /// config matches. The given profile is searched first, then SinglePlayer when the profile
        /// is HighscoreInput.
        /// </summary>
        public static int GetMapping(SPPKeys key, SPPInputProfiles profile, InputDeviceMapping device)
        {
            if (key == SPPKeys.None)
                return -1;

            List<SPPInputProfiles> profiles = new List<SPPInputProfiles>();

            profiles.Add(profile);

            // if highscore input, check single player as well for XBOX keys that wont show up otherwise
            if (profile == SPPInputProfiles.HighscoreInput)
            {
                profiles.Add(SPPInputProfiles.SinglePlayer);
            }

            foreach (SPPInputProfiles prof in profiles)
            {
                foreach (InputDeviceConfig config in mappings[prof])
                {
                    if (config.deviceID == device.deviceID && config.deviceNumber == device.deviceNumber)
                    {
                        // When HighscoreInput falls through to SinglePlayer, SinglePlayer's
                        // keyboard configs are skipped. Keyboard bindings for highscore entry then
                        // come only from HighscoreInput, while SinglePlayer still supplies pad
                        // bindings.
                        if (profile != SPPInputProfiles.HighscoreInput || prof != SPPInputProfiles.SinglePlayer || config.deviceID != "Keyboard")
                        {
                            return config.GetMapping(key, prof);
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Deep copy by an XML round trip through a memory stream, so the result shares no config
        /// objects with the argument. Only members that XmlSerializer writes survive the copy.
        /// </summary>
        public static SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> duplicateMappings(SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> map)
        {
            System.IO.Stream stream = new System.IO.MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>>));

            serializer.Serialize(stream, map);
            // Rewinds the stream after writing; without this Deserialize would start reading at
            // the end of the stream.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            return (SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>>)serializer.Deserialize(stream);
        }

        /// <summary>
        /// Letters come back upper case, and top-row and numpad digits give the same character: D5
        /// and NumPad5 both return '5'. The default ' ' marks a key with no character and is
        /// filtered out by Initialize.
        /// </summary>
        private static char KeyToChar(Keys key)
        {
            switch (key)
            {
                case Keys.A:
                    return 'A';
                case Keys.B:
                    return 'B';
                case Keys.C:
                    return 'C';
                case Keys.D:
                    return 'D';
                case Keys.E:
                    return 'E';
                case Keys.F:
                    return 'F';
                case Keys.G:
                    return 'G';
                case Keys.H:
                    return 'H';
                case Keys.I:
                    return 'I';
                case Keys.J:
                    return 'J';
                case Keys.K:
                    return 'K';
                case Keys.L:
                    return 'L';
                case Keys.M:
                    return 'M';
                case Keys.N:
                    return 'N';
                case Keys.O:
                    return 'O';
                case Keys.P:
                    return 'P';
                case Keys.Q:
                    return 'Q';
                case Keys.R:
                    return 'R';
                case Keys.S:
                    return 'S';
                case Keys.T:
                    return 'T';
                case Keys.U:
                    return 'U';
                case Keys.V:
                    return 'V';
                case Keys.W:
                    return 'W';
                case Keys.X:
                    return 'X';
                case Keys.Y:
                    return 'Y';
                case Keys.Z:
                    return 'Z';
                case Keys.D0:
                    return '0';
                case Keys.D1:
                    return '1';
                case Keys.D2:
                    return '2';
                case Keys.D3:
                    return '3';
                case Keys.D4:
                    return '4';
                case Keys.D5:
                    return '5';
                case Keys.D6:
                    return '6';
                case Keys.D7:
                    return '7';
                case Keys.D8:
                    return '8';
                case Keys.D9:
                    return '9';
                case Keys.OemBackslash:
                    return '\\';
                case Keys.OemCloseBrackets:
                    return ']';
                case Keys.OemComma:
                    return ',';
                case Keys.OemMinus:
                    return '-';
                case Keys.OemOpenBrackets:
                    return '[';
                case Keys.OemPeriod:
                    return '.';
                case Keys.OemPipe:
                    return '|';
                case Keys.OemPlus:
                    return '+';
                case Keys.OemQuestion:
                    return '?';
                case Keys.OemQuotes:
                    return '"';
                case Keys.OemSemicolon:
                    return ';';
                case Keys.OemTilde:
                    return '~';
                case Keys.NumPad0:
                    return '0';
                case Keys.NumPad1:
                    return '1';
                case Keys.NumPad2:
                    return '2';
                case Keys.NumPad3:
                    return '3';
                case Keys.NumPad4:
                    return '4';
                case Keys.NumPad5:
                    return '5';
                case Keys.NumPad6:
                    return '6';
                case Keys.NumPad7:
                    return '7';
                case Keys.NumPad8:
                    return '8';
                case Keys.NumPad9:
                    return '9';
                default:
                    return ' ';
            }
        }

        /// <summary>
        /// Matches an existing entry by name and slot number and replaces only its pendingState.
        /// Update promotes pendingState to state for all pads afterwards, so every pad advances in
        /// the same step. An unknown pad is appended with no state yet.
        /// </summary>
        public static void UpdateGamepad(IGamePad pad, int num)
        {
            for (int i = 0; i < gamepads.Count; i++)
            {
                // this pad already exists, so just update it
                if (gamepads[i].name == pad.Name && gamepads[i].deviceNumber == num)
                {
                    gamepads[i].pendingState = BuildGamepadState(pad.GetExtendedState());
                    return;
                }
            }

            // this pad is not in the list, so add it
            gamepads.Add(new CustomGamepad { pendingState = BuildGamepadState(pad.GetExtendedState()), name = pad.Name, deviceNumber = num });
        }

        /// <summary>
        /// Packs a DirectInput reading into 40 flags of 0 or 1. Slots 0 to 3 are POV hat bands, 4
        /// to 19 are axis directions and 20 to 39 are buttons 0 to 19. Higher-numbered buttons are
        /// not recorded.
        /// </summary>
        public static int[] BuildGamepadState(ExtendedGamePadState state)
        {
            int[] ret = new int[40];

            // POV values are in hundredths of a degree and the bands overlap, so a diagonal sets
            // two slots. Pov1 = 13500 sets slot 0 (10000 to 26000) and slot 2 (1000 to 17000). A
            // negative value, the centred hat, sets none of the four.
            ret [0] = (state.Pov1 > 10000 && state.Pov1 < 26000) ? 1 : 0;
            ret[1] = (state.Pov1 > 19000 && state.Pov1 < 32500) ? 1 : 0;
            ret[2] = (state.Pov1 > 1000 && state.Pov1 < 17000) ? 1 : 0;
            ret[3] = ((state.Pov1 > 28000 && state.Pov1 < 36000) || (state.Pov1 < 8000 && state.Pov1 >= 0)) ? 1 : 0;
            // Each axis direction counts only past 0.7 in magnitude. X = -0.8 sets slot 5, while X
            // = 0.5 sets neither slot 5 nor slot 6.
            ret[4] = state.Y > 0.7 ? 1 : 0;
            ret[5] = state.X < -0.7 ? 1 : 0;
            ret[6] = state.X > 0.7 ? 1 : 0;
            ret[7] = state.Y < -0.7 ? 1 : 0;
            ret[8] = state.Z > 0.7 ? 1 : 0;
            ret[9] = state.Z < -0.7 ? 1 : 0;
            ret[10] = state.RotationX > 0.7 ? 1 : 0;
            ret[11] = state.RotationX < -0.7 ? 1 : 0;
            ret[12] = state.RotationY > 0.7 ? 1 : 0;
            ret[13] = state.RotationY < -0.7 ? 1 : 0;
            ret[14] = state.RotationZ > 0.7 ? 1 : 0;
            ret[15] = state.RotationZ < -0.7 ? 1 : 0;
            ret[16] = state.Slider1 > 0.7 ? 1 : 0;
            ret[17] = state.Slider1 < -0.7 ? 1 : 0;
            ret[18] = state.Slider2 > 0.7 ? 1 : 0;
            ret[19] = state.Slider2 < -0.7 ? 1 : 0;

            for (int i = 0; i < 20; i++)
            {
                ret[20 + i] = state.GetButton(i) > 0 ? 1 : 0;
            }

            return ret;
        }

        /// <summary>
        /// Must run before Update or any Check call, and after Main.content can load textures.
        /// Seeding _lastInputDevices here lets the Check methods index it for every profile except
        /// Any.
        /// </summary>
        public static void Initialize()
        {
            char character;
            foreach (Keys key in keys)
            {
                character = KeyToChar(key);
                // Drops the ' ' default and anything non-printable, so only visible ASCII
                // characters enter keyToChar.
                if (character > ' ' && character < 127)
                    keyToChar[key] = character;
            }

            input = new InputManager();

            // Any is never seeded; the Check methods never look it up because they use "" for the
            // Any profile.
            _lastInputDevices[SPPInputProfiles.SinglePlayer] = new InputDeviceMapping { deviceID = "Keyboard" };
            _lastInputDevices[SPPInputProfiles.MPPlayer1] = new InputDeviceMapping { deviceID = "Keyboard" };
            _lastInputDevices[SPPInputProfiles.MPPlayer2] = new InputDeviceMapping { deviceID = "Keyboard" };
            _lastInputDevices[SPPInputProfiles.HighscoreInput] = new InputDeviceMapping { deviceID = "Keyboard" };

            _defaultKey = Main.content.Load<Texture2D>("Menus/InputUI/New");

            // Keyed by Buttons flag values; BigButton reuses the A image.
            _inputUIButtons["XBOX"] = new Dictionary<int, Texture2D>
            {
                { (int)Buttons.A, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/AButtonPad") },
                { (int)Buttons.B, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/BButtonPad") },
                { (int)Buttons.Back, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/BackButton") },
                { (int)Buttons.BigButton, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/AButtonPad") },
                { (int)Buttons.DPadDown, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/DpadDown") },
                { (int)Buttons.DPadLeft, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/DpadLeft") },
                { (int)Buttons.DPadRight, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/DpadRight") },
                { (int)Buttons.DPadUp, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/DpadUp") },
                { (int)Buttons.LeftShoulder, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LButton") },
                { (int)Buttons.LeftStick, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftStick") },
                { (int)Buttons.LeftThumbstickDown, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftStickDown") },
                { (int)Buttons.LeftThumbstickLeft, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftStickLeft") },
                { (int)Buttons.LeftThumbstickRight, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftStickRight") },
                { (int)Buttons.LeftThumbstickUp, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftStickUp") },
                { (int)Buttons.LeftTrigger, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/LeftTrigger") },
                { (int)Buttons.RightShoulder, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RButton") },
                { (int)Buttons.RightStick, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightStick") },
                { (int)Buttons.RightThumbstickDown, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightStickDown") },
                { (int)Buttons.RightThumbstickLeft, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightStickLeft") },
                { (int)Buttons.RightThumbstickRight, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightStickRight") },
                { (int)Buttons.RightThumbstickUp, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightStickUp") },
                { (int)Buttons.RightTrigger, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/RightTrigger") },
                { (int)Buttons.Start, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/StartButton") },
                { (int)Buttons.X, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/XButton") },
                { (int)Buttons.Y, Main.content.Load<Texture2D>("Menus/InputUI/Xbox/YButtonPad") }
            };
            // Only Keys.A gets the blank key image, so other letter and digit keys fall back to
            // _defaultKey in GetUIImageForDevice.
            _inputUIButtons["Keyboard"] = new Dictionary<int, Texture2D>
            {
                { (int)Keys.A, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/BlankKey") },
                { (int)Keys.Escape, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/EscButton") },
                { (int)Keys.LeftAlt, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/AltKey") },
                { (int)Keys.LeftControl, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/CtrlButton") },
                { (int)Keys.Down, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/DownArrow") },
                { (int)Keys.Enter, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/EnterKey") },
                { (int)Keys.Left, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/LeftArrow") },
                { (int)Keys.Right, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/RightArrow") },
                { (int)Keys.RightAlt, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/AltKey") },
                { (int)Keys.RightControl, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/CtrlButton") },
                { (int)Keys.RightShift, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/ShftKey") },
                { (int)Keys.Space, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/SpcKey") },
                { (int)Keys.Up, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/UpArrow") },
                { (int)Keys.LeftShift, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/ShftKey") },
                { (int)Keys.Back, Main.content.Load<Texture2D>("Menus/InputUI/Keyboard/BackKey") }
            };
            // Covers the unused slot, the four POV directions and the four left-stick directions;
            // numbered buttons and other axes fall back to _defaultKey.
            _inputUIButtons["Gamepad"] = new Dictionary<int, Texture2D>
            {
                { (int)GamepadButtons.Unused, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/BlankButton") },
                { (int)GamepadButtons.Pov1Down, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/DpadDown") },
                { (int)GamepadButtons.Pov1Left, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/DpadLeft") },
                { (int)GamepadButtons.Pov1Right, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/DpadRight") },
                { (int)GamepadButtons.Pov1Up, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/DpadUp") },
                { (int)GamepadButtons.YAxisDown, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/LeftStickDown") },
                { (int)GamepadButtons.XAxisLeft, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/LeftStickLeft") },
                { (int)GamepadButtons.XAxisRight, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/LeftStickRight") },
                { (int)GamepadButtons.YAxisUp, Main.content.Load<Texture2D>("Menus/InputUI/Gamepad/LeftStickUp") }
            };

            // Works on a copy so that editing mappings leaves InputDefaults.defaultMappings
            // unchanged.
            mappings = duplicateMappings(InputDefaults.defaultMappings);
        }

        /// <summary>
        /// The order of steps matters. Devices are polled first, then DirectInput pads are promoted
        /// to their new state, then the keyboard is sampled. Last-device tracking comes at the end
        /// because it reads the edges that these states produce.
        /// </summary>
        public static void Update()
        {
            // Any exception from the input manager is swallowed, so this frame continues with
            // whatever device state the manager still holds.
            try
            {
                input.Update();
            }
            catch (Exception e)
            { }

            // Only slots whose device is the XNA pad type feed xboxState, and the type is compared
            // by its full name string.
            for (int i=0; i<4; i++)
            {
                if (input.GetGamePad(((PlayerIndex)i)).GetType().FullName == "Nuclex.Input.Devices.XnaGamePad")
                {
                    xboxStatePrev[i] = xboxState[i];
                    xboxState[i] = input.GetGamePad(((PlayerIndex)i)).GetState();
                }
            }

            // Runs once; a DirectInput slot is polled only if its device was attached at this
            // first frame.
            if (!initAttached)
            {
                // on first run of update, set initial attachment status for each device just to ignore those for menu input descriptions
                for (int i = 0; i < 4; i++)
                {
                    // Extended indices 4 to 7 are read as DirectInput slots 0 to 3, and
                    // attached[i] records slot i.
                    if (input.GetGamePad((ExtendedPlayerIndex)(i + 4)).GetType().FullName == "Nuclex.Input.Devices.DirectInputGamePad")
                    {
                        IGamePad pad = input.GetGamePad((ExtendedPlayerIndex)(i + 4));

                        if (pad.IsAttached)
                        {
                            attached[i] = true;
                        }
                    }
                }

                initAttached = true;
            }

            // update direct input devices
            for (int i = 0; i < 4; i++)
            {
                if (input.GetGamePad((ExtendedPlayerIndex)(i + 4)).GetType().FullName == "Nuclex.Input.Devices.DirectInputGamePad")
                {
                    IGamePad pad = input.GetGamePad((ExtendedPlayerIndex)(i + 4));

                    // Devices whose name contains "Webcam" are never registered as gamepads.
                    if (attached[i] && !pad.Name.Contains("Webcam"))
                    {
                        // The slot number i becomes the pad's deviceNumber, so configs must use 0
                        // to 3 to match it by name.
                        UpdateGamepad(input.GetGamePad((ExtendedPlayerIndex)(i + 4)), i);
                    }
                }
            }

            // A pad not updated this frame gets its old pendingState again, so state equals
            // prevState. That pad reports no press or release edges, but a held button still
            // counts as down.
            for (int i = 0; i < gamepads.Count; i++)
            {
                gamepads[i].prevState = gamepads[i].state;
                gamepads[i].state = gamepads[i].pendingState;
            }

            keyStatePrev = keyState;
            keyState = Keyboard.GetState();

            // keyboardPress is true when the number of held keys changes to a nonzero count. Going
            // from 0 to 1 key sets it, holding that key keeps the count at 1 and clears it, and
            // adding a second key sets it again. Releasing down to 1 of 2 keys also sets it.
            keyboardPress = false;
            int numPressed = keyState.GetPressedKeys().Count();
            if (numPressed != lastKeyCount && numPressed != 0)
            {
                keyboardPress = true;
            }
            lastKeyCount = numPressed;

            // Must follow the state updates above because it tests this frame's press edges.
            UpdateLastInputDeviceStatus();
        }

        /// <summary>
        /// For each profile except Any, the first config whose device reports an AnyKey press this
        /// frame becomes that profile's last device. The device ID is passed explicitly, so the
        /// profile's current last device does not limit which configs are checked.
        /// </summary>
        public static void UpdateLastInputDeviceStatus()
        {
            bool done = false;

            foreach (SPPInputProfiles profile in inputProfiles)
            {
                if (profile != SPPInputProfiles.Any)
                {
                    foreach (InputDeviceConfig inputConfig in mappings[profile])
                    {
                        if (CheckPressed(SPPKeys.AnyKey, profile, inputConfig.deviceID))
                        {
                                _lastInputDevices[profile] = new InputDeviceMapping { deviceID = inputConfig.deviceID, deviceNumber = inputConfig.deviceNumber };

                                // if single player, also set highscore input to support entering names with gamepad
                                if (profile == SPPInputProfiles.SinglePlayer && inputConfig.deviceID != "Keyboard")
                                {
                                    _lastInputDevices[SPPInputProfiles.HighscoreInput] = _lastInputDevices[profile];
                                }
                            done = true;
                            break;
                        }
                        if (done)
                            break;
                    }
                    // Reset per profile so that one profile's hit does not stop the next profile's
                    // search.
                    done = false;
                }
            }
        }

        public static void Terminate()
        {
        }

        /// <summary>
        /// Display labels for actions; SPPKeys.None and any unlisted value give "".
        /// </summary>
        public static string GetKeyName(SPPKeys key)
        {
            switch (key)
            {
                case SPPKeys.Left:
                    return "LEFT";
                case SPPKeys.Right:
                    return "RIGHT";
                case SPPKeys.Up:
                    return "UP";
                case SPPKeys.Down:
                    return "DOWN";
                case SPPKeys.Jump:
                    return "JUMP";
                case SPPKeys.Shoot:
                    return "FIRE";
                case SPPKeys.AltShoot:
                    return "ALTERNATE FIRE";
                case SPPKeys.Confirm:
                    return "SELECT";
                case SPPKeys.Cancel:
                    return "BACK / CANCEL";
                case SPPKeys.Start:
                    return "PAUSE";
                case SPPKeys.Special:
                    return "SPECIAL";
                case SPPKeys.AnyKey:
                    return "ANY KEY";
                default:
                    return "";
            }
        }

        public static void resetDefaults()
        {
        }

        /// <summary>
        /// Scratch list cleared and refilled at the start of every CheckPressed, CheckReleased and
        /// CheckDown call, so its contents are only meaningful during one call.
        /// </summary>
        public static List<SPPInputProfiles> profiles = new List<SPPInputProfiles>();
        /// <summary>
        /// Every SPPInputProfiles value including Any; callers that expand Any skip that value
        /// themselves.
        /// </summary>
        public static Array inputProfiles = System.Enum.GetValues(typeof(SPPInputProfiles));

        /// <summary>
        /// True on the frame an action's bound input goes from up to down. An empty device means
        /// the profile's last device, or every device when the profile is Any.
        /// </summary>
        public static bool CheckPressed(SPPKeys key, SPPInputProfiles profile = SPPInputProfiles.SinglePlayer, string device = "")
        {
            if (device == "" && profile != SPPInputProfiles.Any)
                device = _lastInputDevices[profile].deviceID;

            // Escape counts as Cancel or Start only when device is still "", which happens only
            // for profile Any with no device given.
            if (key == SPPKeys.Cancel || key == SPPKeys.Start)
            {
                if (keyPressed(Keys.Escape) && device == "")
                {
                    return true;
                }
            }

            // With AnyKey, keyboard configs use keyboardPress, and pad configs report an edge on
            // any of their buttons whatever code GetMapping returns.
            bool any = key == SPPKeys.AnyKey;

            profiles.Clear();
            if (profile == SPPInputProfiles.Any)
            {
                foreach (SPPInputProfiles prof in inputProfiles)
                {
                    if (prof != SPPInputProfiles.Any)
                        profiles.Add(prof);
                }
            }
            else
            {
                profiles.Add(profile);
            }

            // if highscore input, check single player as well for XBOX keys that wont show up otherwise
            if (profile == SPPInputProfiles.HighscoreInput)
            {
                profiles.Add(SPPInputProfiles.SinglePlayer);
            }

            foreach (SPPInputProfiles prof in profiles)
            {
                List<InputDeviceConfig> configs = mappings[prof];

                for (int i = 0; i < configs.Count; i++)
                {
                    // Configs whose deviceID differs from the chosen device are skipped; "" lets
                    // every config through.
                    if (device == "" || configs[i].deviceID == device)
                    {
                        if (profile != SPPInputProfiles.HighscoreInput || prof != SPPInputProfiles.SinglePlayer || configs[i].deviceID != "Keyboard")
                        {
                            // The HighscoreInput profile contributes only its keyboard configs.
                            // With device "XBOX", HighscoreInput's XBOX configs are skipped here
                            // while SinglePlayer's XBOX configs pass both tests.
                            if (prof != SPPInputProfiles.HighscoreInput || configs[i].deviceID == "Keyboard")
                            {
                                // Any deviceID other than "Keyboard" or "XBOX" is treated as a
                                // DirectInput pad, found by name or, for "Gamepad", by list
                                // position.
                                if (configs[i].deviceID == "Keyboard") 
                                {
                                    if (keyPressed((Keys)configs[i].GetMapping(key, prof), any))
                                    {
                                        return true;
                                    }
                                }
                                else if (configs[i].deviceID == "XBOX") 
                                {
                                    if (xboxPressed((Buttons)configs[i].GetMapping(key, prof), configs[i].deviceNumber, any))
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    if (gamepadPressed((GamepadButtons)configs[i].GetMapping(key, prof), configs[i].deviceID, configs[i].deviceNumber, any))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike CheckPressed, this takes no device: it checks the profile's last device, or with
        /// profile Any every device, and has no Escape or AnyKey handling.
        /// </summary>
        public static bool CheckReleased(SPPKeys key, SPPInputProfiles profile = SPPInputProfiles.SinglePlayer)
        {
            // An empty device for profile Any means every device's configs are checked.
            string device = profile == SPPInputProfiles.Any ? "" : _lastInputDevices[profile].deviceID;

            profiles.Clear();
            if (profile == SPPInputProfiles.Any)
            {
                foreach (SPPInputProfiles prof in inputProfiles)
                {
                    if (prof != SPPInputProfiles.Any)
                        profiles.Add(prof);
                }
            }
            else
            {
                profiles.Add(profile);
            }

            // if highscore input, check single player as well for XBOX keys that wont show up otherwise
            if (profile == SPPInputProfiles.HighscoreInput)
            {
                profiles.Add(SPPInputProfiles.SinglePlayer);
            }

            foreach (SPPInputProfiles prof in profiles)
            {
                List<InputDeviceConfig> configs = mappings[prof];

                for (int i = 0; i < configs.Count; i++)
                {
                    if (device == "" || configs[i].deviceID == device)
                    {
                        // There is no keyboard-only filter for the HighscoreInput profile here, so
                        // its own pad configs are checked as well as SinglePlayer's.
                        if (profile != SPPInputProfiles.HighscoreInput || prof != SPPInputProfiles.SinglePlayer || configs[i].deviceID != "Keyboard")
                        {
                            if (configs[i].deviceID == "Keyboard")
                            {
                                if (keyReleased((Keys)configs[i].GetMapping(key, prof)))
                                {
                                    return true;
                                }
                            }
                            else if (configs[i].deviceID == "XBOX")
                            {
                                if (xboxReleased((Buttons)configs[i].GetMapping(key, prof), configs[i].deviceNumber))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (gamepadReleased((GamepadButtons)configs[i].GetMapping(key, prof), configs[i].deviceID, configs[i].deviceNumber))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reports the held state, so it stays true every frame while the bound input is down.
        /// Config selection is the same as in CheckReleased.
        /// </summary>
        public static bool CheckDown(SPPKeys key, SPPInputProfiles profile = SPPInputProfiles.SinglePlayer)
        {
            string device = profile == SPPInputProfiles.Any ? "" : _lastInputDevices[profile].deviceID;

            profiles.Clear();
            if (profile == SPPInputProfiles.Any)
            {
                foreach (SPPInputProfiles prof in inputProfiles)
                {
                    if (prof != SPPInputProfiles.Any)
                        profiles.Add(prof);
                }
            }
            else
            {
                profiles.Add(profile);
            }

            // if highscore input, check single player as well for XBOX keys that wont show up otherwise
            if (profile == SPPInputProfiles.HighscoreInput)
            {
                profiles.Add(SPPInputProfiles.SinglePlayer);
            }

            foreach (SPPInputProfiles prof in profiles)
            {
                List<InputDeviceConfig> configs = mappings[prof];

                for (int i = 0; i < configs.Count; i++)
                {
                    if (device == "" || configs[i].deviceID == device)
                    {
                        if (profile != SPPInputProfiles.HighscoreInput || prof != SPPInputProfiles.SinglePlayer || configs[i].deviceID != "Keyboard")
                        {
                            if (configs[i].deviceID == "Keyboard")
                            {
                                if (keyDown((Keys)configs[i].GetMapping(key, prof)))
                                {
                                    return true;
                                }
                            }
                            else if (configs[i].deviceID == "XBOX")
                            {
                                if (xboxDown((Buttons)configs[i].GetMapping(key, prof), configs[i].deviceNumber))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (gamepadDown((GamepadButtons)configs[i].GetMapping(key, prof), configs[i].deviceID, configs[i].deviceNumber))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests only for a new Escape press, whatever the profile or mappings.
        /// </summary>
        public static bool CheckGlobalCancel()
        {
            if (keyPressed(Keys.Escape))
                return true;
            return false;
        }

        /// <summary>
        /// Enum.GetValues returns values sorted by magnitude, and that order decides which input
        /// wins when getKeyboardKey, getXBOXButton or getGamepadButton find several pressed at
        /// once.
        /// </summary>
        public static Array keys = Enum.GetValues(typeof(Keys));
        public static Array xboxButtons = Enum.GetValues(typeof(Buttons));
        public static Array gamepadButtons = Enum.GetValues(typeof(GamepadButtons));

        /// <summary>
        /// Returns the first newly pressed raw input as a device, number and code, or null if
        /// nothing was pressed this frame. With no device given, XBOX pads are searched before
        /// DirectInput pads.
        /// </summary>
        public static InputDeviceMapping getDeviceButton(InputDeviceMapping device, bool keyboard)
        {
            if (!keyboard)
            {
                if (device == null)
                {
                    InputDeviceMapping button = getXBOXButton();
                    if (button != null)
                        return button;
                    button = getGamepadButton("", -1);
                    if (button != null)
                        return button;

                    return null;
                }
                if (device.deviceID == "XBOX")
                    return getXBOXButton(device.deviceNumber);
                
                return getGamepadButton(device.deviceID, device.deviceNumber);
            }
            else
            {
                return getKeyboardKey();
            }
        }

        /// <summary>
        /// The outer loop runs over buttons and the inner loop over pads. The lowest-valued pressed
        /// button wins even if another pad pressed something first in slot order. A num of -1
        /// searches all four slots.
        /// </summary>
        public static InputDeviceMapping getXBOXButton(int num = -1)
        {
            foreach (Buttons button in xboxButtons)
            {
                if (num == -1)
                {
                    for (int i = 0; i < xboxState.Count; i++)
                    {
                        if (xboxPressed(button, i, false))
                        {
                            return new InputDeviceMapping { deviceID = "XBOX", deviceNumber = i, button = (int)button };
                        }
                    }
                }
                else
                {
                    if (xboxPressed(button, num, false))
                    {
                        return new InputDeviceMapping { deviceID = "XBOX", deviceNumber = num, button = (int)button };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An empty deviceID searches every known pad in list order, reporting each pad's own name
        /// and slot number.
        /// </summary>
        public static InputDeviceMapping getGamepadButton(string deviceID, int num)
        {
            foreach (GamepadButtons button in gamepadButtons)
            {
                if (deviceID == "")
                {
                    for (int i = 0; i < gamepads.Count; i++)
                    {
                        if (gamepadPressed(button, gamepads[i].name, gamepads[i].deviceNumber, false))
                        {
                            return new InputDeviceMapping { deviceID = gamepads[i].name, deviceNumber = gamepads[i].deviceNumber, button = (int)button };
                        }
                    }
                }
                else
                {
                    if (gamepadPressed(button, deviceID, num, false))
                    {
                        return new InputDeviceMapping { deviceID = deviceID, deviceNumber = num, button = (int)button };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Back and Escape are never returned, so they cannot be captured here; the first newly
        /// pressed key in enum order wins.
        /// </summary>
        public static InputDeviceMapping getKeyboardKey()
        {
            foreach (Keys key in keys)
            {
                switch (key)
                {
                    case Keys.Back:
                        break;
                    case Keys.Escape:
                        break;
                    default:
                        if (keyPressed(key))
                        {
                            return new InputDeviceMapping { deviceID = "Keyboard", deviceNumber = 0, button = (int)key };
                        }
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// With any set, a keyboardPress frame returns true whatever key is passed.
        /// </summary>
        public static bool keyPressed(Keys key, bool any = false)
        {
            if (any && keyboardPress)
                return true;
            if (keyState.IsKeyDown(key) && !keyStatePrev.IsKeyDown(key))
                return true;
            return false;
        }

        public static bool keyReleased(Keys key)
        {
            if (!keyState.IsKeyDown(key) && keyStatePrev.IsKeyDown(key))
                return true;
            return false;
        }

        public static bool keyDown(Keys key)
        {
            if (keyState.IsKeyDown(key))
                return true;
            return false;
        }

        /// <summary>
        /// Both are written only by Update; lastKeyCount carries the held-key count between frames
        /// for the keyboardPress test.
        /// </summary>
        public static bool keyboardPress = false;
        public static int lastKeyCount = 0;

        /// <summary>
        /// pad indexes the four-entry xboxState lists, so it must be 0 to 3. With any set, an edge
        /// on any button returns true and the button argument is ignored.
        /// </summary>
        public static bool xboxPressed(Buttons button, int pad, bool any)
        {
            if (any)
            {
                foreach (Buttons b in xboxButtons)
                {
                    if (xboxState[pad].IsButtonDown(b))
                    {
                        if (!xboxStatePrev[pad].IsButtonDown(b))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                if (xboxState[pad].IsButtonDown(button))
                {
                    if (!xboxStatePrev[pad].IsButtonDown(button))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public static bool xboxReleased(Buttons button, int pad)
        {
            if (!xboxState[pad].IsButtonDown(button))
            {
                if (xboxStatePrev[pad].IsButtonDown(button))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool xboxDown(Buttons button, int pad)
        {
            if (xboxState[pad].IsButtonDown(button))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds a pad by the same name and slot pair that UpdateGamepad uses; returns null if none
        /// matches.
        /// </summary>
        public static CustomGamepad GetGamepad(string deviceID, int deviceNum)
        {
            foreach (CustomGamepad gp in gamepads)
            {
                if (gp.name == deviceID && gp.deviceNumber == deviceNum)
                    return gp;
            }

            return null;
        }

        /// <summary>
        /// Indexes by list position, not slot number. If the only pad found sits in slot 2,
        /// GetGamepad(0) returns it.
        /// </summary>
        public static CustomGamepad GetGamepad(int deviceNum)
        {
            if (deviceNum < 0 || deviceNum >= gamepads.Count)
                return null;
            return gamepads[deviceNum];
        }

        /// <summary>
        /// The button's integer code indexes the 40-slot arrays from BuildGamepadState. "Gamepad"
        /// selects a pad by list position, and any other ID selects by name and slot. With any set,
        /// every GamepadButtons code is tested for a 0-to-1 edge.
        /// </summary>
        public static bool gamepadPressed(GamepadButtons button, string deviceID, int deviceNum, bool any)
        {
            CustomGamepad gp = null;

            if (deviceID == "Gamepad")
            {
                gp = GetGamepad(deviceNum);
            }
            else
            {
                gp = GetGamepad(deviceID, deviceNum);
            }

            // A pad that Update has not yet advanced reports nothing.
            if (gp == null || gp.state == null)
                return false;

            if (any)
            {
                foreach (GamepadButtons b in gamepadButtons)
                {
                    if (gp.state[(int)b] == 1)
                    {
                        if (gp.prevState[(int)b] == 0)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                if (gp.state[(int)button] == 1)
                {
                    if (gp.prevState[(int)button] == 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// True when a slot went from 1 last frame to 0 this frame; pad lookup matches
        /// gamepadPressed.
        /// </summary>
        public static bool gamepadReleased(GamepadButtons button, string deviceID, int deviceNum)
        {
            CustomGamepad gp = null;

            if (deviceID == "Gamepad")
            {
                gp = GetGamepad(deviceNum);
            }
            else
            {
                gp = GetGamepad(deviceID, deviceNum);
            }

            if (gp == null || gp.state == null)
                return false;

            if (gp.state[(int)button] == 0)
            {
                if (gp.prevState[(int)button] == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads only the current state; a missing pad reports false.
        /// </summary>
        public static bool gamepadDown(GamepadButtons button, string deviceID, int deviceNum)
        {
            CustomGamepad gp = null;

            if (deviceID == "Gamepad")
            {
                gp = GetGamepad(deviceNum);
            }
            else
            {
                gp = GetGamepad(deviceID, deviceNum);
            }

            if (gp == null || gp.state == null)
                return false;

            if (gp.state[(int)button] == 1)
            {
                return true;
            }

            return false;
        }
    }
}
