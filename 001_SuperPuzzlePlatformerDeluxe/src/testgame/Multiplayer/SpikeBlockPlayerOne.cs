/*
 * Spike block that registers itself only in player one's shared hit list.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    public class SpikeBlockPlayerOne : Things.SpikeBlock
    {
        public SpikeBlockPlayerOne(int x, int y, int id) : base(x, y, id)
        {
        }

        /// <summary>
        /// Overrides without calling base, so the base class's registration does not run.
        /// </summary>
        protected override void addToHitArray()
        {
            Multiplayer.PLAYER_ONE_HIT_ARRAY.Add(this);
        }
    }
}
