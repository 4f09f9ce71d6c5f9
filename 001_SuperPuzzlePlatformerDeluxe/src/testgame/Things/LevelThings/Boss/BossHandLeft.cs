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
    class BossHandLeft : zaltazo.Thing
    {
        public BossHandLeft(BossHead p0)
        {
        }
        public void Drop()
        {
        }
        public SoundEffect swipeSFX;
        public Vector2 destination;
        public bool alive;
        public bool isCollidable;
        public bool isDropping;
        public bool isLanded;
        public float speed;
        public int collidableSpriteIndex;
        public int nonCollidableSpriteIndex;
    }
}
