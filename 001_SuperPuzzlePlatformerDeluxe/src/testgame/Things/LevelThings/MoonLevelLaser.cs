using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// A laser mounted in the wall left of the play area whose beam spans the play area. It rests
    /// at its start height; while active it comes down to three rows below the top, forcing the
    /// player down: a player whose head reaches the beam dies. It is active during wave 5 for the
    /// single player (id 0), and for 8 seconds after multiplayerForceDown is set for player 1 or 2.
    /// </summary>
    class MoonLevelLaser : Thing
    {
        public bool multiplayerForceDown;

        private int id;
        private float restY;
        private float downTimer;

        public MoonLevelLaser(int xOffset, int yOffset, int _id)
            : base(0, 0, null, 0, 0)
        {
            id = _id;
            sprite = Main.content.Load<Texture2D>("MoonLevelLaser");
            layer = 0.19f;
            // The emitter is drawn left of position; the beam starts at it.
            spriteOffset.X = -sprite.Width;
            position.X = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH - 8 + xOffset;
            position.Y = Global.PLAY_AREA_OFFSET_Y - 32 + yOffset;
            restY = position.Y;
        }

        private bool active
        {
            get { return id == 0 ? Global.CURRENT_WAVE == 5 : multiplayerForceDown; }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PLAY")
            {
                return;
            }
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (multiplayerForceDown)
            {
                downTimer += seconds;
                if (downTimer > 8f)
                {
                    downTimer = 0;
                    multiplayerForceDown = false;
                }
            }

            if (active)
            {
                float target = Global.PLAY_AREA_OFFSET_Y + 3 * Global.TILE_WIDTH - sprite.Height / 2;
                position.Y = MathHelper.Min(position.Y + 16f * seconds, MathHelper.Max(target, restY));

                Player p = id == 1 ? Level.playerOne : id == 2 ? Level.playerTwo : Level.player;
                float beamY = position.Y + sprite.Height / 2;
                if (p != null && p.playerState == "ALIVE" && p.x > position.X && p.x < position.X + Global.PLAY_AREA_WIDTH
                    && p.y - p.spriteOrigin.Y < beamY)
                {
                    p.Dying();
                }
            }
            else
            {
                position.Y = MathHelper.Max(position.Y - 32f * seconds, restY);
            }
        }

        public override void Draw()
        {
            base.Draw();
            if (visible && active)
            {
                // One pixel of the sheet stretched into a 2 px beam across the play area.
                SPPGraphics.Draw(sprite, new Vector2((int)position.X, (int)position.Y + sprite.Height / 2 - 1), new Rectangle(0, 0, 1, 1),
                                 Color.White * spriteAlpha, 0, Vector2.Zero, new Vector2(Global.PLAY_AREA_WIDTH, 2), SpriteEffects.None, layer);
            }
        }
    }
}
