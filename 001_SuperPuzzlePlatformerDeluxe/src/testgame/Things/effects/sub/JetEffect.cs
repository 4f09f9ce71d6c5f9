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
    class JetEffect : SPPSpriteEffect
    {
        public JetEffect(float p0, float p1, float p2, int p3, Animation p4, AnimationCurve p5) : base(p0, p1)
        {
        }
        public JetEffect(float p0, float p1, float p2, int p3, Animation p4, AnimationCurve p5, AnimationEffect p6, Effects p7) : base(p0, p1)
        {
        }
    }
}
