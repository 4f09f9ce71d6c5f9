/*
 * Builds the world-to-screen matrix for a 2D camera from its position, offset, rotation, zoom and
 * per-axis scale, ending with the shared resolution matrix. Callers set the properties or fields
 * and then call getTransformation, whose result is also kept in the public transform field. Screen
 * cameras skip the camera part and return only the resolution mapping.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class Camera2D
    { 
        protected float scaleX = 1f;
        protected float scaleY = 1f;

        protected float zoom; // Camera Zoom
        public Matrix transform; // Matrix Transform
        public Vector2 position; 
        public Vector2 offset;
        protected float rotation; // Camera Rotation

       public bool mode7;
        /// <summary>
        /// When true, the camera uses full scale centred on the game area. When false, it halves
        /// the scale and centres on a quarter of the game size.
        /// </summary>
        public bool mul2 = true;

        // if this is a screen draw matrix, i.e. no sprites should use this
        public bool isScreenCam;    

        public Camera2D()
        {
            zoom = 1.0f;
            rotation = 0.0f;
            position = Vector2.Zero;
        }

        public float ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }

        public float ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }

        // Sets and gets zoom
        public float Zoom
        {
            get { return zoom; }
            // Zoom is clamped so it never drops below 0.1, which also keeps any zero or negative
            // value out.
            set { zoom = value; if (zoom < 0.1f) zoom = 0.1f; } // Negative zoom will flip image
        }

        // Auxiliary function to move the camera
        public void Move(Vector2 amount)
        {
            position += amount;
        }

        // Get set position
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        
        /// <summary>
        /// XNA multiplies row vectors on the left, so the steps apply in this order: move the
        /// camera point (position plus offset) to the origin, rotate, scale, shift to the centre,
        /// then map to the output resolution. For example, with mul2 true, zoom 1 and scale 1, a
        /// world point equal to position plus offset lands at (gameWidth / 2, gameHeight / 2)
        /// before the resolution step.
        /// </summary>
        public Matrix getTransformation(GraphicsDevice graphicsDevice)
        {
            if (isScreenCam) {
                // Screen cameras use only the resolution mapping, with no translation, rotation or
                // zoom.
                return Resolution.getTransformationMatrix();
            }
            if(mul2) {
                transform =
                Matrix.CreateTranslation(new Vector3(-position.X-offset.X, -position.Y-offset.Y, 0)) *
                                            Matrix.CreateRotationZ(Rotation) *
                                            Matrix.CreateScale(new Vector3(Zoom * scaleX, Zoom * scaleY, 1)) *
                                            Matrix.CreateTranslation(new Vector3(Main.gameWidth * 0.5f, Main.gameHeight * 0.5f, 0)) *
                                            Resolution.getTransformationMatrix();
                
            } else {
                 // This is the same chain at half scale, centred at a quarter of the game size.
                 // With zoom 1, a point 10 units right of the camera lands 5 units right of that
                 // centre.
                 transform =
                Matrix.CreateTranslation(new Vector3(-position.X-offset.X, -position.Y-offset.Y, 0)) *
                                            Matrix.CreateRotationZ(Rotation) *
                                            Matrix.CreateScale(new Vector3(Zoom * scaleX / 2f, Zoom * scaleY / 2f, 1)) *
                                            Matrix.CreateTranslation(new Vector3((Main.gameWidth / 2) * 0.5f, (Main.gameHeight / 2) * 0.5f, 0)) *
                                            Resolution.getTransformationMatrix();
            }
            return transform;
        }
    }
}
