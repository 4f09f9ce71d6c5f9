/*
 * Decorative tile that shows a random frame from the GlitchBlocks sheet and, at irregular
 * intervals, jumps to a new random frame with random sign flips on its scale. The first frame is
 * picked in the constructor. Init starts lightningTimer and hooks up its handler, and each tick
 * then picks the next frame, the flips and the next interval, so the timer keeps firing at uneven
 * gaps for as long as it runs.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class GlitchEffect : Thing
    {
        ACTimer lightningTimer = new ACTimer();
        
        /// <summary>
        /// The base is built at 0,0 and the position is set afterwards from _x and _y; origin and
        /// offset at 8 centre the 16-px tile.
        /// </summary>
        public GlitchEffect(int _x, int _y)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("GlitchBlocks");
            spriteWidth = 16;
            spriteHeight = 16;
            
            width = 16;
            height = 16;

            isAnimated = true;

            position.X = _x;
            position.Y = _y;

            layer = 0.12f;

            origin.X = 8; origin.Y = 8;
            spriteOffset.X = 8; spriteOffset.Y = 8;

            // Frames 0 to 40 appear once each and 41 appears 25 times, so 25 of the 66 entries
            // weight the pick toward 41.
            spriteIndex = AC.ChooseInt(new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 
                    21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 
                    41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 
                    41, 41, 41, 41, 41
        });
        }

        public override void Init()
        {
            base.Init();
            // The 2310 interval is replaced by a random pick before Init returns, so the first
            // tick already follows the random list.
            lightningTimer.Interval = 2310;
            lightningTimer.Enabled = true;
            lightningTimer.Elapsed += new TickEventHandler(lightning);
           
            lightningTimer.Interval = AC.ChooseInt(new int[] { 15900, 250, 2500, 19500, 4100, 2900, 2990, 2500, 17000, 30000, 31000, 5000, 6000, 20, 10, 15, 12, 400 });
        }
        void lightning(object sender, EventArgs e)
        {
            // Choosing a new interval on every tick keeps the gaps uneven, ranging across the
            // small and large values in the list.
            lightningTimer.Interval = AC.ChooseInt(new int[] { 15900, 250, 2500, 19500, 4100, 2900, 2990, 2500, 17000, 30000, 31000, 5000, 6000, 20, 10, 15, 12, 400 });

            spriteIndex = AC.ChooseInt(new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 
                    21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 
                    41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 41, 
                    41, 41, 41, 41, 41
        });

            // Each axis is set to -1 or 1 on its own, so the tile can be flipped on either axis,
            // both, or neither.
            scaleXY.X = AC.ChooseInt(new int[] { -1, 1 });
            scaleXY.Y = AC.ChooseInt(new int[] { -1, 1 });
        
        }

    }
}
