// Stands in for the button holder of Soopah.Xna.Input (the DirectInput pad layer that
// XNADirectInput was built on): XDI.GetState reads OnButtons from it.
using System.Collections.Generic;

namespace Soopah.Xna.Input
{
    /// <summary>
    /// The XNA buttons a pad held down at the last poll.
    /// </summary>
    public class DirectInputButtons
    {
        public List<Microsoft.Xna.Framework.Input.Buttons> OnButtons = new List<Microsoft.Xna.Framework.Input.Buttons>();
    }
}
