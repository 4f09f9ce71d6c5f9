namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// A generic (DirectInput) pad as SPPInput tracks it: its name, its slot, and the 40-slot
    /// states (see GamepadButtons) of this frame, the last frame and the one read for the next.
    /// A new pad starts with nothing pressed, so its first reading compares with that.
    /// </summary>
    public class CustomGamepad
    {
        public string name;
        public int deviceNumber;
        public int[] state = new int[40];
        public int[] prevState = new int[40];
        public int[] pendingState;
    }
}
