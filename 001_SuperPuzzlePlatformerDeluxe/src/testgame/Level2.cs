using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Level 4, the caves: a lava pool under the play area that rises during wave 5 (Lava does
    /// that itself). Its hazards are fireballs from the lava and fire spinners.
    /// </summary>
    class Level2 : Level1
    {
        private Lava lava = new Lava(0, 0, 0);

        protected override void levelSetup()
        {
            addThing(new MidForeground("MidForeground_01"));
            addThing(new MidBackground("Env/bg/CaveBG", 0, 0, false, 0));
            FinishSetup("Env/Environment03c", lava);
        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            double rand = AC.RandomDouble();
            // While the lava is up it only spits fireballs.
            if (Global.CURRENT_WAVE == 1 && AC.ChooseInt(0, 1, 2, 3, 4, 5) >= 4)
            {
                FireSpinner spinner = Place(new FireSpinner(0, 0, 0), rand);
                // Spinners turn towards the middle: -1 right of the centre, 1 left of it.
                spinner.dir = spinner.position.X > Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                addThing(spinner);
            }
            else if (Global.CURRENT_WAVE == 1 || Global.CURRENT_WAVE == 5)
            {
                FireballSpawner spawner = Place(new FireballSpawner(0, 0, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none), rand);
                spawner.position.Y = lava.lavaLevel - 15;
                addThing(spawner);
            }
            else
            {
                base.SpawnBlock(gameTime);
            }
        }
    }
}
