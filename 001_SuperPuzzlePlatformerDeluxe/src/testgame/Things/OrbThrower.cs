namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// Red's weapon. It has no sprite of its own (the throw is the player's attack animation) and,
    /// while a shoot key is held, throws a slow orb, one per cooldown (the Gun's): a ball-shaped
    /// BulletDir flying straight ahead.
    /// </summary>
    class OrbThrower : PlayerWeapon
    {
        public OrbThrower(int id)
            : base(id, "audio/shoot_p4")
        {
        }

        protected override void Shoot()
        {
            // Angle 0 is straight ahead on the side given by the direction.
            Throw(new BulletDir(position.X, position.Y, player.direction, 0, player.id, true), 0.3f);
        }
    }
}
