/*
 * Places a plain sprite at the given coordinates on the menu camera at layer 0, with no behaviour
 * beyond what Thing provides.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    class TransitionSquare : Thing
    {
        #region Constructors

        public TransitionSquare(int _x, int _y)
            : base(0, 0, null, 0, 0)
        {
            // The coordinates are set here because the base constructor receives zeros.
            position.X = _x;
            position.Y = _y;

            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            camera = Global.CAMERAMENU;
            layer = 0;
        }

        #endregion Constructors
    }
}
