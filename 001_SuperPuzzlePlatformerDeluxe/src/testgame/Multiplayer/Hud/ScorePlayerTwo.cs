/*
 * Shows player two's score in the HUD as a six-digit, zero-padded number that counts up toward
 * Multiplayer.PLAYER_TWO_SCORE instead of jumping to it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud
{
    class ScorePlayerTwo : Things.Hud.Score
    {
        public ScorePlayerTwo(int x, int y)
            : base(x, y)
        {
            position.X = x - 10;
            position.Y = y + 7;
            layer = 1 * 0.00001f;

            font = Main.content.Load<SpriteFont>("font_Score_small_map_b");
            font.DefaultCharacter = '[';
            fontBack = Main.content.Load<SpriteFont>("font_Score_small_map_back");
            fontBack.DefaultCharacter = '[';

            prefixLength = 6;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (scoreApproach < Multiplayer.PLAYER_TWO_SCORE)
            {
                // Each step adds one hundredth of the remaining gap, rounded up, so it adds at
                // least 1 while below the target. A gap of 250 adds 3.
                scoreApproach += (float)Math.Ceiling((Multiplayer.PLAYER_TWO_SCORE - scoreApproach) / 100f);
            }
            text = ((long)scoreApproach).ToString();

            //add 0s
            prefix = "";
            // A score of 1234 gives the prefix "00" and a prefixOffset of 16. Scores with six or
            // more digits get no prefix.
            for (int s = 0; s < prefixLength - text.Length; s++)
            {
                prefix += "0";
            }
            prefixOffset = (prefix.Length * 8);
        }
    }
}
