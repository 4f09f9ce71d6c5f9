using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// The factory bindings, one list of devices for every profile but Any. Player one in
    /// multiplayer shares the keyboard with player two: WASD and the left-hand keys against the
    /// arrows and the right-hand keys.
    /// </summary>
    public static class InputDefaults
    {
        /// <summary>
        /// The keyboard of name entry: letters type themselves, so only the arrows and Enter (the
        /// same Confirm as single player, which the entry's prompt shows) are bound.
        /// </summary>
        public static InputDeviceConfig kDefaultKeyboard = Keyboard(Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.None, Keys.None, Keys.None, Keys.Enter, Keys.Back, Keys.Escape, Keys.None);

        public static SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> defaultMappings = new SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>>
        {
            { SPPInputProfiles.SinglePlayer, new List<InputDeviceConfig> {
                Keyboard(Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Space, Keys.LeftControl, Keys.LeftAlt, Keys.Enter, Keys.Back, Keys.Escape, Keys.LeftShift),
                Xbox(0), Gamepad(0) } },
            { SPPInputProfiles.MPPlayer1, new List<InputDeviceConfig> {
                Keyboard(Keys.A, Keys.D, Keys.W, Keys.S, Keys.Space, Keys.LeftControl, Keys.LeftAlt, Keys.E, Keys.Tab, Keys.Escape, Keys.Q),
                Xbox(0), Gamepad(0) } },
            { SPPInputProfiles.MPPlayer2, new List<InputDeviceConfig> {
                Keyboard(Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.RightShift, Keys.RightControl, Keys.RightAlt, Keys.Enter, Keys.Back, Keys.Escape, Keys.None),
                Xbox(1), Gamepad(1) } },
            { SPPInputProfiles.HighscoreInput, new List<InputDeviceConfig> { kDefaultKeyboard } }
        };

        private static InputDeviceConfig Keyboard(Keys left, Keys right, Keys up, Keys down, Keys jump, Keys shoot, Keys altShoot, Keys confirm, Keys cancel, Keys start, Keys special)
        {
            return Config("Keyboard", 0, (int)left, (int)right, (int)up, (int)down, (int)jump, (int)shoot, (int)altShoot, (int)confirm, (int)cancel, (int)start, (int)special);
        }

        private static InputDeviceConfig Xbox(int pad)
        {
            return Config("XBOX", pad, (int)Buttons.DPadLeft, (int)Buttons.DPadRight, (int)Buttons.DPadUp, (int)Buttons.DPadDown, (int)Buttons.A, (int)Buttons.X, (int)Buttons.B, (int)Buttons.A, (int)Buttons.B, (int)Buttons.Start, (int)Buttons.Y);
        }

        private static InputDeviceConfig Gamepad(int pad)
        {
            return Config("Gamepad", pad, (int)GamepadButtons.Pov1Left, (int)GamepadButtons.Pov1Right, (int)GamepadButtons.Pov1Up, (int)GamepadButtons.Pov1Down,
                (int)GamepadButtons.Button0, (int)GamepadButtons.Button2, (int)GamepadButtons.Button1, (int)GamepadButtons.Button0, (int)GamepadButtons.Button1, (int)GamepadButtons.Button9, (int)GamepadButtons.Button3);
        }

        /// <summary>
        /// An action given Keys.None (0) is left unbound.
        /// </summary>
        private static InputDeviceConfig Config(string deviceID, int deviceNumber, params int[] buttons)
        {
            SPPKeys[] keys = { SPPKeys.Left, SPPKeys.Right, SPPKeys.Up, SPPKeys.Down, SPPKeys.Jump, SPPKeys.Shoot, SPPKeys.AltShoot, SPPKeys.Confirm, SPPKeys.Cancel, SPPKeys.Start, SPPKeys.Special };
            InputDeviceConfig config = new InputDeviceConfig { deviceID = deviceID, deviceNumber = deviceNumber };
            for (int i = 0; i < keys.Length; i++)
            {
                if (deviceID != "Keyboard" || buttons[i] != (int)Keys.None)
                    config.mappings[keys[i]] = buttons[i];
            }
            return config;
        }
    }
}
