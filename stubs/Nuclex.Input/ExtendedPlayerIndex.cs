// Stand-in for Nuclex.Input (not served by any package registry): only what the game calls.
namespace Nuclex.Input
{
    /// <summary>
    /// Input slots: One to Four are the XNA (XInput) pads, Five to Eight the DirectInput pads.
    /// </summary>
    public enum ExtendedPlayerIndex
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }
}
