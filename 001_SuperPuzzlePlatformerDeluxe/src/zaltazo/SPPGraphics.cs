/*
 * Routes all sprite and text drawing to one SpriteBatch and gives each call a depth nudged by a
 * running bias. Callers set currentLayer before drawing a layer's things and call ResetDepthBias
 * once a frame. Every Draw and DrawString overload goes through the same Depth method, so among
 * things at equal depth the order of calls decides which is on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Every draw of the game goes through here, into the SpriteBatch of the layer being drawn
    /// (or Main.screen outside a layer). Things drawn later at the same depth go on top: each
    /// draw moves its depth a little further forward, until ResetDepthBias starts the next frame.
    /// </summary>
    static class SPPGraphics
    {
        /// <summary>
        /// Null means no layer is being drawn, so Batch falls back to Main.screen.
        /// </summary>
        public static MonoTime.Layer currentLayer;

        /// <summary>
        /// Each draw adds this to the bias: after 1,000 draws the bias is 0.0001, so a thing given
        /// 0.09 is drawn at 0.0899.
        /// </summary>
        private const float DepthStep = 0.0000001f;
        private static float depthBias;

        private static SpriteBatch Batch
        {
            get { return currentLayer != null ? currentLayer.batch : Main.screen; }
        }

        private static float Depth(float layerDepth)
        {
            depthBias += DepthStep;
            // The bias is subtracted, since lower depth is what puts later draws on top here. The
            // clamp keeps the result in SpriteBatch's 0 to 1 range, so draws at layer 0 all stay
            // at 0 and no longer stack by order.
            return MathHelper.Clamp(layerDepth - depthBias, 0f, 1f);
        }

        public static void ResetDepthBias()
        {
            depthBias = 0;
        }

        public static void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Batch.Draw(texture, destinationRectangle, sourceRectangle, color, rotation, origin, effects, Depth(layerDepth));
        }

        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Batch.Draw(texture, position, sourceRectangle, color, rotation, origin, scale, effects, Depth(layerDepth));
        }

        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Batch.Draw(texture, position, sourceRectangle, color, rotation, origin, scale, effects, Depth(layerDepth));
        }

        public static void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Batch.DrawString(spriteFont, text, position, color, rotation, origin, scale, effects, Depth(layerDepth));
        }

        public static void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Batch.DrawString(spriteFont, text, position, color, rotation, origin, scale, effects, Depth(layerDepth));
        }
    }
}
