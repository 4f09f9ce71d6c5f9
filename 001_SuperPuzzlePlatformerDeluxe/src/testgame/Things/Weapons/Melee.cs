using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons
{
    /// <summary>
    /// The Fighter's fists. It has no sprite of its own (the punch is the player's attack
    /// animation) and, while a shoot key is held, punches once per cooldown by placing a one-frame
    /// MeleeDamage zone just in front of the player.
    /// </summary>
    class Melee : PlayerWeapon
    {
        /// <summary>
        /// Distance from the player's centre to the punch zone.
        /// </summary>
        private int reach = 8;

        public Melee(int id)
            : base(id, "audio/shoot_p3")
        {
            // Position and facing are taken before punching, so the zone lands on the side the
            // player faces this frame.
            aimFirst = true;
        }

        /// <summary>
        /// A punch. The damage zone reads the bullet power, which the base refreshes from the
        /// combo multiplier each beat as the guns do.
        /// </summary>
        protected override void Shoot()
        {
            player.isAttacking = true;

            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(-0.4f, -0.6f), 0);

            // The zone takes its power from the player's id, like the bomb's blast zone.
            if (dir == Global.LEFT)
            {
                Main.level.addThing(new MeleeDamage(position.X - reach, position.Y, dir, player.id));
            }
            else if (dir == Global.RIGHT)
            {
                Main.level.addThing(new MeleeDamage(position.X + reach, position.Y, dir, player.id));
            }
        }

        /// <summary>
        /// 0.25 s between punches whatever the power; power only changes the damage.
        /// </summary>
        protected override float Cooldown()
        {
            return 0.25f;
        }
    }
}
