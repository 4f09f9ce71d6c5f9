using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Mode7Moon's textured, vertex-tinted plane on a BasicEffect. BasicEffect cannot bend texture
    /// coordinates, so Wave is only kept for the caller.
    /// </summary>
    class WaterEffect : BasicEffect
    {
        public float Wave;

        public WaterEffect() : base(Main.graphicsDevice)
        {
            TextureEnabled = true;
            VertexColorEnabled = true;
        }
    }
}
