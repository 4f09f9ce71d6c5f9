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
            FinishSetup("Env/Environment05", chandelier);
        }

        protected override Thing WaveOneHazard(int pick, double rand)
        {
            if (pick < 3)
            {
                return Place(new GraveBlock(0, 0, 0), rand);
            }
            else if (pick < 6)
            {
                return Place(new GhostGraveBlock(0, 0, 0), rand);
            }
            else
            {
                return Place(new MorningStarBlock(0, 0, 0, 1), rand, 48);
            }
        }

        protected override Thing WaveFiveHazard(double rand)
        {
            // Eight seconds of falling, as a wave lasts.
            chandelier.fallTimer = 8;
            return Place(new CastleDebris(0, 0, 0), rand);
        }
    }
}
