/*
 * Places a pointer sprite on the level-select map each heartbeat. Its position is a fixed offset
 * chosen by the map's currentSelection, plus the map's own x and y, plus a sine sway on x. Because
 * of this the pointer follows the map as the map moves, and it draws on the menu camera.
 */
using System;
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect
{
    internal class Hand : Thing
    {
        private readonly LevelSelectMenuB map;
        private Vector2 positionOffset;
        private float wave;

        public Hand(LevelSelectMenuB _map)
            : base(0, 0)
        {
            map = _map;
            sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");
            camera = Global.CAMERAMENU;
            layer = 0.33f;
            positionOffset = new Vector2(10, 10);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Only selections 0 to 7 set an offset. Any other value keeps the previous offset,
            // which starts as (10, 10) from the constructor.
            switch (map.currentSelection)
            {
                case 0:
                    positionOffset = new Vector2(-12*4, -5.5f*4);
                    break;
                case 1:
                    positionOffset = new Vector2(5*4, -8*4);
                    break;
                case 2:
                    positionOffset = new Vector2(20.5f*4, 0);
                    break;
                case 3:
                    positionOffset = new Vector2(-2.5f*4, -18*4);
                    break;
                case 4:
                    positionOffset = new Vector2(-16*4, -17.5f*4);
                    break;
                case 5:
                    positionOffset = new Vector2(15.5f*4, -22*4);
                    break;
                case 6:
                    positionOffset = new Vector2(27.75f*4, -15*4);
                    break;
                case 7:
                    positionOffset = new Vector2(14.5f*4, -7.25f*4);
                    break;
            }

            // Sway is sin(wave + 120 degrees) times 4, so it ranges from -4 to 4 pixels; at wave 0
            // it is about 3.46. It is computed before wave advances, so each frame uses the
            // previous step's phase.
            var sway = (float) Math.Sin(((wave + 120)*Math.PI/180))*4;
            // wave grows by 8 per step, scaled by elapsed seconds and fpsToFrame.
            wave += 8*(float) gameTime.ElapsedGameTime.TotalSeconds*fpsToFrame;
            // The offset is relative to the map's origin, then shifted by a fixed -44 on x and +52
            // on y.
            x = positionOffset.X + map.x + sway - 44;
            y = positionOffset.Y + map.y + 44 + 8;
        }
    }
}
