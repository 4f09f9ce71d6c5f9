using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe
{
    /// <summary>
    /// Draws a fixed virtual resolution into whatever the window or screen is, scaled to fit
    /// and centred, with black bars where the aspect ratios differ.
    /// </summary>
    static class Resolution
    {
        private static GraphicsDeviceManager device;
        private static int width = 1280;
        private static int height = 800;
        private static int virtualWidth = 640;
        private static int virtualHeight = 400;
        private static bool fullScreen;
        private static Matrix scaleMatrix = Matrix.Identity;

        public static void Init(ref GraphicsDeviceManager _device)
        {
            device = _device;
            width = device.PreferredBackBufferWidth;
            height = device.PreferredBackBufferHeight;
        }

        public static void SetVirtualResolution(int _width, int _height)
        {
            virtualWidth = _width;
            virtualHeight = _height;
            RecreateScaleMatrix();
        }

        public static void SetResolution(int _width, int _height, bool _fullScreen)
        {
            width = _width;
            height = _height;
            fullScreen = _fullScreen;
            device.PreferredBackBufferWidth = width;
            device.PreferredBackBufferHeight = height;
            device.IsFullScreen = fullScreen;
            // Before the game has started the settings are taken up when the device is made.
            if (device.GraphicsDevice != null)
                device.ApplyChanges();
            RecreateScaleMatrix();
        }

        /// <summary>
        /// Scales the virtual resolution into the viewport that BeginDraw sets.
        /// </summary>
        public static Matrix getTransformationMatrix()
        {
            return scaleMatrix;
        }

        /// <summary>
        /// Clears the whole back buffer to black and then limits drawing to the letterboxed
        /// viewport.
        /// </summary>
        public static void BeginDraw()
        {
            GraphicsDevice graphics = device.GraphicsDevice;
            graphics.Viewport = new Viewport(0, 0, graphics.PresentationParameters.BackBufferWidth, graphics.PresentationParameters.BackBufferHeight);
            graphics.Clear(Color.Black);

            float targetAspectRatio = virtualWidth / (float)virtualHeight;
            int backWidth = graphics.PresentationParameters.BackBufferWidth;
            int backHeight = graphics.PresentationParameters.BackBufferHeight;
            int viewWidth = backWidth;
            int viewHeight = (int)(viewWidth / targetAspectRatio + 0.5f);
            if (viewHeight > backHeight)
            {
                viewHeight = backHeight;
                viewWidth = (int)(viewHeight * targetAspectRatio + 0.5f);
            }

            graphics.Viewport = new Viewport((backWidth - viewWidth) / 2, (backHeight - viewHeight) / 2, viewWidth, viewHeight);
            scaleMatrix = Matrix.CreateScale(viewWidth / (float)virtualWidth, viewHeight / (float)virtualHeight, 1f);
        }

        private static void RecreateScaleMatrix()
        {
            float scale = System.Math.Min(width / (float)virtualWidth, height / (float)virtualHeight);
            scaleMatrix = Matrix.CreateScale(scale, scale, 1f);
        }
    }
}
