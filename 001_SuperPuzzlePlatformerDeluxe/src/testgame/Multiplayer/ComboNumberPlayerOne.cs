/*
 * Draws player one's combo multiplier as a HUD digit that pops larger whenever the multiplier
 * changes and slides away and back as the game state changes. Each Heartbeat reads
 * Multiplayer.PLAYER_ONE_COMBOMULTIPLIER, eases scale toward a target, and lerps y against the
 * position recorded at construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    class ComboNumberPlayerOne : Thing
    {
        int previousIndex;
        private Vector2 startPos;
        private float _scale = 1;

        public ComboNumberPlayerOne(int _x, int _y)
            : base(0, 0)
        {
            sprite = Main.content.Load<Texture2D>("HUDs/ComboNumbers");
            position.X = _x;
            position.Y = _y;
            spriteWidth = 14;
            spriteHeight = 18;
            AddAnimation("normal", 0, 0, 1, 2, 3);
            isAnimated = true;
            currentAnim = "normal";

            layer = 8 * 0.00001f;
            camera = Global.CAMERAHUD;

            startPos = new Vector2(x, y);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // A multiplier of 1 shows sprite index 0, a multiplier of 2 shows index 1, and so on.
            spriteIndex = Multiplayer.PLAYER_ONE_COMBOMULTIPLIER - 1;
            // A pop starts only from rest at scale 1, so a change that arrives during a pop does
            // not restart it.
            if (previousIndex != Multiplayer.PLAYER_ONE_COMBOMULTIPLIER - 1 && scale == 1)
            {
                _scale = 4;
            }
            previousIndex = spriteIndex;

            if (scale == _scale) _scale = 1;
            // Once scale passes 3 the target falls back to 1, so the digit eases up toward 4 and
            // then returns. At 60 fps the factor is 3*dt≈0.05, so the first step is 1 + 0.05*3 =
            // 1.15.
            if (scale > 3) _scale = 1;
            float nextScale = MathHelper.Lerp(scale, _scale, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            // Settle exactly on 1 once easing back makes no further progress.
            if (nextScale == scale && _scale == 1) nextScale = 1;
            scale = nextScale;

            // exit animation
            if (Global.GAMESTATE == "READY")
            {
                // In READY the digit lerps toward 128 pixels above its start, and in PLAY it lerps
                // back at a faster rate.
                y = MathHelper.Lerp(y, startPos.Y - 128, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            if (Global.GAMESTATE == "PLAY")
            {
                y = MathHelper.Lerp(y, startPos.Y, 5.5f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }
    }
}
