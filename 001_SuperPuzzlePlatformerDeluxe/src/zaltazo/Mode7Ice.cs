/*
 * Draws a pseudo-3D background through a BasicEffect instead of sprite batching. The constructor
 * builds three textured quads: a tilted floor plane, a wider plane that tiles ten times and a thin
 * horizon strip. Heartbeat advances a per-texture vertical offset and scrolls the wide plane. Draw
 * sorts the texture list by order, draws each texture on the quad its order selects, then restores
 * the shared vertex coordinates.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input; 
using MonoTime;
using SPPDMonoWindows.zaltazo;


namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
	class Mode7Ice : Thing
	{
		public float _resoDx;
		public float _resoDy;
		public int _scanSteps = 1;
		public float _nbScans = 118f;
		public float breadth = 1f;
		public float i;
		public float hx;
		public float hy;
		public string texture;
		public float focalLength;
		public int skewing;
		public float scrollSpeed;
		public Vector3 fog = new Vector3 (0.85f, 0.85f, 0.65f);
		public int fogRollOff = 3;
		public int farClipPlane = 12;
		public int direction = 1;
		public float viewAngle = 1f;
		public int waveFreq = 4;
		public float waveAmplitude;
		public Texture2D horizon;
		public int horizonOffsetY;
		public float horizonLayerOffset;
		public float yOffset;
		public int cutOffLeft;
		public int cutOffRight;
		public int x;
		private List<ScanLine> scanList = new List<ScanLine>();
		private List<ScanLine> horizonScanList = new List<ScanLine>();
		private int scanLineIndex;
		private int z;
		private float angle;
		private float deltaZ = 1f;
		private int deltaDeltaZ = 1;
		private float wav;
		private float sinWave;
		private BasicEffect basicEffect;
		private ScanLine scanLine;
		private Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[] vertices = new Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[ 4 ];
		private Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[] vertices2 = new Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[ 4 ];
		private Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[] vertices3 = new Microsoft.Xna.Framework.Graphics.VertexPositionColorTexture[ 4 ];

		int framesPerRow;
		int currentRow;
		int currentColumn;

		/// <summary>
		/// Despite its name, alpha is used only as a vertical texture offset. order sets the draw
		/// sequence and the quad: -1 picks the horizon strip, 0 the wide plane, and any other value
		/// the floor quad.
		/// </summary>
		List<TexAlpha> textures = new List<TexAlpha>(){
			new TexAlpha{ tex = Main.content.Load<Texture2D>("Env/bg/TechBackground_Piece01"), alpha=0.0f, order = 1},
			new TexAlpha{ tex = Main.content.Load<Texture2D>("Env/bg/TechBackground_Piece02"), alpha=0.0f, order = 2},
			new TexAlpha{ tex = Main.content.Load<Texture2D>("Env/bg/TechBackground_Piece03"), alpha=0.0f, order = 3},
			new TexAlpha{ tex = Main.content.Load<Texture2D>("Env/checkerSquare"), alpha=0.0f, order = 0 },
			new TexAlpha{ tex = Main.content.Load<Texture2D>("Env/checkerSquare"), alpha=0.0f, order = -1 }
		};

		float wave = 90;
		/// <summary>
		/// The base Thing is created at the origin with no sprite. The sprite is loaded here and
		/// used only to size _resoDx and scanLineIndex.
		/// </summary>
		public Mode7Ice (string _texture = "Env/Checker", int _x = 200, float _scrollSpeed = 0.3f, int _skewing = 32, float _focalLength = 0.045f) : base(0, 0, null, 0, 0)
		{
			type = "mode7";
			texture = _texture;
			sprite = Main.content.Load<Texture2D>(texture);
			horizon = Main.content.Load<Texture2D>("Env/bg/Horizon_01");
			this._resoDx = (float)sprite.Width;
			this._resoDy = 200;
			this.x = _x;
			this.scrollSpeed = _scrollSpeed;
			this.skewing = _skewing;
			this.focalLength = _focalLength;
			this.hx = this._resoDx * 0.5f;
			// With _resoDy fixed at 200, hy is 80, and the position is moved to that height.
			this.hy = this._resoDy * 0.4f;
			this.scanLineIndex = sprite.Height / _scanSteps;
			position.Y = hy;
			layer = 0.4f;
			camera = Global.CAMERABACKGROUND;

			float _resoDyMi = 450;
			float _resoDyMa = 1000;

			basicEffect = new BasicEffect (Main.graphicsDevice);
			// The camera sits 350 units in front of the origin at height 120 and looks straight
			// along -Z, so the quads are placed relative to that eye line.
			basicEffect.View = Matrix.CreateLookAt (new Vector3 (0f, 120f, 350f), new Vector3 (0f, 120f, 0f), Vector3.Up);
			// the projection creates how things look with how they get smaller to a vanishing point
			basicEffect.Projection = Matrix.CreatePerspectiveFieldOfView (MathHelper.PiOver4, (float)Main.graphicsDevice.Viewport.Width / (float)Main.graphicsDevice.Viewport.Height, 0.1f, 100000.0f);

			// The floor quad is 450 wide and 1000 tall. Its top corners are tinted half-grey, so
			// the far end is darker once the quad is tilted.
			vertices [0].Position = new Vector3 (-_resoDyMi / 2, _resoDyMa, 0);
			vertices [0].TextureCoordinate = new Vector2 (0, 0);
			vertices [0].Color = new Color (0.5f, 0.5f, 0.5f, 1);

			vertices [1].Position = new Vector3 (-_resoDyMi / 2, 0, 0);
			// V runs from 0 to 1.5, so under the PointWrap sampler set in Draw the texture repeats
			// one and a half times along the quad.
			vertices [1].TextureCoordinate = new Vector2 (0, 1.5f);
			vertices [1].Color = new Color (1, 1, 1, 1);

			vertices [2].Position = new Vector3 (_resoDyMi / 2, _resoDyMa, 0);
			vertices [2].TextureCoordinate = new Vector2 (1, 0);
			vertices [2].Color = new Color (0.5f, 0.5f, 0.5f, 1);

			vertices [3].Position = new Vector3 (_resoDyMi / 2, 0, 0);
			vertices [3].TextureCoordinate = new Vector2 (1, 1.5f);
			vertices [3].Color = new Color (1, 1, 1, 1);

			// Reused for the second quad's width, making it 2000 units wide with the same 1000
			// height.
			_resoDyMi = 2000;

			// This second one is the other background render
			vertices2 [0].Position = new Vector3 (-_resoDyMi / 2, _resoDyMa, 0);
			vertices2 [0].TextureCoordinate = new Vector2 (0, 0);
			vertices2 [0].Color = new Color (0.5f, 0.5f, 0.5f, 1);

			vertices2 [1].Position = new Vector3 (-_resoDyMi / 2, 0, 0);
			// Coordinates up to 10 tile the texture ten times in each direction across the wide
			// plane.
			vertices2 [1].TextureCoordinate = new Vector2 (0, 10);
			vertices2 [1].Color = new Color (1, 1, 1, 1);

			vertices2 [2].Position = new Vector3 (_resoDyMi / 2, _resoDyMa, 0);
			vertices2 [2].TextureCoordinate = new Vector2 (10, 0);
			vertices2 [2].Color = new Color (0.5f, 0.5f, 0.5f, 1);

			vertices2 [3].Position = new Vector3 (_resoDyMi / 2, 0, 0);
			vertices2 [3].TextureCoordinate = new Vector2 (10, 10);
			vertices2 [3].Color = new Color (1, 1, 1, 1);

			_resoDyMi = 480;
			_resoDyMa = 60;

			// This one is the rectangular render displaying the horizon
			vertices3 [0].Position = new Vector3 (-_resoDyMi / 2, _resoDyMa, 0);
			vertices3 [0].TextureCoordinate = new Vector2 (0, 0);
			vertices3 [0].Color = new Color (1, 1, 1, 1);

			vertices3 [1].Position = new Vector3 (-_resoDyMi / 2, 0, 0);
			vertices3 [1].TextureCoordinate = new Vector2 (0, 2.5f);
			// The bottom corners are tinted 0.2 grey, darkening the lower edge of the 480 by 60
			// horizon strip. Its U of 0 to 20 repeats the texture twenty times across.
			vertices3 [1].Color = new Color (0.2f, 0.2f, 0.2f, 1);

			vertices3 [2].Position = new Vector3 (_resoDyMi / 2, _resoDyMa, 0);
			vertices3 [2].TextureCoordinate = new Vector2 (20, 0);
			vertices3 [2].Color = new Color (1, 1, 1, 1);

			vertices3 [3].Position = new Vector3 (_resoDyMi / 2, 0, 0);
			vertices3 [3].TextureCoordinate = new Vector2 (20, 2.5f);
			vertices3 [3].Color = new Color (0.2f, 0.2f, 0.2f, 1);
		}

		public override void Init ()
		{
			base.Init ();
		}

		public override void FixedUpdate(GameTime gameTime)
		{
			base.Heartbeat (gameTime);
		}

		public override void Heartbeat (GameTime gameTime)
		{
			// Offsets change per second of game time, not per frame. At 60 fps (about 0.0167 s)
			// the first texture's offset drops by about 0.0053 each frame.
			textures [0].alpha -= 0.32f * (float)gameTime.ElapsedGameTime.TotalSeconds;
			textures [1].alpha += 0.14f * (float)gameTime.ElapsedGameTime.TotalSeconds;
			textures [2].alpha -= 0.11f * (float)gameTime.ElapsedGameTime.TotalSeconds;

			for (int i = 0; i < 4; i++) {
				// Moves every corner of the wide plane by the same amount, so its texture scrolls
				// 0.37 repeats per second without distortion.
				vertices2 [i].TextureCoordinate.Y += 0.37f * (float)gameTime.ElapsedGameTime.TotalSeconds;
			}
		}

		public override void Kill ()
		{
			base.Kill ();
			// Hiding the object makes Draw skip all rendering from now on.
			visible = false;
		}
			
		public override void Draw ()
		{
			// Rendering needs an active layer. The same layer captured here is later closed with
			// WedgeOut.
			if (visible && SPPGraphics.currentLayer != null) {

				Layer l = SPPGraphics.currentLayer;
				SPPGraphics.currentLayer.WedgeIn ();

				Main.graphicsDevice.SamplerStates [0] = SamplerState.PointWrap;
				Main.graphicsDevice.DepthStencilState = DepthStencilState.Default;
				Main.graphicsDevice.BlendState = BlendState.AlphaBlend;

				// The sequence runs -1 (horizon), 0 (wide plane), then 1, 2 and 3. OrderBy is
				// stable, so equal orders keep their list position.
				var enumerable = textures.OrderBy(v => v.order);
				List<Vector2> preVals = new List<Vector2> ();

				foreach (TexAlpha ta in enumerable) {

					for (int i = 0; i < 4; i++) {
						preVals.Add (vertices [i].TextureCoordinate);
						// The offset is applied only to the floor quad's coordinates. Entries with
						// order 0 or -1 draw other arrays, so their offset has no visible effect.
						vertices [i].TextureCoordinate.Y += ta.alpha;
					}
					basicEffect.TextureEnabled = true;
					basicEffect.Texture = ta.tex;

					// All quads except the horizon are tipped 1.12 radians around X to lie like a
					// floor. The horizon stays upright and is lifted 205 units instead.
					if(ta.order != -1)
						basicEffect.World = Matrix.CreateRotationX (-1.12f);
					else
						basicEffect.World = Matrix.CreateTranslation (new Vector3(0,205,0));
					
					basicEffect.VertexColorEnabled = true;

					foreach (var pass in basicEffect.CurrentTechnique.Passes)
					{
						pass.Apply ();

						// Each quad is four vertices drawn as a two-triangle strip.
						Main.graphicsDevice.DrawUserPrimitives (Microsoft.Xna.Framework.Graphics.PrimitiveType.TriangleStrip, ta.order==-1?vertices3:(ta.order==0?vertices2:vertices), 0, 2);
					}

					// Restores the unshifted coordinates, so each texture's offset applies to its
					// own draw only and does not add up across the loop.
					for(int i = 0; i < 4; i++)
						vertices[i].TextureCoordinate = preVals[i];
					preVals.Clear ();
				}

				l.WedgeOut ();
			}
		}
	}
}
