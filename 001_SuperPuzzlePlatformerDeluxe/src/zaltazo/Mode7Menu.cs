/*
 * Renders the main menu's tilted scrolling background. Each FixedUpdate, while visible, it draws
 * one textured quad through MenuEffect into the Main.mode7 render target. The quad is rotated back
 * around X so it recedes like a floor, and the shader's Scroll value is decreased each update.
 * Heartbeat cross-fades four background textures in a cycle, passing their weights to the effect
 * as an Alpha vector. Draw then stretches the render target onto the background layer at half the
 * game's width and height.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SPPDMonoWindows.zaltazo;
using MonoTime;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class Mode7Menu : Thing
    {
        public string texture;

        // To calculate our projection and view matrix.
        private MenuEffect basicEffect;

        private List<ScanLine> scanList = new List<ScanLine>();
        private List<ScanLine> horizonScanList = new List<ScanLine>();

        // These are the points defining the corners of our plane.
        private VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[4];

        /// <summary>
        /// The entry with order 1 is the one fading in. The list starts with the first texture at
        /// full alpha and marked active, so the cycle begins at the first texture.
        /// </summary>
        private List<TexAlpha> textures = new List<TexAlpha>()
        {
            new TexAlpha{tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGaNew"), alpha = 1, order = 1},
            new TexAlpha{tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGbNew"), alpha = 0, order = 0},
            new TexAlpha{tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGcNew"), alpha = 0, order = 0},
            new TexAlpha{tex = Main.content.Load<Texture2D>("Menus/Main Menu/BGdNew"), alpha = 0, order = 0},
        };

        public Mode7Menu(string _texture = "Env/Checker", int _x = 200, float _scrollSpeed = 0.3f, int _skewing = 32, float _focalLength = 0.045f) : base(0, 0, null, 0, 0)
        {
            type = "mode7";
            texture = _texture;
            sprite = Main.content.Load<Texture2D>(texture);
            position.Y = 80;
            layer = 0.4f;
            camera = Global.CAMERABACKGROUND;

            float w = 360, h = 330;

            basicEffect = new MenuEffect();
            // The camera sits 350 units in front of the quad's horizontal centre, at height 150,
            // looking straight at it.
            basicEffect.View = Matrix.CreateLookAt(new Vector3(w / 2, 150, 350), new Vector3(w / 2, 150, 0f), Vector3.Up);
            basicEffect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, (float)Main.graphicsDevice.Viewport.Width / (float)Main.graphicsDevice.Viewport.Height, 0.1f, 100000f);
            basicEffect.Texture1 = textures[0].tex;
            basicEffect.Texture2 = textures[1].tex;
            basicEffect.Texture3 = textures[2].tex;
            basicEffect.Texture4 = textures[3].tex;

            // Two vertices per edge, in triangle-strip order. Texture coordinates run to 8.5
            // across and 11 down, so under wrap sampling the texture repeats 8.5 times
            // horizontally and 11 times vertically. Vertex colour is full white along the y = h
            // edge and half grey along y = 0.
            vertices[0].Position = new Vector3(0, h, 0);
            vertices[0].TextureCoordinate = new Vector2(0, 0);
            vertices[0].Color = new Color(1f, 1f, 1f, 1);
            vertices[1].Position = new Vector3(0, 0, 0);
            vertices[1].TextureCoordinate = new Vector2(0, 11f);
            vertices[1].Color = new Color(0.5f, 0.5f, 0.5f, 1);
            vertices[2].Position = new Vector3(w, h, 0);
            vertices[2].TextureCoordinate = new Vector2(8.5f, 0);
            vertices[2].Color = new Color(1f, 1f, 1f, 1);
            vertices[3].Position = new Vector3(w, 0, 0);
            vertices[3].TextureCoordinate = new Vector2(8.5f, 11f);
            vertices[3].Color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        public override void Init()
        {
            base.Init();
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            // Decreases by 0.017 per fixed update and wraps back by 100 below -100, keeping the
            // value bounded.
            basicEffect.Scroll -= 0.017f;
            if (basicEffect.Scroll < -100)
            {
                basicEffect.Scroll += 100;
            }

            if (visible)
            {
                Main.graphicsDevice.SetRenderTarget(Main.mode7);
                // All four texture slots use point sampling with wrapping, so the repeated texture
                // coordinates above 1 tile the textures without filtering.
                Main.graphicsDevice.SamplerStates[0] = SamplerState.PointWrap;
                Main.graphicsDevice.SamplerStates[1] = SamplerState.PointWrap;
                Main.graphicsDevice.SamplerStates[2] = SamplerState.PointWrap;
                Main.graphicsDevice.SamplerStates[3] = SamplerState.PointWrap;
                Main.graphicsDevice.DepthStencilState = DepthStencilState.Default;
                Main.graphicsDevice.BlendState = BlendState.Opaque;
                // A 0.9-radian tilt around X is what lays the quad back into perspective.
                basicEffect.World = Matrix.CreateRotationX(0.9f);
                foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    Main.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, 2);
                }
                // Switches back to the back buffer so later drawing in the frame does not land in
                // the mode7 target.
                Main.graphicsDevice.SetRenderTarget(null);
            }

            base.FixedUpdate(gameTime);
        }

        /// <summary>
        /// The active texture's alpha rises by 0.2 per second, so each fade takes 5 seconds. Every
        /// other texture's weight is 1 minus its successor's alpha when that successor is active,
        /// and 0 otherwise. For example, with the second texture active at 0.3, the weights are
        /// (0.7, 0.3, 0, 0).
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            float[] alpha = new float[4];
            for (int i = 0; i < 4; i++)
            {
                if (textures[i].order == 1)
                {
                    textures[i].alpha += 0.2f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // The weight is captured before the clamp below, so on a handover frame it can
                    // slightly exceed 1.
                    alpha[i] = textures[i].alpha;
                    // Handover: the previous texture in the cycle is zeroed, the next one
                    // (wrapping from the last back to the first) becomes active, and this one is
                    // held at 1.
                    if (textures[i].alpha >= 1f)
                    {
                        if (i > 0)
                        {
                            textures[i - 1].alpha = 0;
                        }
                        else
                        {
                            textures[3].alpha = 0;
                        }

                        if (i < 3)
                        {
                            textures[i + 1].order = 1;
                        }
                        else
                        {
                            textures[0].order = 1;
                        }
                        textures[i].order = 0;
                        textures[i].alpha = 1f;
                    }
                }
                else
                {
                    if (i < 3)
                    {
                        if (textures[i + 1].order == 1)
                        {
                            alpha[i] = 1f - textures[i + 1].alpha;
                        }
                        else
                        {
                            alpha[i] = 0f;
                        }
                    }
                    else if (textures[0].order == 1)
                    {
                        alpha[i] = 1f - textures[0].alpha;
                    }
                    else
                    {
                        alpha[i] = 0f;
                    }
                }
            }

            basicEffect.Alpha = new Vector4(alpha[0], alpha[1], alpha[2], alpha[3]);
        }

        /// <summary>
        /// Clearing visible stops both the render-to-target work in FixedUpdate and the blit in
        /// Draw.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            visible = false;
        }

        public override void Draw()
        {
            if (visible && SPPGraphics.currentLayer != null)
            {
                Layer layer = SPPGraphics.currentLayer;
                // The scale maps the render target onto half the game width and height, drawn at
                // the top-left corner at depth 0.9.
                SPPGraphics.Draw(Main.mode7, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), new Vector2((float)(Main.gameWidth / 2) / (float)Main.mode7.Width, (float)(Main.gameHeight / 2) / (float)Main.mode7.Height), SpriteEffects.None, 0.9f);
            }
        }
    }
}
