using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    /// <summary>
    /// Challenge "Glass Splitters" (level 116, Mansion Mania), also the level any unknown level
    /// number loads: two rows of glass lie on the starting rows, and every pane has to be
    /// shattered (stood on or shot) within 60 seconds while plain blocks keep falling on them.
    /// Time running out adds FAIL.
    /// </summary>
    class GlassBreakLevel : Survival
    {
        private int glassRows = 2;

        public GlassBreakLevel()
        {
            environment = "Env/Environment05";
            music = MusicManager.CastleMusic;
            timeLimit = 60;
        }

        public override void Init()
        {
            base.Init();
            Level.player.y -= glassRows * Global.TILE_WIDTH;
        }

        /// <summary>
        /// The glass rows go on top of the starting rows, laid out as FillRow lays its rows.
        /// </summary>
        protected override void levelSetup()
        {
            base.levelSetup();
            for (int row = startingRows + 1; row <= startingRows + glassRows; row++)
            {
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    addThing(new GlassBlock(i, Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - row * Global.TILE_WIDTH, 0));
                }
            }
        }

        protected override void dropHazard(double rand)
        {
            addThing(Place(new Block(0, 0, 0), rand));
        }

        protected override bool cleared()
        {
            foreach (Thing block in Things["Block"])
            {
                if (block is GlassBlock)
                {
                    return false;
                }
            }
            return true;
        }

        protected override bool failed()
        {
            return timePlayed >= timeLimit;
        }
    }
}
