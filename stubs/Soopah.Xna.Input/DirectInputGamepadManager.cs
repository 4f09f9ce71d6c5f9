// Stands in for Soopah.Xna.Input.DirectInputGamepadManager (the DirectInput pad layer that
// XNADirectInput was built on). DirectInput is Windows-only, so the pads come from MonoGame's
// Joystick, which learns of them from SDL events that the game's run loop pumps.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// Keeps the list of attached joysticks and their state.
    /// </summary>
    public static class DirectInputGamepadManager
    {
        /// <summary>
        /// The attached joysticks, in the order they were found.
        /// </summary>
        public static List<DirectInputGamepad> Gamepads = new List<DirectInputGamepad>();

        /// <summary>
        /// Builds the list again from the joysticks attached now; every pad starts with no settings.
        /// </summary>
        public static void ReloadGamepads()
        {
            Gamepads.Clear();
            PollDevices();
        }

        /// <summary>
        /// Drops pads that were unplugged, adds pads that were plugged in and reads the state of
        /// each.
        /// </summary>
        public static void PollDevices()
        {
            Gamepads.RemoveAll(gp => gp == null || !Joystick.GetCapabilities(gp.JoystickIndex).IsConnected);
            for (int i = 0; i <= Joystick.LastConnectedIndex; i++)
            {
                JoystickCapabilities caps = Joystick.GetCapabilities(i);
                if (caps.IsConnected && !Gamepads.Exists(gp => gp.JoystickIndex == i))
                {
                    Gamepads.Add(new DirectInputGamepad(caps.DisplayName ?? "", i));
                }
            }
            foreach (DirectInputGamepad gp in Gamepads)
            {
                JoystickState state = Joystick.GetState(gp.JoystickIndex);
                int hat = 0;
                if (state.Hats.Length > 0)
                {
                    JoystickHat h = state.Hats[0];
                    hat = (h.Up == ButtonState.Pressed ? DirectInputGamepad.HatUp : 0)
                        | (h.Right == ButtonState.Pressed ? DirectInputGamepad.HatRight : 0)
                        | (h.Down == ButtonState.Pressed ? DirectInputGamepad.HatDown : 0)
                        | (h.Left == ButtonState.Pressed ? DirectInputGamepad.HatLeft : 0);
                }
                gp.Read(state.Axes, state.Buttons, hat);
            }
        }
    }
}
