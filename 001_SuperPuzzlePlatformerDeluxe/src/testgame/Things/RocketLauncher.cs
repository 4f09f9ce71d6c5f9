using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The Rocketeer's launcher. It has no sprite of its own (the launcher is part of the player's
    /// sprite) and fires a Rocket while a shoot key is held, with a longer cooldown and a stronger
    /// kick than the Gun.
    /// </summary>
    class RocketLauncher : PlayerWeapon
    {
        public RocketLauncher(int id)
            : base(id, "audio/shoot_p3")
        {
        }

        protected override void Shoot()
        {
            Throw(new Rocket(position.X, position.Y, player.direction, player.id), 0.65f);

            // The same kick as the Blaster's rocket, growing with power.
            if (dir == Global.LEFT)
            {
                player.v.X += 0.1f * (1f + power / 4f);
            }
            else if (dir == Global.RIGHT)
            {
                player.v.X -= 0.1f * (1f + power / 4f);
            }
        }

        /// <summary>
        /// 0.4 s between rockets plus 0.03 s per power step.
        /// </summary>
        protected override float Cooldown()
        {
            return 0.4f + (power * 0.03f);
        }
    }
}
