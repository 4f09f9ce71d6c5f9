using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.CharacterSelect
{
    /// <summary>
    /// One tile of the character select grid, centred on its position: the outfit's portrait for
    /// slots 1 to 9, a question mark for the random slot 10. A slot that cannot be picked yet shows
    /// its portrait as a dark silhouette. CharacterSelectScreen moves the tile; startPos is its
    /// place relative to the panel.
    /// </summary>
    class CharacterSelection : Thing
    {
        public Vector2 startPos;

        private int index;
        private SpriteFont font;

        public CharacterSelection(int x, int y, int _index) : base(0, 0)
        {
            index = _index;
            startPos = new Vector2(x, y);
            position = startPos;

            // Portraits are in slot order in playerImages: slot 1 (Cape) is frame 0, slot 9
            // (Space Suit) frame 8.
            if (index < 10)
            {
                sprite = Main.content.Load<Texture2D>("Menus/HighScore/playerImages");
                spriteWidth = 32;
                spriteHeight = 32;
                spriteIndex = index - 1;
            }
            spriteOffset = new Vector2(-16, -16);

            font = Main.content.Load<SpriteFont>("SuperAlpha");
            font.DefaultCharacter = '[';

            layer = 0.11f;
            camera = Global.CAMERAMENU;
            visible = false;
        }

        /// <summary>
        /// The same rule as CharacterSelectScreen's Confirm: the slot's characterUnlocks entry,
        /// and for the Space Suit also AstroCharUnlocked.
        /// </summary>
        private bool isPickable()
        {
            if (index == 10)
            {
                return true;
            }
            return Global.characterUnlocks[index - 1] && (index != 9 || Global.AstroCharUnlocked);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Visibility follows the character select screen, as its description does.
            visible = MainMenuScreen.characterSelect.visible;

            int shade = isPickable() ? 255 : 40;
            r = shade;
            g = shade;
            b = shade;
        }

        public override void Draw()
        {
            base.Draw();

            if (visible && index == 10)
            {
                Vector2 size = font.MeasureString("?");
                SPPGraphics.DrawString(font, "?", new Vector2((int)(position.X - size.X / 2), (int)(position.Y - size.Y / 2)), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, layer);
            }
        }
    }
}
