using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    class BlinkEffect02 : SPPSpriteEffect
    {
        public BlinkEffect02(int p0, int p1, int p2, Animation p3, AnimationCurve p4, AnimationEffect p5, Effects p6) : base(p0, p1)
        {
        }
    }
}
