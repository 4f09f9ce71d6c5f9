namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// A generic (DirectInput) pad as SPPInput tracks it: its name, its slot, and the 40-slot
    /// states (see GamepadButtons) of this frame, the last frame and the one read for the next.
    /// </summary>
    public class CustomGamepad
    {
        public string guid;
        public int num;
        public int[] state;
        public int[] prevState;
        public int[] pendingState;
    }
}
