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

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss
{
    class BossOrb : zaltazo.Thing
    {
        public BossOrb(BossHead p0, float p1, int p2)
        {
        }
        public bool alive;
        public float rotateSpeed;
        public float targetAlpha;
        public int health;
        public int targetDistance;
    }
}
