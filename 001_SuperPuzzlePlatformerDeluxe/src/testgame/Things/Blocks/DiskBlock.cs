using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks
{
    /// <summary>
    /// The disk of the clear-savegame scene. It rests on the scene's floor; a punch breaks it,
    /// deletes the save and tells the delete-save menu that the disk is broken.
    /// </summary>
    class DiskBlock : Block
    {
        public DiskBlock(int x, int y) : base(x, y)
        {
            sprite = Main.content.Load<Texture2D>("Disk");
            // One frame replaces the coloured block animations of the base class.
            ClearAnimations();
            AddAnimation("default", 0, new int[] { 0 });
            currentAnim = "default";
        }

        /// <summary>
        /// The disk stays where it was put. Only melee breaks it; bullets pass by.
        /// </summary>
        public override void updateCollision(GameTime gameTime)
        {
            MeleeDamage cMelee = checkCollision("Melee", position.X, position.Y + 1) as MeleeDamage;
            if (cMelee != null)
            {
                // Destroyed counts the block in the totals, so the save is cleared after it.
                Destroyed(false);
                Main.DeleteSave();
                MainMenuScreen.optionsMenu.deleteSaveMenu.diskBroken = true;
            }
        }
    }
}
