using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class MenuEffect : BasicEffect
    {
        public Texture2D Texture1;
        public Texture2D Texture2;
        public Texture2D Texture3;
        public Texture2D Texture4;
        public float Scroll;
        public Vector4 Alpha;

        public MenuEffect() : base(Main.graphicsDevice)
        {
        }
    }
}
