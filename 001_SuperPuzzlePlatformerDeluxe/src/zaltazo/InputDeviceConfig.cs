namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// One device's bindings for one profile: deviceID is "Keyboard", "XBOX", "Gamepad" (a
    /// generic pad by list position) or a generic pad's name; each action maps to a Keys, a
    /// Buttons or a GamepadButtons value by the kind of device. Saved with the game.
    /// </summary>
    public class InputDeviceConfig
    {
        public string deviceID;
        public int deviceNumber;
        public SerializableDictionary<SPPKeys, int> mappings = new SerializableDictionary<SPPKeys, int>();

        /// <summary>
        /// The key or button bound to the action, or -1 when it is unbound.
        /// </summary>
        public int GetMapping(SPPKeys key, SPPInputProfiles profile)
        {
            int button;
            if (mappings.TryGetValue(key, out button))
                return button;
            return -1;
        }
    }
}
