using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// The cross-fade of Mode7Menu's four textures, weighted by Alpha, on a BasicEffect: it has one
    /// texture, so the texture of the largest weight is drawn at that weight. BasicEffect cannot
    /// move texture coordinates, so Scroll is only kept for the caller.
    /// </summary>
    class MenuEffect : BasicEffect
    {
        public Texture2D Texture1;
        public Texture2D Texture2;
        public Texture2D Texture3;
        public Texture2D Texture4;
        public float Scroll;
        public new Vector4 Alpha;

        public MenuEffect() : base(Main.graphicsDevice)
        {
            TextureEnabled = true;
            VertexColorEnabled = true;
        }

        protected override void OnApply()
        {
            Texture2D[] textures = { Texture1, Texture2, Texture3, Texture4 };
            float[] weights = { Alpha.X, Alpha.Y, Alpha.Z, Alpha.W };

            int strongest = 0;
            for (int i = 1; i < 4; i++)
            {
                if (weights[i] > weights[strongest])
                {
                    strongest = i;
                }
            }

            Texture = textures[strongest];
            base.Alpha = weights[strongest];

            base.OnApply();
        }
    }
}
