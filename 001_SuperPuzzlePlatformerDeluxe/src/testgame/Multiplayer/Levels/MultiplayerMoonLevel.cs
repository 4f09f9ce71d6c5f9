using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    /// <summary>
    /// Moon versus stage, built from MoonLevel's environment: the perspective-scrolled moon
    /// surface, the moon base behind each play area and one laser standing over each area. Attacks
    /// send the moon's hazards; the biggest forces the rival's laser down.
    /// </summary>
    class MultiplayerMoonLevel : MultiplayerLevel
    {
        Mode7b background = new Mode7b("Env/bg/MoonBG", 200, 0.3f, 32, 0.045f);
        /// <summary>
        /// One laser per play area, kept so Attack can force the right one down; levelSetup
        /// places each 80 units left of the middle of its area.
        /// </summary>
        MoonLevelLaser lazer1 = new MoonLevelLaser(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 1);
        MoonLevelLaser lazer2 = new MoonLevelLaser(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 2);

        public MultiplayerMoonLevel()
        {
            levelForground = "Env/MoonLevel";

            // MoonLevel's projection, centred on the play area one tile left of its midpoint.
            background.skewing = 250;
            background.hy = Main.gameHeight / 4 - 20;
            background.focalLength = 0.025f;
            background.breadth = 0.5f;
            background._nbScans = 72f;
            background.scrollSpeed = 0.16f;
            background.x = Global.PLAY_AREA_OFFSET_X + (Global.PLAY_AREA_WIDTH / 2 - Global.TILE_WIDTH);
            background.farClipPlane = 6;
            background.horizon = Main.content.Load<Texture2D>("Env/bg/MoonMask");
            background.horizonOffsetY = 19;
            background.horizonLayerOffset = -0.001f;
            background.viewAngle = 80f;
        }

        protected override void levelSetup()
        {
            addThing(background);
            // The same moon base twice, one behind each play area.
            addThing(new MidBackground("Env/bg/MoonBaseBackground", 8, -100, false));
            addThing(new MidBackground("Env/bg/MoonBaseBackground", 8, 100, false));
            lazer1.position.X = Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 80;
            addThing(lazer1);
            lazer2.position.X = Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 80;
            addThing(lazer2);
        }

        /// <summary>
        /// Tiers are checked from the highest down, so each combo sends one attack; below 3 nothing
        /// happens. _id is the side attacked.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            if (_comboSize >= 12)
            {
                // Sets the flag only; MoonLevelLaser brings the laser down.
                if (_id == 2) lazer2.multiplayerForceDown = true;
                if (_id == 1) lazer1.multiplayerForceDown = true;
            }
            else if (_comboSize >= 9)
            {
                UpLaserBlock uplaserblock = new UpLaserBlock(0, 0, _id, 1, 0f);
                uplaserblock.position.X = _pos;
                uplaserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(uplaserblock);
            }
            else if (_comboSize >= 6)
            {
                Robot robot = new Robot(0, 0);
                robot.position.X = _pos;
                robot.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(robot);
            }
            else if (_comboSize >= 3)
            {
                SinShootBlock sinshootblock = new SinShootBlock(0, 0, _id, 0, 0, 3);
                sinshootblock.position.X = _pos;
                sinshootblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                // Faces 0 right of the attacked area's middle less 32, otherwise 1, so it shoots
                // back across that area.
                int direction = 0;
                if (_id == 1) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                if (_id == 2) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                sinshootblock.dir = direction;
                addThing(sinshootblock);
            }
        }
    }
}
