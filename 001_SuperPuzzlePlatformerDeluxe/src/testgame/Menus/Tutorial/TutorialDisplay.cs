using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Tutorial
{
    /// <summary>
    /// First-play help shown by ReadyBreak while GAMESTATE is "TUTORIAL": the controls, with the
    /// icons of the bound keys or buttons, over a dark box. The player can already move and shoot.
    /// Confirm ends the tutorial: GAMESTATE goes to "READY", so ReadyBreak's countdown runs, and
    /// the help is not shown again this run.
    /// </summary>
    class TutorialDisplay : Thing
    {
        private SpriteFont font;
        private Texture2D box = Main.content.Load<Texture2D>("Menus/BlackSquare");

        private string[] lines = { "@ MOVE LEFT", "@ MOVE RIGHT", "@ JUMP", "@ SHOOT", "@ ALTERNATE FIRE", "@ PAUSE", "PRESS @ TO PLAY" };
        private SPPKeys[] keys = { SPPKeys.Left, SPPKeys.Right, SPPKeys.Jump, SPPKeys.Shoot, SPPKeys.AltShoot, SPPKeys.Start, SPPKeys.Confirm };

        public TutorialDisplay() : base(0, 0)
        {
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4 - 48;
            layer = 0.01f;
            camera = Global.CAMERAHUD;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.GAMESTATE == "TUTORIAL" && SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
            {
                Global.firstTime = false;
                Global.GAMESTATE = "READY";
                Kill();
            }
        }

        public override void Draw()
        {
            if (visible)
            {
                SPPGraphics.Draw(box, new Vector2(position.X - 64, position.Y - 6), null, Color.White * 0.8f, 0, Vector2.Zero,
                    new Vector2(128f / box.Width, (lines.Length * 14 + 10f) / box.Height), SpriteEffects.None, layer + 0.001f);

                for (int i = 0; i < lines.Length; i++)
                {
                    Main.DrawFormattedText(font, lines[i], new Vector2(position.X, position.Y + i * 14), Color.White, Align.Center, keys[i], SPPInputProfiles.SinglePlayer);
                }
            }
        }
    }
}
