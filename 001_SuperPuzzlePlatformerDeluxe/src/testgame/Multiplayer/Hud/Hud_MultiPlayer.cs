using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud
{
    class Hud_MultiPlayer : zaltazo.Thing
    {
        public Hud_MultiPlayer(int p0, int p1)
        {
        }
        public Adjectives adjective1;
        public Adjectives adjective2;
    }
}
