// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls.
using Microsoft.Xna.Framework.Input;

namespace Nuclex.Input.Devices
{
    public interface IGamePad
    {
        /// <summary>
        /// The device's name as the system reports it, never null.
        /// </summary>
        string Name { get; }

        bool IsAttached { get; }

        GamePadState GetState();

        ExtendedGamePadState GetExtendedState();

        /// <summary>
        /// Takes the snapshot that the getters return until the next update.
        /// </summary>
        void Update();
    }
}
