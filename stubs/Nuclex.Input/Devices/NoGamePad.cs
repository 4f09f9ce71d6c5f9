// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls.
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    /// <summary>
    /// What an empty slot holds.
    /// </summary>
    public sealed class NoGamePad : IGamePad
    {
        public string Name
        {
            get { return ""; }
        }

        public bool IsAttached
        {
            get { return false; }
        }

        public void Update()
        {
        }

        public GamePadState GetState()
        {
            return new GamePadState();
        }

        public ExtendedGamePadState GetExtendedState()
        {
            return new ExtendedGamePadState(new float[0], null, -1);
        }
    }
}
