using System;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// Ties one stick of an XNA pad to two raw joystick axes. Fields are in the order
    /// AnalogInputWriter writes them and AnalogInputReader reads them.
    /// </summary>
    public class AnalogInput
    {
        /// <summary>
        /// Which stick this is: 0 = left, 1 = right, 2 = the third stick (read as the triggers).
        /// </summary>
        public int Index;
        /// <summary>
        /// The axis for X: X, Y, Z, Rx, Ry, Rz, Slider0, Slider1, or an axis number.
        /// </summary>
        public string XAxis = "";
        /// <summary>
        /// The axis for Y, named like XAxis.
        /// </summary>
        public string YAxis = "";
    }
}
