using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Fireballs" (level 111, Cookin' Caves): over the lava, fireball spawners rise in
    /// among the falling plain blocks for 60 seconds. "Fireballs II" (Survival_CavesII) brings
    /// more of them for longer.
    /// </summary>
    class Survival_Caves : Survival
    {
        public Survival_Caves()
        {
            environment = "Env/Environment03c";
            music = MusicManager.CaveMusic;
            timeLimit = 60;
            hazardRarity = 3;
        }

        protected override void levelSetup()
        {
            base.levelSetup();
            addThing(new Lava(0, 0, 0));
        }

        /// <summary>
        /// Spawners sit just above the lava, 36 above the bottom of the play area, as the
        /// multiplayer caves place them.
        /// </summary>
        protected override void dropHazard(double rand)
        {
            FireballSpawner spawner = Place(new FireballSpawner(0, 0, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none), rand);
            spawner.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 3 * 7 - 15;
            addThing(spawner);
        }
    }
}
