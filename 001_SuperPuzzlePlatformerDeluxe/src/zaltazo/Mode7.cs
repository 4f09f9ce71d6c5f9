/*
 * Fakes a pseudo-3D scrolling floor out of flat horizontal strips. Init creates one strip Thing
 * per scan row, gives each a tag built from its row index and adds it to the level. Each Heartbeat
 * then finds every strip by that tag and sets its horizontal scale, offset, rotation and frame
 * index. It advances a shared scroll offset, deltaZ, and wraps each frame index into range. This
 * object draws nothing itself; only the strips it manages are drawn.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
 
using Microsoft.Xna.Framework.Input;

using SuperPuzzlePlatformerDeluxe.zaltazo;


namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class Mode7 : Thing
    {
        float dspd = 0.2f; //desired velocity
        
        private float colZ;                    //x-colision
		private float colX;					   //y-colision
		private float cfX;
		private float angleX;
		private float leCos;
		private float dX;                   // x delta
		private float dY;  
		
		private float x2b;
		private float x2;
		
		private float _resoDx; // to save pixel width
		private float _resoDy; // to save pixel height
		private float _angleY = 45; // angle of camera where 100 is up - 0 = horizon; -100 = under
		private float _angleX; // angle of camera where 100 is up - 0 = horizon; -100 = under
		private float _xcam;
		private float _ycam =500;
		private float _zcam;
		/// <summary>
		/// Height of each strip and the step between rows; with 1, there is one strip per pixel
		/// row.
		/// </summary>
		private int _scanSteps = 1;
		private float _nbMs = 60;
		/// <summary>
		/// Number of rows covered. Init and Heartbeat both step from 0 up to this value, so 100
		/// strips are created and updated.
		/// </summary>
		private float _nbScans = 100;
		
		private float i;
		private float hx;
		private float hy;
		private float dist;
		private bool bMouseIsDown;
		private int scanLineIndex;
		private int z;
		private float angle;
		
		private string texture = "Checker";
		
		public List<Texture2D> spriteList = new List<Texture2D>();
		
		private float scrollSpeed = 0.4f;
		private float deltaZ = 1;
		private int deltaDeltaZ = 1;

        private float focalLength = 0.05f;
        private int skewing = 32;
        private float breadth = 1f;

        public Mode7() : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>(texture);

            // The view height is fixed at 224, so hy is 112 and the strips start at y = 112.
            _resoDx = sprite.Width;
            _resoDy = 224;

            hx = _resoDx * 0.5f;
            hy = _resoDy * 0.5f;

            // With a step of 1, this is the texture height, used as the wrap limit for each
            // strip's frame index.
            scanLineIndex = sprite.Height / _scanSteps;


            position.Y = hy;

            layer = 0.55f;
        }

        public override void Init()
        {
            i = 0;
            while (i < _nbScans)
            {
                Thing scan = new Thing(0, 0, null, 0, 0);
                scan.sprite = Main.content.Load<Texture2D>(texture);
                scan.position.Y = hy + i;
                scan.position.X = 115;
                // i is a float but only takes whole values, so its text matches the int counter
                // Heartbeat uses with findThing; for example, both give "scan3".
                scan.tag = "scan" + i.ToString();
                scan.layer = layer;
                scan.spriteWidth = (int)_resoDx;
                scan.spriteHeight = _scanSteps;
                scan.width = (int)_resoDx;
                scan.height = 1;

                scan.isAnimated = true;
                scan.spriteRotation = angle;

                Main.level.addThing(scan);
                i += _scanSteps;
            }
            base.Init();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            for (int i = 0; i < _nbScans; i += _scanSteps)
            {
                // This uses integer division, so farther rows change faster. With scanLineIndex
                // 256, row 0 gives 256*32/1 = 8192, and row 7 gives 8192/8 = 1024.
                z = scanLineIndex * skewing / (i + 1);

                Thing scan = Main.level.findThing("scan" + i.ToString());
                scan.scaleXY.X = breadth * (i * focalLength);
                scan.spriteOffset.X = -i * (scaleXY.X - 1);
                scan.spriteOrigin.X = scaleXY.X * sprite.Width / 2f;
                scan.spriteIndex = z + (int)deltaZ;
                scan.spriteRotation = angle;

                // This sits inside the row loop, so deltaZ advances once per row, 100 times a
                // frame. At 60 frames a second each step is about 0.4/60 ≈ 0.0067, about 0.67 per
                // frame. It resets to 0 once it reaches scanLineIndex.
                if (deltaZ < scanLineIndex)
                {
                    deltaZ += deltaDeltaZ * (float)gameTime.ElapsedGameTime.TotalSeconds * scrollSpeed;
                }
                else
                {
                    deltaZ = 0;
                }

                // Together these keep spriteIndex within 0 to scanLineIndex inclusive. A value
                // exactly equal to scanLineIndex is left as is.
                while (scan.spriteIndex > scanLineIndex)
                {
                    scan.spriteIndex -= scanLineIndex;
                }

                while (scan.spriteIndex < 0)
                {
                    scan.spriteIndex += scanLineIndex;
                }
            }
            base.Heartbeat(gameTime);
        }

        /// <summary>
        /// The strips registered in Init do all the drawing.
        /// </summary>
        public override void Draw()
        {
            return;
        }
    }
}
