/*
 * Sets up the ice-themed versus stage and turns a cleared combo into an attack object. The
 * constructor configures two layered Mode7b backgrounds. levelSetup adds those backgrounds and two
 * mid-ground strips to the level. Attack picks the object to spawn from the combo size, places it
 * at the given X, and tags it with the attacking player's id.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using Nuclex.Input;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    class MultiplayerIceLevel : MultiplayerLevel
    {
        Mode7b background = new Mode7b("Env/bg/IceBG2", 200, 0.30f, 32, 0.045f);
		/// <summary>
		/// Second scrolling plane, drawn over the first with a horizon texture and a nearer clip
		/// plane.
		/// </summary>
		Mode7b background2 = new Mode7b("Env/bg/IceBG2b", 200, 0.30f, 32, 0.045f);
        public MultiplayerIceLevel()
        {
            levelForground = "Env/Environment04";

			background.skewing = 128;
			background.hy = (Main.gameHeight / 4 - 72);
			background.focalLength = 0.0098f;
			background.breadth = 0.75f;
			background._nbScans = 172;
			background.scrollSpeed = 0.06f;
			// Both planes are centred on the play area, shifted left by one tile.
			background.x = Global.PLAY_AREA_OFFSET_X + (Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH);
			background.farClipPlane = 52;
			background.horizon = null;

			background2.skewing = 128;
			background2.hy = (Main.gameHeight / 4 - 72);
			background2.focalLength = 0.0098f;
			background2.breadth = 0.75f;
			background2._nbScans = 172;
			background2.scrollSpeed = 0.06f;
			background2.x = Global.PLAY_AREA_OFFSET_X + (Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH);
			// The two planes differ only here (40 instead of 52), in the horizon texture and in
			// the layer.
			background2.farClipPlane = 40;
			background2.horizon = Main.content.Load<Texture2D>("Env/bg/IceHorizon");
			background2.layer = 0.6f;
        }

        protected override void levelSetup()
        {
            this.addThing(background);
            this.addThing(background2);

            this.addThing(new MidBackground("Env/bg/IceMidBGTop", 8, -98, false));
            // The same strip is placed twice, 200 pixels apart vertically, at Y -98 and 102.
            this.addThing(new MidBackground("Env/bg/IceMidBGTop", 8, 102, false));
        }

        /// <summary>
        /// Higher combo thresholds are tested first, so each combo size reaches exactly one branch,
        /// and a combo under 3 spawns nothing; a combo of 9 to 11 spawns the same rocket launcher
        /// as 12 or more.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            if (_comboSize >= 12)
            {
                RocketLauncherBlock thing = new RocketLauncherBlock(0, 0, _id);
                thing.position.X = _pos;
                // Every spawn uses this same Y, one tile plus 32 pixels above the second play
                // area's top offset, whatever _id is.
                thing.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;

                this.addThing(thing);
            }
            else if (_comboSize >= 9)
            {
                RocketLauncherBlock thing = new RocketLauncherBlock(0, 0, _id);
                thing.position.X = _pos;
                thing.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;

                this.addThing(thing);
            }
            else if (_comboSize >= 6)
            {
                LaserBlock thing = new LaserBlock(0, 0, _id, 1, 0);
                thing.position.X = _pos;
                thing.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;

                // Stays 0 for any _id other than 1 or 2.
                int _dir = 0;

                if (_id == 1)
                {
                    // The direction depends on which half of the attacker's own field the spawn X
                    // falls in: a combo of 7 from player 1 at an X past that field's centre minus
                    // 32 gives dir 0, and any X at or left of it gives 1.
                    _dir = thing.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                }
                if(_id == 2)
                {
                    _dir = thing.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                }

                thing.dir = _dir;

                this.addThing(thing);
            }
            else if (_comboSize >= 3)
            {
                IceBall thing = new IceBall(0, 0, _id);
                thing.position.X = _pos;
                thing.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;

                this.addThing(thing);
            }
        }
    }
}
