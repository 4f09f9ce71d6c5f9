using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input.Devices;

namespace Nuclex.Input
{
    public enum ExtendedPlayerIndex { One, Two, Three, Four, Five, Six, Seven, Eight }

    public class InputManager
    {
        public void Update() { }
        public IGamePad GetGamePad(PlayerIndex index) { return null; }
        public IGamePad GetGamePad(ExtendedPlayerIndex index) { return null; }
    }
}

namespace Nuclex.Input.Devices
{
    public interface IGamePad
    {
        string Name { get; }
        bool IsAttached { get; }
        GamePadState GetState();
        ExtendedGamePadState GetExtendedState();
    }

    public struct ExtendedGamePadState
    {
        public float X, Y, Z, RotationX, RotationY, RotationZ, Slider1, Slider2;
        public int Pov1;
        public ButtonState GetButton(int index) { return ButtonState.Released; }
    }
}
