using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The Ninja's weapon. It has no sprite of its own (the throw shows in the player's attack
    /// animation) and throws a spinning star while a shoot key is held, one per cooldown (the
    /// Gun's).
    /// </summary>
    class NinjaStarThrower : PlayerWeapon
    {
        public NinjaStarThrower(int id)
            : base(id, "audio/ninja_p4")
        {
        }

        protected override void Shoot()
        {
            Throw(new NinjaStar(position.X, position.Y, player.direction, player.id), 0.3f);
        }

        /// <summary>
        /// A thrown star: a Bullet (so blocks take its hit the usual way) drawn from the NinjaStars
        /// sheet and spinning as it flies.
        /// </summary>
        class NinjaStar : Bullet
        {
            public NinjaStar(float x, float y, int direction, int playerId)
                : base(x, y, direction, playerId)
            {
                sprite = Main.content.Load<Texture2D>("NinjaStars");
                ClearAnimations();
                AddAnimation("spin", 120, 0, 1, 2, 3);
            }
        }
    }
}
