/*
 * Places a single environment texture, chosen by path, 54 pixels left of and 32 pixels above the
 * play-area origin, at depth 0.19, between the blocks and the background art.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class LevelEnvironment : Thing
    {
        #region Constructors

        /// <summary>
        /// Without an argument, the default environment texture path is loaded.
        /// </summary>
        public LevelEnvironment(string midForegroundImage = "Env/Environment01b", bool scroll = false)
            : base(0, 0, null, 0, 0)
        {
            layer = 0.19f; // between blocks and art
            sprite = Main.content.Load<Texture2D>(midForegroundImage);
            position.X = Global.PLAY_AREA_OFFSET_X - 54;
            position.Y = Global.PLAY_AREA_OFFSET_Y - 32;
        }        
        #endregion Constructors
    }
}
