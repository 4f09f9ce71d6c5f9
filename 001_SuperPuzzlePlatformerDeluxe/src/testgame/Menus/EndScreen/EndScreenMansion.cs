/*
 * A sprite that shakes, sinks and sets off a timed series of explosions, then hands over to a
 * Lightning effect and removes itself. The constructor loads the texture and sets the starting
 * position. On each FixedUpdate, the rotation is set from AC.ChooseInt over seven values, y grows
 * by 0.072, counter advances by 10, and a RocketXplosion is added whenever counter equals one of
 * the listed values. Each burst is placed at an offset from the current x and y, so the bursts
 * follow the moving sprite. Once y passes 200, a single Lightning is added and the object leaves
 * Main.level.
 */
using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.EndScreen
{
    class EndScreenMansion : Thing
    {
        /// <summary>
        /// Holds the latest value from AC.ChooseInt, used as degrees. It is replaced on every
        /// update rather than accumulated, so the angle jumps between values instead of drifting.
        /// </summary>
        float shake;
        /// <summary>
        /// Starts at 0 and only ever grows in steps of 10; it acts as the clock for the explosion
        /// schedule.
        /// </summary>
        float counter;

        public EndScreenMansion()
            : base()
        {
            sprite = Main.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("EndScreen/Mansion");
            x = 257;
            // This start height sets how long the sprite lives: it must travel 104 units to pass
            // the y > 200 check below.
            y = 96;
            layer = 0.85f;
            spriteOrigin = new Vector2(32, 64);

            
        }

        #region Init
        public override void Init()
        {
            // Adds nothing to the base initialisation.
            base.Init();
        }
        #endregion

        #region FixedUpdate
        public override void FixedUpdate(GameTime gameTime)
        {
            // The base update runs before this object's own motion and spawning.
            base.FixedUpdate(gameTime);

			shake = AC.ChooseInt(0, -1, 1, -2, 2, -3, 3);
			// Converts degrees to radians for the rotation, e.g. a shake of 3 gives about 0.0524
			// rad and -2 gives about -0.0349 rad.
			spriteRotation = MathHelper.ToRadians(shake);

			// At 0.072 per update, (200 - 96) / 0.072 ≈ 1444.4, so y > 200 first holds at about
			// the 1445th update; float rounding of the running sum can shift that by one.
			y+=0.072f;

            // Whole-number floats of this size add exactly, so counter equals 10·n after n
            // updates. Because every threshold below is a multiple of 10, each one matches on
            // exactly one update, e.g. 50 on the 5th. A threshold that is not a multiple of 10
            // would never match.
            counter += 10;
            // Worked example: on the 5th update y is about 96 + 5 × 0.072 = 96.36, so this burst
            // appears near (267, 106.36).
            if (counter == 50) { Main.level.addThing(new RocketXplosion(x + 10, y + 10, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 450) { Main.level.addThing(new RocketXplosion(x - 10, y + 20, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 750) { Main.level.addThing(new RocketXplosion(x + 20, y - 20, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 1000) { Main.level.addThing(new RocketXplosion(x - 5, y - 15, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 1250) { Main.level.addThing(new RocketXplosion(x + 10, y + 10, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 2300) { Main.level.addThing(new RocketXplosion(x - 25, y - 35, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 2650) { Main.level.addThing(new RocketXplosion(x - 30, y - 12, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 3300) { Main.level.addThing(new RocketXplosion(x + 35, y - 35, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 3750) { Main.level.addThing(new RocketXplosion(x + 2, y - 8, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 4100) { Main.level.addThing(new RocketXplosion(x + 25, y - 25, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
            if (counter == 5000) { Main.level.addThing(new RocketXplosion(x + 30, y - 12, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 6050) { Main.level.addThing(new RocketXplosion(x - 10, y - 20, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 6500) { Main.level.addThing(new RocketXplosion(x + 10, y - 34, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 6950) { Main.level.addThing(new RocketXplosion(x + 20, y - 27, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 7200) { Main.level.addThing(new RocketXplosion(x - 15, y - 35, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 7550) { Main.level.addThing(new RocketXplosion(x + 10, y - 20, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			// Later entries use larger negative y offsets, up to -70 on the last, so the bursts
			// sit progressively higher relative to the sinking sprite.
			if (counter == 8600) { Main.level.addThing(new RocketXplosion(x - 25, y - 35, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 8750) { Main.level.addThing(new RocketXplosion(x - 30, y - 32, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 9300) { Main.level.addThing(new RocketXplosion(x + 35, y - 25, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 9670) { Main.level.addThing(new RocketXplosion(x + 12, y - 38, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 10200) { Main.level.addThing(new RocketXplosion(x + 5, y - 45, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 11000) { Main.level.addThing(new RocketXplosion(x + 30, y - 32, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 11600) { Main.level.addThing(new RocketXplosion(x + 15, y - 55, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 11800) { Main.level.addThing(new RocketXplosion(x - 20, y - 42, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 12200) { Main.level.addThing(new RocketXplosion(x + 15, y - 50, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 12400) { Main.level.addThing(new RocketXplosion(x - 10, y - 55, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 13600) { Main.level.addThing(new RocketXplosion(x + 10, y - 65, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 14800) { Main.level.addThing(new RocketXplosion(x - 10, y - 72, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 15200) { Main.level.addThing(new RocketXplosion(x + 5, y - 60, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 16400) { Main.level.addThing(new RocketXplosion(x - 4, y - 68, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }
			if (counter == 17400){ Main.level.addThing(new RocketXplosion(x, y - 70, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none)); }

			// This check comes after the explosion checks, so a burst scheduled on the same update
			// is still added before the object removes itself.
			if (y > 200)
			{
				// The Lightning is placed at the fixed point (50, 0), not relative to the
				// mansion's position, and is added before removeThing runs.
				Main.level.addThing(new Lightning(50, 0, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
				Main.level.removeThing(this);
			}
        }
        #endregion
    }
}
