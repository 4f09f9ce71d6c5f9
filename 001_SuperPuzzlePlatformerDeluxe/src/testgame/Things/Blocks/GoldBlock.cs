using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks
{
    /// <summary>
    /// The rare gold block, at most one per level run. It joins any colour's hit group; breaking
    /// it unlocks the level's special challenge, which the highscore screen then announces.
    /// </summary>
    class GoldBlock : Block
    {
        public GoldBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            AddAnimation("all", 0, new int[] { 1, 2, 3 });
            color = "all";
            currentAnim = color;
            // Gold tint over the level's block sheet.
            r = 255;
            g = 200;
            b = 40;
        }

        public override void Destroyed(bool coin = true)
        {
            SpecialChallenges.challengesUnlocks[Global.currentLevel - 1] = true;
            Main.level.addThing(new SparkleEffectBig(position.X, position.Y));
            base.Destroyed(coin);
        }
    }
}
