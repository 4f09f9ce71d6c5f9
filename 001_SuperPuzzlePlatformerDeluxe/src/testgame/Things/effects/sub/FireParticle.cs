using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// Flame particle of a burning player or of lava: an AshParticle that sways twice as fast and
    /// cools from yellow to red as it fades. The angle works as in Particle, so 180 rises.
    /// </summary>
    class FireParticle : AshParticle
    {
        public FireParticle(float _x, float _y, float _angle, int _killTimer, int _frame, float _speed, float _sway)
            : base(_x, _y, _angle, _killTimer, _frame, _speed, _sway)
        {
            swayStep = 12;
            r = 255;
            g = 220;
            b = 60;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            g = (int)(60 + 160 * spriteAlpha);
            b = (int)(60 * spriteAlpha);
        }
    }
}
