using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// A chandelier hanging above one play area. While fallTimer runs it drops into the area,
    /// smashing its way down through the blocks like a drill and killing the player it falls on,
    /// then rests on the floor; when the timer is out it is hauled back up to where it hung.
    /// </summary>
    class Chandelier : Thing
    {
        /// <summary>
        /// Seconds the chandelier stays down, counted while the game is in PLAY; set from outside
        /// to make it fall.
        /// </summary>
        public int fallTimer;

        private float secondTimer;
        private float fallSpeed;
        private float hangY;

        /// <summary>
        /// _id names the play area it hangs over; the fall itself finds what it hits.
        /// </summary>
        public Chandelier(int _x, int _y, int _id)
            : base(_x, _y, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Chandelier");
            width = sprite.Width;
            height = sprite.Height;
            // Hangs by its top centre, so x is the middle of the two columns it covers.
            spriteOrigin.X = width / 2;
            layer = 0.2f;
            hangY = _y;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.GAMESTATE != "PLAY")
            {
                return;
            }

            if (fallTimer > 0)
            {
                // fallTimer is whole seconds, so the fraction is kept apart.
                secondTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (secondTimer >= 1)
                {
                    secondTimer -= 1;
                    fallTimer--;
                }

                // Falls like a block, gaining 4 per 60th of a second, down to the area's floor.
                fallSpeed += 4f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                float step = fallSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                float floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;

                // A block in the way stops the fall for this frame and is smashed, so the
                // chandelier bores down one block a frame.
                Block b = checkBlocks(x, y + step);
                if (b != null)
                {
                    y = b.y - height;
                    b.Destroyed(true);
                }
                else
                {
                    y = MathHelper.Min(y + step, floor);
                }

                Player p = checkCollisionPlayer(x, y);
                if (p != null && p.playerState == "ALIVE")
                {
                    p.Dying();
                }
            }
            else if (y > hangY)
            {
                // Hauled back up at 3 px per 60th of a second.
                secondTimer = 0;
                fallSpeed = 0;
                y = MathHelper.Max(hangY, y - 3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60);
            }
        }
    }
}
