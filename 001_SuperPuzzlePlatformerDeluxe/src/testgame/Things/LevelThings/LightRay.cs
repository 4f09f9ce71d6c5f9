using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// A slanted shaft of light falling through the forest canopy: a white square stretched into a
    /// thin beam whose brightness swells and fades. Each ray starts at a random point of its pulse,
    /// so neighbouring rays do not flicker together.
    /// </summary>
    class LightRay : Thing
    {
        /// <summary>
        /// Pulse phase in degrees; it advances 40 degrees a second, a full swell in 9 seconds.
        /// </summary>
        private float wave;

        public LightRay(int xOffset)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/White");
            camera = Global.CAMERABACKGROUND;
            layer = 0.45f; // in front of the backdrops, behind the play areas
            // The offset is measured from a quarter of the game width, the centre both halves'
            // scenery is laid out around.
            position.X = Main.gameWidth / 4 + xOffset;
            position.Y = Main.gameHeight / 4 - 120;
            // 32 x 32 stretched to 6 x 256.
            scaleXY = new Vector2(6f / sprite.Width, 256f / sprite.Height);
            spriteRotation = 0.35f;
            wave = global::zaltazo.AC.RandomInt(360);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            wave += 40f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Alpha swings between 0.04 and 0.2.
            spriteAlpha = 0.12f + (float)Math.Sin(wave * Math.PI / 180) * 0.08f;
        }
    }
}
