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

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    class TitleCardB : SlidingGraphic
    {
        public TitleCardB(string p0, object p1, Vector2 p2, Vector2 p3, Vector2 p4, int p5, float p6, float p7) : base("", p2, p3, p4, p5)
        {
        }
    }
}
