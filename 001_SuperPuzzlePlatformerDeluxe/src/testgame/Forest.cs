/*
 * Level1's story level with a forest backdrop: levelSetup adds the scenery layers and ends with
 * FinishSetup, and Level1's SpawnBlock calls the two hazard overrides and adds what they return.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Level 2, the woods: a forest backdrop with light rays. Its hazards are chainsaw, saw and
    /// cannon blocks, and in wave 5 the giant wood saw.
    /// </summary>
    class Forest : Level1
    {
        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01"));
            addThing(new MidBackground("Env/bg/ForestBG", 8, 0));
            addThing(new Background("Env/bg/ForestBGb", -16, false, 0));
            addThing(new LightRay(-30));
            addThing(new LightRay(30));
            addThing(new LightRay(36));
            addThing(new LightRay(41));
            FinishSetup("Env/Forest");
        }

        protected override Thing WaveOneHazard(int pick, double rand)
        {
            // Level1 passes a pick of 0 to 6, so chainsaws get 4 of 7 picks (0 to 3), saws 2 (4
            // and 5) and cannons 1 (6).
            if (pick < 4)
            {
                return Place(new ChainSawBlock(0, 0, 1, 0), rand);
            }
            else if (pick < 6)
            {
                return Place(new SawBlock(0, 0, 0), rand);
            }
            else
            {
                return Place(new CanonBlock(0, 0, 0, 3f), rand);
            }
        }

        protected override Thing WaveFiveHazard(double rand)
        {
            // Uses Place's default 32 pixels above the play area, where Level1's drill sits 44
            // above.
            return Place(new WoodSaw(0, 0), rand);
        }
    }
}
