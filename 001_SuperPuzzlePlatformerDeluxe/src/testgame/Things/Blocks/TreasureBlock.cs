using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks
{
    /// <summary>
    /// The treasure chest block. It joins any colour's hit group; breaking it starts the TREASURE
    /// state, in which the HUD slides away and play waits while the chest's coins float up, and
    /// then the coins rain down to be collected (Level1 ends the state).
    /// </summary>
    class TreasureBlock : Block
    {
        private int treasureCoins = 20;

        public TreasureBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            AddAnimation("all", 0, new int[] { 1, 2, 3 });
            color = "all";
            currentAnim = color;
            // Chest-brown tint over the level's block sheet.
            r = 170;
            g = 110;
            b = 50;
        }

        public override void Destroyed(bool coin = true)
        {
            // Set first: coins made in the TREASURE state float up while it lasts.
            Global.GAMESTATE = "TREASURE";
            for (int i = 0; i < treasureCoins; i++)
            {
                Main.level.addThing(new Collectable(position.X + AC.RandomInt(24) - 4, position.Y + AC.RandomInt(16)));
            }
            base.Destroyed(false);
        }
    }
}
