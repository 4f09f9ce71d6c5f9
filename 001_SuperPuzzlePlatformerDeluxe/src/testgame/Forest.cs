using Microsoft.Xna.Framework;
using zaltazo;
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
            addThing(new LevelEnvironment("Env/Forest"));
            addThing(bh);
            FillRow(2);
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            double rand = AC.RandomDouble();
            if (Global.CURRENT_WAVE == 1)
            {
                int pick = AC.ChooseInt(0, 1, 2, 3, 4, 5, 6);
                if (pick < 4)
                {
                    addThing(Place(new ChainSawBlock(0, 0, 1, 0), rand));
                }
                else if (pick < 6)
                {
                    addThing(Place(new SawBlock(0, 0, 0), rand));
                }
                else
                {
                    addThing(Place(new CanonBlock(0, 0, 0, 3f), rand));
                }
            }
            else if (Global.CURRENT_WAVE == 5)
            {
                addThing(Place(new WoodSaw(0, 0), rand));
            }
            else
            {
                base.SpawnBlock(gameTime);
            }
        }
    }
}
