/*
 * A cave-themed multiplayer level. On setup it adds two cave backgrounds and two lava objects.
 * Attack picks a counter-attack from the size of a player's combo: lava, a fire spinner, a
 * directed fire spinner or a fireball spawner. Each Heartbeat copies whether each lava's upTimer
 * is running into static flags.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    internal class MultiplayerLevel2 : MultiplayerLevel
    {
        /// <summary>
        /// These mirror "upTimer &gt; 0" for each lava on every frame, so other code can check the
        /// lava state without reaching the level instance.
        /// </summary>
        public static bool lava1Up;
        public static bool lava2Up;
        private Mode7b background = new Mode7b("Env/bg/CaveBackground_Piece02", 200, 0.3f, 32, 0.045f);
        private Mode7b backgroundTrim = new Mode7b("Env/bg/CaveBackground_Piece01", 200, 0.3f, 32, 0.045f);
        private Mode7b backgroundTrim2 = new Mode7b("Env/bg/CaveBackground_Piece03", 200, 0.3f, 32, 0.045f);
        private Lava lava1 = new Lava(100, -2, 2);
        private Lava lava2 = new Lava(-100, -2, 1);

        public MultiplayerLevel2()
        {
            levelForground = "Env/Environment03c";
        }

        protected override void levelSetup()
        {
            addThing(new MidBackground("Env/bg/CaveBG", 0, -100, false, 0));
            addThing(new MidBackground("Env/bg/CaveBG", 0, 100, false, 0));
            addThing(lava1);
            addThing(lava2);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // The flags are set after the base update, so they reflect this frame's timers.
            if (lava1.upTimer > 0)
                lava1Up = true;
            else
                lava1Up = false;

            if (lava2.upTimer > 0)
                lava2Up = true;
            else
                lava2Up = false;
        }

        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            // Sizes are tested from largest to smallest: 12 or more raises lava, 9–11 spawns a
            // spinner, 6–8 spawns a spinner with a direction, 3–5 spawns a fireball spawner, and
            // below 3 nothing happens. Example: a combo of 7 gives the directed spinner.
            if (_comboSize >= 12)
            {
                // Player id 2 sets lava1's timer and id 1 sets lava2's. Any other id raises no
                // lava.
                if (_id == 2)
                    lava1.upTimer = 8;
                if (_id == 1)
                    lava2.upTimer = 8;
            }
            else if (_comboSize >= 9)
            {
                FireSpinner fireSpinner = new FireSpinner(0, 0, _id);
                fireSpinner.position.X = _pos;
                // The spinner starts one tile plus 32 px above play area 2's top offset, and that
                // Y is used for both player ids.
                fireSpinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(fireSpinner);
            }
            else if (_comboSize >= 6)
            {
                FireSpinner fireSpinner = new FireSpinner(0, 0, _id);
                // _dir stays 0 when _id is neither 1 nor 2.
                int _dir = 0;
                fireSpinner.position.X = _pos;
                fireSpinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                if (_id == 1)
                    _dir = fireSpinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                if (_id == 2)
                    _dir = fireSpinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                fireSpinner.dir = _dir;
                addThing(fireSpinner);
            }
            else if (_comboSize >= 3)
            {
                FireballSpawner fs = new FireballSpawner(0, 0, 0, testgame.Things.effects.SPPSpriteEffect.Animation.oneshot,
                        testgame.Things.effects.SPPSpriteEffect.AnimationCurve.none, testgame.Things.effects.SPPSpriteEffect.AnimationEffect.none,
                        testgame.Things.effects.SPPSpriteEffect.Effects.none);
                fs.position.X = _pos;


                // The spawner sits 3*7+15 = 36 px above the bottom of the play area.
                fs.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 3 * 7 - 15;
                addThing(fs);
            }
        }
    }
}
