using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks
{
    /// <summary>
    /// Block that is never drawn, the floor of the clear-savegame scene. It holds up the player and
    /// the disk, and it neither falls nor takes hits.
    /// </summary>
    class InvisibleBlock : Block
    {
        public InvisibleBlock(int x, int y) : base(x, y)
        {
            visible = false;
        }

        /// <summary>
        /// A fixed floor: no falling, landing or hits.
        /// </summary>
        public override void updateCollision(GameTime gameTime)
        {
        }
    }
}
