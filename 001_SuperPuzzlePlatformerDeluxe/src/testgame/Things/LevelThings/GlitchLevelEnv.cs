using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// The glitch level's frame around the play area, showing one of the seven level environments:
    /// 0 tech, 1 forest, 2 ruins, 3 caves, 4 ice, 5 mansion, 6 moon. In single player (id 0) each
    /// hazard wave brings its level's environment; players 1 and 2 show the environment their
    /// MultiplayerGlitchLevel side is in.
    /// </summary>
    class GlitchLevelEnv : Thing
    {
        private Texture2D[] environments = {
            Main.content.Load<Texture2D>("Env/Environment01b"),
            Main.content.Load<Texture2D>("Env/Forest"),
            Main.content.Load<Texture2D>("Env/Environment02b"),
            Main.content.Load<Texture2D>("Env/Environment03c"),
            Main.content.Load<Texture2D>("Env/Environment04"),
            Main.content.Load<Texture2D>("Env/Environment05"),
            Main.content.Load<Texture2D>("Env/MoonLevel")
        };

        /// <summary>
        /// The single-player hazard waves in environment order (see GlitchLevel.SpawnBlock).
        /// </summary>
        private int[] hazardWaves = { 1, 6, 7, 8, 9, 10, 11 };

        public int currentEnvironment = AC.RandomInt(7);
        private int id;

        public GlitchLevelEnv(int xOffset, int _id)
            : base(0, 0, null, 0, 0)
        {
            id = _id;
            layer = 0.19f;
            // Placed like LevelEnvironment; the multiplayer sides pass -100 and 100.
            position.X = Global.PLAY_AREA_OFFSET_X - 54 + xOffset;
            position.Y = Global.PLAY_AREA_OFFSET_Y - 32;
            sprite = environments[currentEnvironment];
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (id == 1)
            {
                currentEnvironment = MultiplayerGlitchLevel.currentEnvironmentPlayer1;
            }
            else if (id == 2)
            {
                currentEnvironment = MultiplayerGlitchLevel.currentEnvironmentPlayer2;
            }
            else
            {
                int index = System.Array.IndexOf(hazardWaves, Global.CURRENT_WAVE);
                if (index >= 0)
                {
                    currentEnvironment = index;
                }
            }
            sprite = environments[currentEnvironment];
        }
    }
}
