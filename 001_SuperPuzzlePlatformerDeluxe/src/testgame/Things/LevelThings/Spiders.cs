/*
 * A bare Thing created at the origin with no texture; its constructor adds nothing to what the
 * base class sets up.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Spiders:Thing
    {
        public Spiders():base(0, 0, null, 0, 0)
        {
        }

    }
}
