/*
 * Supplies the ruins level's scenery and hazards as overrides of Level1. levelSetup adds a
 * mid-foreground, the ruins backdrop and three fog layers, then calls FinishSetup with the
 * environment name. WaveOneHazard maps a pick number to TNT, a turret or a tiki laser, and
 * WaveFiveHazard always returns a morning star, each positioned by Place with the random value.
 */
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Level 3, the ruins: temple backdrop in drifting fog. Its hazards are TNT, turrets and tiki
    /// lasers, and in wave 5 morning stars.
    /// </summary>
    class RuthlessRuins : Level1
    {
        protected override void levelSetup()
        {
            // One fog texture is loaded once and shared by all three Fog layers.
            Texture2D fogSprite = Main.content.Load<Texture2D>("Env/bg/Fog01");
            addThing(new MidForeground("MidForeground_01"));
            addThing(new MidBackground("Env/bg/RuinsBG01", 8, 0, false, 0));
            addThing(new Fog(fogSprite, 4, 8, 0.863f));
            addThing(new Fog(fogSprite, 7, 0, 0.862f));
            addThing(new Fog(fogSprite, 8, -10, 0.860f));
            FinishSetup("Env/Environment02b");
        }

        protected override Thing WaveOneHazard(int pick, double rand)
        {
            // Pick 0 to 3 gives TNT, 4 and 5 a turret, anything higher a tiki laser; pick 5, for
            // example, makes a turret.
            if (pick < 4)
            {
                return Place(new TNT(0, 0, 0), rand);
            }
            else if (pick < 6)
            {
                return Place(new TurretBlock(0, 0, 0), rand);
            }
            else
            {
                // The tiki laser and the morning star pass 48 as Place's third argument, while TNT
                // and the turret leave it out.
                TikiLaserBlock tiki = Place(new TikiLaserBlock(0, 0, 0, 1, 0f), rand, 48);
                // Right of the centre it faces left (0), otherwise right (1).
                tiki.dir = tiki.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                return tiki;
            }
        }

        protected override Thing WaveFiveHazard(double rand)
        {
            return Place(new MorningStarBlock(0, 0, 0, 1), rand, 48);
        }
    }
}
