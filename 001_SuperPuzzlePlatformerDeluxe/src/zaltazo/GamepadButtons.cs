namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Slots of the 40-entry state that SPPInput.BuildGamepadState makes from a DirectInput pad:
    /// 0-3 the POV directions, 4-19 the two ends of the eight axes, 20-39 buttons 0-19.
    /// Unused shares slot 21, the one whose image numbered buttons are drawn with.
    /// </summary>
    public enum GamepadButtons
    {
        Pov1Down = 0,
        Pov1Left = 1,
        Pov1Right = 2,
        Pov1Up = 3,
        YAxisDown = 4,
        XAxisLeft = 5,
        XAxisRight = 6,
        YAxisUp = 7,
        ZAxisPlus = 8,
        ZAxisMinus = 9,
        RotationXPlus = 10,
        RotationXMinus = 11,
        RotationYPlus = 12,
        RotationYMinus = 13,
        RotationZPlus = 14,
        RotationZMinus = 15,
        Slider1Plus = 16,
        Slider1Minus = 17,
        Slider2Plus = 18,
        Slider2Minus = 19,
        Button0 = 20,
        Button1 = 21,
        Button2 = 22,
        Button3 = 23,
        Button4 = 24,
        Button5 = 25,
        Button6 = 26,
        Button7 = 27,
        Button8 = 28,
        Button9 = 29,
        Button10 = 30,
        Button11 = 31,
        Button12 = 32,
        Button13 = 33,
        Button14 = 34,
        Button15 = 35,
        Button16 = 36,
        Button17 = 37,
        Button18 = 38,
        Button19 = 39,
        Unused = 21
    }
}
