using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Level 6, the haunted mansion by moonlight. Its hazards are graves that raise skeletons or
    /// ghosts and morning stars; in wave 5 the chandelier falls and the castle crumbles.
    /// </summary>
    class ManicMansion : Level1
    {
        private Chandelier chandelier = new Chandelier(Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2, Global.PLAY_AREA_OFFSET_Y - 128 - 32, 0);

        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01"));
            addThing(new Moon());
            addThing(new LevelEnvironment("Env/Environment05"));
            addThing(chandelier);
            addThing(bh);
            FillRow(2);
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            double rand = AC.RandomDouble();
            if (Global.CURRENT_WAVE == 1)
            {
                int pick = AC.ChooseInt(0, 1, 2, 3, 4, 5, 6);
                if (pick < 3)
                {
                    addThing(Place(new GraveBlock(0, 0, 0), rand));
                }
                else if (pick < 6)
                {
                    addThing(Place(new GhostGraveBlock(0, 0, 0), rand));
                }
                else
                {
                    addThing(Place(new MorningStarBlock(0, 0, 0, 1), rand, 48));
                }
            }
            else if (Global.CURRENT_WAVE == 5)
            {
                // Eight seconds of falling, as a wave lasts.
                chandelier.fallTimer = 8;
                addThing(Place(new CastleDebris(0, 0, 0), rand));
            }
            else
            {
                base.SpawnBlock(gameTime);
            }
        }
    }
}
