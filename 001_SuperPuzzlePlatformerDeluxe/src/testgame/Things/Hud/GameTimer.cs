using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud
{
    /// <summary>
    /// Round clock of a versus match, shown in whole seconds at the top centre of the screen. It
    /// runs only while the game is in PLAY and both players are alive. When it runs out, the
    /// player with the lower score dies, or both do on equal scores, which the level's own death
    /// flow turns into a win for the other player or a draw. A round time of -1 (INF) has no
    /// limit and shows nothing.
    /// </summary>
    class GameTimer : Thing
    {
        private SpriteFont font;
        private SpriteFont fontBack;

        /// <summary>
        /// Seconds left; below 0 for a round without a limit.
        /// </summary>
        private float timeLeft;
        private bool timeUp;

        public GameTimer(int _scale, int _seconds)
            : base(0, 0, null)
        {
            font = Main.content.Load<SpriteFont>("font_Score_map");
            font.DefaultCharacter = '[';
            fontBack = Main.content.Load<SpriteFont>("font_Score_map_back");
            fontBack.DefaultCharacter = '[';

            scale = _scale;
            timeLeft = _seconds;

            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4 - 96;
            layer = 0.00001f;
            camera = Global.CAMERAHUD;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (timeLeft < 0 || timeUp)
            {
                return;
            }

            if (Global.GAMESTATE == "PLAY" && Multiplayer.Multiplayer.PLAYER_ONE_STATE == "ALIVE" && Multiplayer.Multiplayer.PLAYER_TWO_STATE == "ALIVE")
            {
                timeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeLeft <= 0)
                {
                    timeLeft = 0;
                    timeUp = true;

                    // The lower score loses; on equal scores both go down and the round is a draw.
                    if (Multiplayer.Multiplayer.PLAYER_ONE_SCORE <= Multiplayer.Multiplayer.PLAYER_TWO_SCORE)
                    {
                        Level.playerOne.Dying();
                    }
                    if (Multiplayer.Multiplayer.PLAYER_TWO_SCORE <= Multiplayer.Multiplayer.PLAYER_ONE_SCORE)
                    {
                        Level.playerTwo.Dying();
                    }
                }
            }
        }

        public override void Draw()
        {
            if (timeLeft < 0)
            {
                return;
            }

            string text = ((int)Math.Ceiling(timeLeft)).ToString();
            // Centred on x; the back font drawn a pixel lower gives the digits their shadow.
            Vector2 textOrigin = new Vector2(font.MeasureString(text).X / 2, 0);
            SPPGraphics.DrawString(font, text, position, Color.White, 0f, textOrigin, scale, SpriteEffects.None, layer);
            SPPGraphics.DrawString(fontBack, text, new Vector2(position.X, position.Y + 1), Color.White, 0f, textOrigin, scale, SpriteEffects.None, layer * 2);
        }
    }
}
