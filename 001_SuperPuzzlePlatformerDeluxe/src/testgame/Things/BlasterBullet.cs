using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The Blaster's charged shot, fired when a shoot key is released. The charge level (1 to 4)
    /// replaces the combo power as its damage and picks its look.
    /// </summary>
    public class BlasterBullet : Bullet
    {
        public BlasterBullet(float x, float y, int direction, int charge, int playerId = 0)
            : base(x, y, direction, playerId)
        {
            // Block.Hit reads power as the damage, so a full charge of 4 takes a fresh block
            // down to its last hit point in one shot.
            power = charge;

            ClearAnimations();
            AddAnimation("Pwr1", 120, 3);
            if (power == 2)
            {
                AddAnimation("Pwr2", 120, 7);
                currentAnim = "Pwr2";
            }
            else if (power == 3)
            {
                AddAnimation("Pwr3", 120, 11);
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 120, 15);
                currentAnim = "Pwr4";
            }
        }
    }
}
