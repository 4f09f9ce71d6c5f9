namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The ruins' tiki head: a laser block (it charges once landed and fires along its row in
    /// direction dir) carved as a tiki.
    /// </summary>
    class TikiLaserBlock : LaserBlock
    {
        public TikiLaserBlock(int x, int y, int _id = 0, int _dir = 1, float _delay = 0) : base(x, y, _id, _dir, _delay)
        {
            ClearAnimations();
            AddAnimation("all", 0, new int[] { 42 });
            AddAnimation("hit", 0, new int[] { 46 });
            currentAnim = "all";
        }
    }
}
