// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls,
// handing on to MonoGame's GamePad.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    /// <summary>
    /// An XInput pad, read through MonoGame's GamePad.
    /// </summary>
    public sealed class XnaGamePad : IGamePad
    {
        private readonly PlayerIndex index;
        private GamePadState state;

        public XnaGamePad(PlayerIndex index)
        {
            this.index = index;
        }

        public string Name
        {
            get { return GamePad.GetCapabilities(index).DisplayName ?? ""; }
        }

        public bool IsAttached
        {
            get { return state.IsConnected; }
        }

        public void Update()
        {
            state = GamePad.GetState(index);
        }

        public GamePadState GetState()
        {
            return state;
        }

        public ExtendedGamePadState GetExtendedState()
        {
            return new ExtendedGamePadState(new float[0], null, -1);
        }
    }
}
