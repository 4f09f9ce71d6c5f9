/*
 * Animates a ship sprite on the pre-level screen: it starts at (190, 200) and climbs at a steady
 * rate in Heartbeat. FixedUpdate jitters its tilt at random and spawns jet exhaust below it each
 * step, adding smoke every third step. Both effect kinds are added to the current level through
 * Main.level.addThing, so the level owns and updates them once spawned.
 */
using System;
using SuperPuzzlePlatformerDeluxe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SPPDMonoWindows.testgame.Menus.PreLevelScreen
{
    class PreLevelShip : SuperPuzzlePlatformerDeluxe.zaltazo.Thing
    {
        /// <summary>
        /// Counts FixedUpdate calls; it gates the smoke spawn rate.
        /// </summary>
        private int counter;
        public PreLevelShip()
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/PreLevel/PreLevelShip");
            x = 380/2;
            y = 200;
            // Centring the origin makes the random rotation pivot around the ship's middle rather
            // than its corner.
            spriteOrigin = new Vector2(sprite.Width / 2, sprite.Height / 2);
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            counter++;

            // Picks a tilt in whole degrees from the list and converts it to radians, for example
            // 5 × π/180 ≈ 0.087 rad.
            spriteRotation = (float)(global::zaltazo.AC.ChooseInt(new int[] { 1, 3, 5, 6, 0, -1, -3, -5, -6 }) * (Math.PI/180));
            Main.level.addThing(new JetEffect(position.X + spriteOffset.X - 7, position.Y + 14,
                                                       global::zaltazo.AC.ChooseFloat(new float[] { 1, 0.7f }),
                                                       0,
                                                       SPPSpriteEffect.Animation.oneshot,
                                                       SPPSpriteEffect.AnimationCurve.none,
                                                       SPPSpriteEffect.AnimationEffect.none,
                                                       SPPSpriteEffect.Effects.none));
            // Fires when counter is 3, 6, 9 and so on, giving one smoke puff per three jet puffs.
            if (counter % 3 == 0)
            {
                Main.level.addThing(new JetSmokeEffect(position.X + spriteOffset.X - 1, position.Y + 14,
                                                       0,
                                                       SPPSpriteEffect.Animation.oneshot,
                                                       SPPSpriteEffect.AnimationCurve.none,
                                                       SPPSpriteEffect.AnimationEffect.none,
                                                       SPPSpriteEffect.Effects.none));
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Scaling by elapsed seconds keeps the climb at 78 units per second whatever the frame
            // rate; half a second lifts the ship 39 units.
            y -= 78 * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}
