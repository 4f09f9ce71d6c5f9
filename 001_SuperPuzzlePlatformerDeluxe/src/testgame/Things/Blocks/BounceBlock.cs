using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks
{
    /// <summary>
    /// A springy block that joins any colour's hit group. Once landed it launches a player who
    /// stands on it, higher than a jump.
    /// </summary>
    class BounceBlock : Block
    {
        private float bounceStrength = 7f;

        public BounceBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            AddAnimation("all", 0, new int[] { 1, 2, 3 });
            color = "all";
            currentAnim = color;
            r = 120;
            g = 255;
            b = 160;
        }

        public override void updateCollision(GameTime gameTime)
        {
            base.updateCollision(gameTime);
            Player p = checkCollisionPlayer(position.X, position.Y - 1);
            if (isLanded && p != null && p.onGround && p.y < position.Y)
            {
                p.bounce = bounceStrength;
                bounceSquish = 0.3f;
            }
        }
    }
}
