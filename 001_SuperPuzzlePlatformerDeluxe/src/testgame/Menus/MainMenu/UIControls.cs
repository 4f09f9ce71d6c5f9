using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
    /// <summary>
    /// The select and back prompts in the top right corner of the menus, with the icons of the
    /// keys or buttons last used. It fades in once the title has been passed and out again when
    /// the title waits for start.
    /// </summary>
    class UIControls : Thing
    {
        private SpriteFont font;

        public UIControls() : base(0, 0)
        {
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            position.X = Main.gameWidth / 2 - 6;
            position.Y = 6;
            spriteAlpha = 0;
            camera = Global.CAMERAMENU;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            float target = MainMenuScreen.title.state == "START" ? 0 : 1;
            spriteAlpha = MathHelper.Lerp(spriteAlpha, target, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw()
        {
            if (visible)
            {
                Color color = Color.White * spriteAlpha;
                Main.DrawFormattedText(font, "@ SELECT", position, color, Align.Right, SPPKeys.Confirm, SPPInputProfiles.SinglePlayer);
                Main.DrawFormattedText(font, "@ BACK", new Vector2(position.X, position.Y + 12), color, Align.Right, SPPKeys.Cancel, SPPInputProfiles.SinglePlayer);
            }
        }
    }
}
