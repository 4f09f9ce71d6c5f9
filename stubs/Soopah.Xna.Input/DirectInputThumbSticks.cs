// Stands in for the thumb-stick holder of Soopah.Xna.Input (the DirectInput pad layer that
// XNADirectInput was built on): XDI.GetState reads Left, Right and Third from it.
using Microsoft.Xna.Framework;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// The sticks of a pad as of the last poll, each from -1 to 1. Left and Right are up-positive
    /// like XNA's sticks; Third keeps its raw axes, which XDI reads as the two triggers.
    /// </summary>
    public class DirectInputThumbSticks
    {
        public Vector2 Left;
        public Vector2 Right;
        public Vector2 Third;
    }
}
