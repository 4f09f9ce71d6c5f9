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

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings
{
    class CapeC : zaltazo.Thing
    {
        public CapeC(int p0, int p1, Player p2)
        {
        }
    }
}
