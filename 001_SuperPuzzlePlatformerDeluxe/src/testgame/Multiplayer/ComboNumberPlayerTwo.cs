/*
 * Draws player two's combo multiplier digit on the HUD and makes it pop whenever the value
 * changes. Each Heartbeat maps Multiplayer.PLAYER_TWO_COMBOMULTIPLIER to a frame and lerps the
 * scale toward 4 and back to 1. It also slides the digit 128 pixels up during READY and back to
 * its start during PLAY.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    class ComboNumberPlayerTwo : Thing
    {
        public ComboNumberPlayerTwo( int _x, int _y ) : base( 0, 0 )
        {
            sprite = Main.content.Load<Texture2D>("HUDs/ComboNumbers");

            position.X = _x;
            position.Y = _y;

            spriteWidth = 14;
            spriteHeight = 18;

            AddAnimation("normal", 0, new[] { 0, 1, 2, 3 });
            isAnimated = true;

            currentAnim = "normal";

            layer = 0.00008f;

            camera = Global.CAMERAHUD;

            startPos = new Vector2( x, y );
        }

        private int previousIndex = 0;

        private Vector2 startPos;

        private float _scale = 1f;

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Multiplier 1 shows frame 0, multiplier 4 shows frame 3.
            spriteIndex = Multiplayer.PLAYER_TWO_COMBOMULTIPLIER - 1;

            // A pop only starts from rest. At 60 ticks per second each lerp covers 5% of the
            // remaining gap, so scale climbs from 1 toward 4, passes 3, is then sent back toward
            // 1, and snaps to 1 once it is within 0.001.
            if (previousIndex != Multiplayer.PLAYER_TWO_COMBOMULTIPLIER - 1 && scale == 1f)
            {
                _scale = 4f;
            }

            previousIndex = spriteIndex;

            if (scale == _scale)
            {
                _scale = 1f;
            }

            if (scale > 3f)
            {
                _scale = 1f;
            }

            scale = MathHelper.Lerp(scale, _scale, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);

            if (_scale == 1f && Math.Abs(scale - 1f) < 0.001f)
            {
                scale = 1f;
            }

            if (Global.GAMESTATE == "READY")
            {
                y = MathHelper.Lerp(y, (startPos.Y - 128), 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            else if (Global.GAMESTATE == "PLAY")
            {
                y = MathHelper.Lerp(y, startPos.Y, 5.5f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }
    }
}
