using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class WaterEffect : BasicEffect
    {
        public float Wave;

        public WaterEffect() : base(Main.graphicsDevice)
        {
        }
    }
}
