#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects {
    // Holds information about a quad
    /// <summary>
    /// Creates a 3D Quad surface which can be used for terrain or as a billboard
    /// </summary>
    public struct Quad {
        /// <summary>
        /// the center of this quad
        /// </summary>
        public Vector3 Origin;

        /// <summary>
        /// coordinates of the upper left hand corner of the quad
        /// </summary>
        public Vector3 UpperLeft;

        /// <summary>
        /// coordinates of the lower left hand corner of the quad
        /// </summary>
        public Vector3 LowerLeft;

        /// <summary>
        /// coordinates of the upper right hand corner of the quad
        /// </summary>
        public Vector3 UpperRight;

        /// <summary>
        /// coordinates of the lower right hand corner of the quad
        /// </summary>
        public Vector3 LowerRight;

        /// <summary>
        /// The 3 dimensional normal which specifies which direction the quad is facing
        /// </summary>
        public Vector3 Normal;
        /// <summary>
        /// Up is taken as given and is not normalized or made orthogonal to Normal, so width and
        /// height are only exact for perpendicular unit vectors.
        /// </summary>
        public Vector3 Up;
        public Vector3 Left;

        public VertexPositionNormalTexture[] Vertices;
        public short[] Indexes;

        /// <summary>
        /// Creates a quad using the specified origin, normal, up vector, width and height
        /// </summary>
        /// <param name="origin">Origin of the quad</param>
        /// <param name="normal">Direction the quad is facing</param>
        /// <param name="up">Up direction</param>
        /// <param name="width">Width of the quad</param>
        /// <param name="height">Height of the quad</param>
        public Quad(Vector3 origin, Vector3 normal, Vector3 up, float width, float height) {
            Vertices = new VertexPositionNormalTexture[4];
            Indexes = new short[6];

            Origin = origin;
            Normal = normal;
            Up = up;

            // Left is Normal × Up; a parallel normal and up give a zero vector and a quad with no
            // width.
            Left = Vector3.Cross(normal, Up);

            Vector3 uppercenter = (Up * height / 2) + origin;
            UpperLeft = uppercenter + (Left * width / 2);
            UpperRight = uppercenter - (Left * width / 2);

            // The lower corners are the upper ones moved down by the full height along Up.
            LowerLeft = UpperLeft - (Up * height);
            LowerRight = UpperRight - (Up * height);

            FillVertices();
        }

        private void FillVertices()
        {
            Vector2 textureUpperLeft = new Vector2(0.0f, 0.0f);
            Vector2 textureUpperRight = new Vector2(1.0f, 0.0f);
            Vector2 textureLowerLeft = new Vector2(0.0f, 1.0f);
            Vector2 textureLowerRight = new Vector2(1.0f, 1.0f);

            // Assign vertices based on Quad data

            for(int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i].Normal = Normal;
            }

            // Vertex order is lower-left, upper-left, lower-right, upper-right, and the indexes
            // below depend on it.
            Vertices[0].Position = LowerLeft;
            Vertices[0].TextureCoordinate = textureLowerLeft;

            Vertices[1].Position = UpperLeft;
            Vertices[1].TextureCoordinate = textureUpperLeft;

            Vertices[2].Position = LowerRight;
            Vertices[2].TextureCoordinate = textureLowerRight;

            Vertices[3].Position = UpperRight;
            Vertices[3].TextureCoordinate = textureUpperRight;

            // Two triangles, (0,1,2) and (2,1,3), share the 1–2 diagonal with the same winding, so
            // both face the same side for culling.
            Indexes[0] = 0;
            Indexes[1] = 1;
            Indexes[2] = 2;

            Indexes[3] = 2;
            Indexes[4] = 1;
            Indexes[5] = 3;
        }


    }

}
