/*
 * Draws a large textured plane tilted back in 3D with a custom WaterEffect, as a scrolling
 * background floor. The constructor loads the textures and builds a fixed camera, a perspective
 * projection and a four-vertex quad whose texture coordinates tile the image. FixedUpdate scrolls
 * the texture by shifting the V coordinates, and Heartbeat advances a time value that Draw hands
 * to the effect as Wave. Draw runs only when a current SPPGraphics layer exists, wraps the raw
 * primitive draw between WedgeIn and WedgeOut on that layer, and sets the sampler, depth and blend
 * states the quad needs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SPPDMonoWindows.zaltazo;
using System.Collections.Generic;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class Mode7Moon : Thing
    {
        public int _scanSteps = 1;
        public float _nbScans = 118;
        public float _resoDx;
        public float _resoDy;
        public float breadth = 1;

        public float i;
        public float hx;
        public float hy;

        private int scanLineIndex = 0;

        public Vector3 fog = new Vector3(0.85f, 0.85f, 0.65f);
        public int fogRollOff = 3;

        public int farClipPlane = 12;
        public int direction = 1;

        public string texture;
        public float focalLength;
        public int skewing;
        public float scrollSpeed;
        public float viewAngle = 1;

        public int x;

        public float waveAmplitude;

        public int waveFreq = 4;


        public Texture2D horizon;
        public int horizonOffsetY;
        public float horizonLayerOffset;

        public float yOffset;

        public int cutOffLeft;
        public int cutOffRight;

        private List<ScanLine> scanList = new List<ScanLine>();
        private List<ScanLine> horizonScanList = new List<ScanLine>();

        private float deltaZ = 1;

        private int deltaDeltaZ = 1;

        private int z;

        private float angle;
        /// <summary>
        /// Quad corners in triangle-strip order: top-left, bottom-left, top-right, bottom-right,
        /// which gives two triangles.
        /// </summary>
        VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[4];
        /// <summary>
        /// Each entry pairs a texture with an alpha and an order; only the first starts at alpha 1
        /// and order 1.
        /// </summary>
        List<TexAlpha> textures = new List<TexAlpha>()
        {
            new TexAlpha() {tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGa"), alpha = 1.0f, order = 1},
            new TexAlpha() {tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGb"), alpha = 0.0f, order = 0},
            new TexAlpha() {tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGc"), alpha = 0.0f, order = 0},
            new TexAlpha() {tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGd"), alpha = 0.0f, order = 0},
        };
        WaterEffect basicEffect;

        ScanLine scanLine;

        float wav;

        float wave = 90;
        float sinWave;
        
        int framesPerRow;
        int currentRow;
        int currentColumn;

        public Mode7Moon(string _texture = "Env/bg/MoonBG", int _x = 200, float _scrollSpeed = 0.3f, int _skewing = 32, float _focalLength = 0.045f)
            : base(0, 0, null)
        {
            type = "mode7";
            texture = _texture;

            sprite = Main.content.Load<Texture2D>(texture);
            horizon = Main.content.Load<Texture2D>("Env/bg/MoonMask");
            
            _resoDx = sprite.Width;
            _resoDy = 200;

            x = _x;

            scrollSpeed = _scrollSpeed;

            skewing = _skewing;
            focalLength = _focalLength;

            hx = _resoDx * 0.5f;
            // With the default height of 200, hy = 80, which is also used as the object's Y
            // position.
            hy = _resoDy * 0.4f;

            // With _scanSteps at 1, this equals the sprite's height.
            scanLineIndex = sprite.Height / _scanSteps;

            position.Y = hy;
            layer = 0.4f;
            camera = Global.CAMERABACKGROUND;

            // The plane covers 1800 × 1400 world units. The camera sits at x = 900, y = 150, z =
            // 350 and looks straight down -Z at the plane's horizontal centre.
            float worldWidth = 1800;
            float worldHeight = 1400;
            
            basicEffect = new WaterEffect();

            // Pull the camera back, and up slightly, so we can see the plane.
            basicEffect.View = Matrix.CreateLookAt(new Vector3(worldWidth/2, 150, 350),
                           new Vector3(worldWidth / 2, 150, 0),
                                       Vector3.Up);

            // Create a default perspective projection.
            basicEffect.Projection = Matrix.CreatePerspectiveFieldOfView(
              MathHelper.PiOver4, Main.graphicsDevice.Viewport.Width / (float)Main.graphicsDevice.Viewport.Height, 0.1f, 100000f);

            // U runs 0 to 18.5 and V runs 0 to 32, so the texture tiles many times under the wrap
            // sampler set in Draw. The top edge is white and the bottom edge is 0.1 grey, giving a
            // brightness gradient across the plane.
            vertices[0].Position = new Vector3(0, worldHeight, 0);
            vertices[0].TextureCoordinate = new Vector2(0, 0);
            vertices[0].Color = new Color(1f, 1f, 1f, 1f);

            vertices[1].Position = new Vector3(0, 0, 0);
            vertices[1].TextureCoordinate = new Vector2(0, 32f);
            vertices[1].Color = new Color(0.1f, 0.1f, 0.1f, 1);

            vertices[2].Position = new Vector3(worldWidth, worldHeight, 0);
            vertices[2].TextureCoordinate = new Vector2(18.5f, 0);
            vertices[2].Color = new Color(1f, 1f, 1f, 1f);

            vertices[3].Position = new Vector3(worldWidth, 0, 0);
            vertices[3].TextureCoordinate = new Vector2(18.5f, 32f);
            vertices[3].Color = new Color(0.1f, 0.1f, 0.1f, 1);
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Each fixed step sets every vertex's Z to -layer and lowers V by 0.01. Because the
        /// sampler wraps, V can keep falling without a reset, and the texture scrolls along the
        /// plane.
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            wave += 8f;
            for (int i = 0; i < 4; i++)
            {
                vertices[i].Position.Z = -layer;
                vertices[i].TextureCoordinate.Y -= 0.01f;
            }

            base.Heartbeat(gameTime);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            // Grows by 14 per second and is passed to the effect as Wave in Draw.
            wav += 14 * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public override void Kill()
        {
            base.Kill();
            visible = false;
        }

        public override void Draw()
        {
            if (visible)
            {
                basicEffect.Wave = wav;
                if (SPPGraphics.currentLayer != null)
                {
                    // The layer is captured before WedgeIn so that WedgeOut is called on that same
                    // object.
                    MonoTime.Layer prevLayer = SPPGraphics.currentLayer;

                    SPPGraphics.currentLayer.WedgeIn();

                    // PointWrap is needed for coordinates above 1 to repeat the texture. The
                    // default depth state and alpha blending apply to the quad.
                    Main.graphicsDevice.SamplerStates[0] = SamplerState.PointWrap;
                    Main.graphicsDevice.DepthStencilState = DepthStencilState.Default;
                    Main.graphicsDevice.BlendState = BlendState.AlphaBlend;
                    basicEffect.Texture = sprite;
                    // Rotating by -1.25 rad (about 72°) about X sends the top edge away from the
                    // camera: y = 1400 maps to about y = 441, z = -1329, so the plane recedes like
                    // a floor.
                    basicEffect.World = Matrix.CreateRotationX((float)-1.25);

                    foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                    {
                        pass.Apply();

                        // Four vertices in a strip form the two triangles of the quad.
                        Main.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, 2);
                    }
                    prevLayer.WedgeOut();
                }
            }
        }
    }
}

namespace SPPDMonoWindows.zaltazo
{
    /// <summary>
    /// Plain holder for a texture with its alpha and order value, used to fill Mode7Moon's texture
    /// list.
    /// </summary>
    class TexAlpha
    {
        public float alpha;
        public Texture2D tex;
        public int order;
    }
}
