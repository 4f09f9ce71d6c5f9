using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud
{
    /// <summary>
    /// The single-player combo multiplier (x1 to x4) beside the combo meter, shown as a sprite
    /// frame. It pops when the value changes and slides off screen with the rest of the HUD
    /// outside play, like ComboNumberPlayerOne does for multiplayer.
    /// </summary>
    class ComboNumber : Thing
    {
        int previousIndex;
        private Vector2 startPos;
        private float _scale = 1;

        public ComboNumber(int _x, int _y)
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
            // Multiplier 1 uses frame 0.
            spriteIndex = Global.COMBOMULTIPLIER - 1;
            // Pop to scale 4 only from rest at 1, so a change during a pop does not restart it.
            if (previousIndex != Global.COMBOMULTIPLIER - 1 && scale == 1)
            {
                _scale = 4;
            }
            previousIndex = spriteIndex;

            if (scale == _scale) _scale = 1;
            if (scale > 3) _scale = 1;
            float nextScale = MathHelper.Lerp(scale, _scale, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            // Settle exactly on 1 once easing back makes no further progress.
            if (nextScale == scale && _scale == 1) nextScale = 1;
            scale = nextScale;

            // Slides 128 px up with the HUD in READY, TUTORIAL and TREASURE, and back in PLAY.
            if (Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL" || Global.GAMESTATE == "TREASURE")
            {
                y = MathHelper.Lerp(y, startPos.Y - 128, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            if (Global.GAMESTATE == "PLAY")
            {
                y = MathHelper.Lerp(y, startPos.Y, 5.5f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }
    }
}
