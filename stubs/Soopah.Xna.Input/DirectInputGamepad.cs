// Stands in for Soopah.Xna.Input.DirectInputGamepad (the DirectInput pad layer that
// XNADirectInput was built on): one joystick, read through MonoGame's Joystick and mapped to XNA
// buttons and sticks by the pad's ButtonSettings.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// One attached joystick and its state as of the last DirectInputGamepadManager.PollDevices.
    /// </summary>
    public class DirectInputGamepad
    {
        internal const int HatUp = 1, HatRight = 2, HatDown = 4, HatLeft = 8;

        /// <summary>
        /// Used while bSettings is null: buttons 0 to 9 are A, B, X, Y, LB, RB, Back, Start,
        /// LStick, RStick, axes 0 and 1 the left stick and axes 2 and 3 the right stick.
        /// </summary>
        internal static readonly ButtonSettings DefaultSettings = new ButtonSettings
        {
            AIndex = 0, BIndex = 1, XIndex = 2, YIndex = 3, LBIndex = 4, RBIndex = 5,
            BackIndex = 6, StartIndex = 7, LStickIndex = 8, RStickIndex = 9,
            HasLeftStick = true, HasRightStick = true, HasShoulders = true,
            Sticks =
            {
                new AnalogInput { Index = 0, XAxis = "0", YAxis = "1" },
                new AnalogInput { Index = 1, XAxis = "2", YAxis = "3" }
            }
        };

        /// <summary>
        /// DirectInput axis names in MonoGame's axis order; an axis may also be given by number.
        /// </summary>
        static readonly string[] AxisNames = { "X", "Y", "Z", "Rx", "Ry", "Rz", "Slider0", "Slider1" };

        /// <summary>
        /// The joystick's name as the system reports it.
        /// </summary>
        public string PadName { get; }
        public DirectInputThumbSticks ThumbSticks { get; } = new DirectInputThumbSticks();
        public DirectInputButtons Buttons { get; } = new DirectInputButtons();
        /// <summary>
        /// How raw buttons and axes map to the XNA pad; null uses DefaultSettings.
        /// </summary>
        public ButtonSettings bSettings;
        /// <summary>
        /// MonoGame's Joystick index of this pad.
        /// </summary>
        internal int JoystickIndex;

        internal DirectInputGamepad(string padName, int joystickIndex)
        {
            PadName = padName;
            JoystickIndex = joystickIndex;
        }

        /// <summary>
        /// Sets ThumbSticks and Buttons from raw joystick values: axes from -32768 to 32767,
        /// buttons by number, and hat as HatUp, HatRight, HatDown and HatLeft bits.
        /// </summary>
        internal void Read(int[] axes, ButtonState[] buttons, int hat)
        {
            ButtonSettings s = bSettings ?? DefaultSettings;
            ThumbSticks.Left = Vector2.Zero;
            ThumbSticks.Right = Vector2.Zero;
            ThumbSticks.Third = Vector2.Zero;
            foreach (AnalogInput stick in s.Sticks)
            {
                Vector2 v = new Vector2(Axis(axes, stick.XAxis), Axis(axes, stick.YAxis));
                if (stick.Index == 0 && s.HasLeftStick)
                {
                    ThumbSticks.Left = new Vector2(v.X, 0f - v.Y);
                }
                else if (stick.Index == 1 && s.HasRightStick)
                {
                    ThumbSticks.Right = new Vector2(v.X, 0f - v.Y);
                }
                else if (stick.Index == 2)
                {
                    ThumbSticks.Third = v;
                }
            }

            Buttons.OnButtons.Clear();
            Press(buttons, s.AIndex, Microsoft.Xna.Framework.Input.Buttons.A);
            Press(buttons, s.BIndex, Microsoft.Xna.Framework.Input.Buttons.B);
            Press(buttons, s.XIndex, Microsoft.Xna.Framework.Input.Buttons.X);
            Press(buttons, s.YIndex, Microsoft.Xna.Framework.Input.Buttons.Y);
            if (s.HasShoulders)
            {
                Press(buttons, s.LBIndex, Microsoft.Xna.Framework.Input.Buttons.LeftShoulder);
                Press(buttons, s.RBIndex, Microsoft.Xna.Framework.Input.Buttons.RightShoulder);
            }
            Press(buttons, s.BackIndex, Microsoft.Xna.Framework.Input.Buttons.Back);
            Press(buttons, s.StartIndex, Microsoft.Xna.Framework.Input.Buttons.Start);
            if (s.HasLeftStick)
            {
                Press(buttons, s.LStickIndex, Microsoft.Xna.Framework.Input.Buttons.LeftStick);
            }
            if (s.HasRightStick)
            {
                Press(buttons, s.RStickIndex, Microsoft.Xna.Framework.Input.Buttons.RightStick);
            }
            if ((hat & HatUp) != 0) Buttons.OnButtons.Add(Microsoft.Xna.Framework.Input.Buttons.DPadUp);
            if ((hat & HatRight) != 0) Buttons.OnButtons.Add(Microsoft.Xna.Framework.Input.Buttons.DPadRight);
            if ((hat & HatDown) != 0) Buttons.OnButtons.Add(Microsoft.Xna.Framework.Input.Buttons.DPadDown);
            if ((hat & HatLeft) != 0) Buttons.OnButtons.Add(Microsoft.Xna.Framework.Input.Buttons.DPadLeft);
        }

        /// <summary>
        /// The named axis from -1 to 1, or 0 when the name is unknown or the pad lacks the axis.
        /// </summary>
        static float Axis(int[] axes, string name)
        {
            int i = Array.FindIndex(AxisNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0 && !int.TryParse(name, out i))
            {
                return 0f;
            }
            return i >= 0 && i < axes.Length ? MathHelper.Clamp(axes[i] / 32767f, -1f, 1f) : 0f;
        }

        void Press(ButtonState[] buttons, int index, Microsoft.Xna.Framework.Input.Buttons button)
        {
            if (index >= 0 && index < buttons.Length && buttons[index] == ButtonState.Pressed)
            {
                Buttons.OnButtons.Add(button);
            }
        }
    }
}
