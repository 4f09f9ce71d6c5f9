/*
 * A spike block that registers itself in the multiplayer player-two hit list instead of through
 * the base registration.
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    public class SpikeBlockPlayerTwo : SpikeBlock
    {
        public SpikeBlockPlayerTwo(int x, int y, int id) : base(x, y, id)
        {

        }

        /// <summary>
        /// The base method is not called, so this replaces its registration entirely.
        /// </summary>
        protected override void addToHitArray()
        {
            Multiplayer.PLAYER_TWO_HIT_ARRAY.Add(this);
        }
    }
}
