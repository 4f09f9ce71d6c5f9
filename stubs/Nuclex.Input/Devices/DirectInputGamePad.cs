// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls,
// handing on to MonoGame's Joystick.
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    /// <summary>
    /// A generic joystick, read through MonoGame's Joystick and turned into an extended state.
    /// </summary>
    public sealed class DirectInputGamePad : IGamePad
    {
        public readonly int Index;
        private JoystickState state;

        public DirectInputGamePad(int index)
        {
            Index = index;
        }

        public string Name
        {
            get { return Joystick.GetCapabilities(Index).DisplayName ?? ""; }
        }

        public bool IsAttached
        {
            get { return state.IsConnected; }
        }

        public void Update()
        {
            state = Joystick.GetState(Index);
        }

        public GamePadState GetState()
        {
            return new GamePadState();
        }

        public ExtendedGamePadState GetExtendedState()
        {
            if (!state.IsConnected)
                return new ExtendedGamePadState(new float[0], null, -1);
            float[] axes = new float[state.Axes.Length];
            for (int i = 0; i < axes.Length; i++)
                axes[i] = System.Math.Clamp(state.Axes[i] / 32767f, -1f, 1f);

            int pov = -1;
            if (state.Hats.Length > 0)
                pov = Pov(state.Hats[0]);
            return new ExtendedGamePadState(axes, state.Buttons, pov);
        }

        /// <summary>
        /// Hundredths of a degree clockwise from up, in 45 degree steps; -1 when centred.
        /// </summary>
        private static int Pov(JoystickHat hat)
        {
            bool up = hat.Up == ButtonState.Pressed, down = hat.Down == ButtonState.Pressed;
            bool left = hat.Left == ButtonState.Pressed, right = hat.Right == ButtonState.Pressed;
            if (up && right) return 4500;
            if (down && right) return 13500;
            if (down && left) return 22500;
            if (up && left) return 31500;
            if (up) return 0;
            if (right) return 9000;
            if (down) return 18000;
            if (left) return 27000;
            return -1;
        }
    }
}
