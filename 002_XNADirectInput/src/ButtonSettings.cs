using System;
using System.Collections.Generic;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// Maps one kind of joystick to an XNA pad: which raw button is A, B and so on, and which axes
    /// make the sticks. Fields are in the order ButtonSettingsWriter writes them and
    /// ButtonSettingsReader reads them; XDI.LoadSettings reads them from XML files whose root is
    /// &lt;ButtonSettings&gt;.
    /// </summary>
    public class ButtonSettings
    {
        /// <summary>
        /// The setting's name; XDI.LoadGamePads gives it to pads whose PadName is the same.
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Raw button numbers (from 0) of the XNA buttons A to RightStick; a number the pad does
        /// not have (such as -1) leaves that button unmapped.
        /// </summary>
        public int AIndex;
        public int BIndex;
        public int XIndex;
        public int YIndex;
        public int LBIndex;
        public int RBIndex;
        public int BackIndex;
        public int StartIndex;
        public int LStickIndex;
        public int RStickIndex;
        /// <summary>
        /// Whether the pad has a left stick, a right stick and shoulder buttons; without one, its
        /// stick or buttons are not read.
        /// </summary>
        public bool HasLeftStick;
        public bool HasRightStick;
        public bool HasShoulders;
        public List<AnalogInput> Sticks = new List<AnalogInput>();
    }
}
