using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    public class BlockPlayerTwo : Block
    {
        public BlockPlayerTwo(int _x, int _y)
            : base(_x, _y, 0)
        {
            // Floor sits one block height above the bottom of player two's play area.
            floor = Multiplayer.PLAY_AREA_2_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
        }

        #region Methods

        /// <summary>
        /// Adds this block to player two's hit list at most once, compared by reference.
        /// </summary>
        protected override void addToHitArray()
        {
            bool add = true;

            foreach (Block b in Multiplayer.PLAYER_TWO_HIT_ARRAY)
            {
                if (b == this)
                {
                    add = false;
                }
            }
            if (add)
            {
                Multiplayer.PLAYER_TWO_HIT_ARRAY.Add(this);
            }
        }

        #endregion Methods
    }
}
