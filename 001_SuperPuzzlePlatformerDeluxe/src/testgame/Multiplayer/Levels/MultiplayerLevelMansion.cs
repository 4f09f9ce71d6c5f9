using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    /// <summary>
    /// Mansion versus stage, built from ManicMansion's environment: the moon in the night sky, the
    /// mansion around each play area and a chandelier hanging over each. Attacks send the
    /// mansion's hazards, the biggest dropping the rival's chandelier.
    /// </summary>
    class MultiplayerLevelMansion : MultiplayerLevel
    {
        /// <summary>
        /// Both start above the top of the play areas; levelSetup moves each to the middle of its
        /// own area. The last argument gives the area it belongs to.
        /// </summary>
        Chandelier chandelier1 = new Chandelier(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 1);
        Chandelier chandelier2 = new Chandelier(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 2);

        public MultiplayerLevelMansion()
        {
            levelForground = "Env/Environment05";
        }

        protected override void levelSetup()
        {
            addThing(new Moon());
            chandelier1.position.X = Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2;
            addThing(chandelier1);
            chandelier2.position.X = Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2;
            addThing(chandelier2);
        }

        /// <summary>
        /// Tiers are checked from the highest down, so each combo sends one attack; below 3 nothing
        /// happens. _id is the side attacked.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            if (_comboSize >= 12)
            {
                // Drops the chandelier that already hangs over the attacked area for 8 seconds.
                if (_id == 2) chandelier2.fallTimer = 8;
                if (_id == 1) chandelier1.fallTimer = 8;
            }
            else if (_comboSize >= 9)
            {
                MorningStarBlock morningstarblock = new MorningStarBlock(0, 0, _id, 1);
                morningstarblock.position.X = _pos;
                morningstarblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                addThing(morningstarblock);
            }
            else if (_comboSize >= 6)
            {
                GhostGraveBlock ghostgraveblock = new GhostGraveBlock(0, 0, _id);
                ghostgraveblock.position.X = _pos;
                ghostgraveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(ghostgraveblock);
            }
            else if (_comboSize >= 3)
            {
                GraveBlock graveblock = new GraveBlock(0, 0, _id);
                graveblock.position.X = _pos;
                graveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(graveblock);
            }
        }
    }
}
