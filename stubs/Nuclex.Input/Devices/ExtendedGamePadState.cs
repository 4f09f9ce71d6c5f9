// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls.
using System;
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    /// <summary>
    /// A DirectInput-style reading: eight axes from -1 to 1 (positive Y is down), the first POV
    /// hat in hundredths of a degree clockwise from up (-1 when centred), and the buttons.
    /// </summary>
    public struct ExtendedGamePadState
    {
        public float X, Y, Z, RotationX, RotationY, RotationZ, Slider1, Slider2;
        public int Pov1;
        private ButtonState[] buttons;

        /// <summary>
        /// Axes in the order X, Y, Z, RotationX, RotationY, RotationZ, Slider1, Slider2; missing
        /// ones read 0.
        /// </summary>
        public ExtendedGamePadState(float[] axes, ButtonState[] buttons, int pov1)
        {
            float[] a = new float[8];
            Array.Copy(axes, a, Math.Min(axes.Length, 8));
            X = a[0]; Y = a[1]; Z = a[2];
            RotationX = a[3]; RotationY = a[4]; RotationZ = a[5];
            Slider1 = a[6]; Slider2 = a[7];
            this.buttons = buttons;
            Pov1 = pov1;
        }

        public ButtonState GetButton(int index)
        {
            if (buttons == null || index < 0 || index >= buttons.Length)
                return ButtonState.Released;
            return buttons[index];
        }
    }
}
