// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls,
// handing on to MonoGame's GamePad and Joystick.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input.Devices;

namespace Nuclex.Input
{
    /// <summary>
    /// Eight pad slots. Slots 0-3 are the XNA pads; slots 4-7 hold the joysticks that SDL does
    /// not know as game controllers (those already show up as XNA pads), in index order, and an
    /// empty slot holds a NoGamePad.
    /// </summary>
    public class InputManager
    {
        private readonly IGamePad[] pads = new IGamePad[8];

        public InputManager()
        {
            for (int i = 0; i < 4; i++)
                pads[i] = new XnaGamePad((PlayerIndex)i);
            for (int i = 4; i < 8; i++)
                pads[i] = new NoGamePad();
        }

        /// <summary>
        /// Re-binds slots 4-7 to the joysticks attached now and takes a snapshot of every pad.
        /// </summary>
        public void Update()
        {
            int slot = 4;
            if (Joystick.IsSupported)
            {
                for (int j = 0; j <= Joystick.LastConnectedIndex && slot < 8; j++)
                {
                    JoystickCapabilities caps = Joystick.GetCapabilities(j);
                    if (!caps.IsConnected || caps.IsGamepad)
                        continue;
                    DirectInputGamePad pad = pads[slot] as DirectInputGamePad;
                    if (pad == null || pad.Index != j)
                        pads[slot] = new DirectInputGamePad(j);
                    slot++;
                }
            }
            for (; slot < 8; slot++)
                pads[slot] = new NoGamePad();

            foreach (IGamePad pad in pads)
                pad.Update();
        }

        public IGamePad GetGamePad(PlayerIndex playerIndex)
        {
            return pads[(int)playerIndex];
        }

        public IGamePad GetGamePad(ExtendedPlayerIndex playerIndex)
        {
            return pads[(int)playerIndex];
        }
    }
}
