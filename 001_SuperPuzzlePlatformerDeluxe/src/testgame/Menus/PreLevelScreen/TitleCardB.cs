using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    /// <summary>
    /// Name card of the pre-level screens: slides in like a SlidingGraphic, holds, and slides out.
    /// An image, if given, is drawn at the card's place and the text 32 pixels right of it, in the
    /// large font over its back copy.
    /// </summary>
    class TitleCardB : SlidingGraphic
    {
        private string text;
        private SpriteFont fontLarge;
        private SpriteFont fontLargeBack;

        public TitleCardB(string _text, Texture2D _image, Vector2 _startPos, Vector2 _destination, Vector2 _exitPos, int _speed, float _layer = 0.5f, float _holdTime = 0.85f)
            : base(null, _startPos, _destination, _exitPos, _speed, _layer, _holdTime)
        {
            text = _text;
            sprite = _image;

            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';
            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';
        }

        public override void Draw()
        {
            base.Draw();

            if (visible)
            {
                Vector2 textPos = new Vector2((int)x + 32, (int)y);
                SPPGraphics.DrawString(fontLarge, text, textPos, Color.White * spriteAlpha, 0, Vector2.Zero, 1f, SpriteEffects.None, layer);
                SPPGraphics.DrawString(fontLargeBack, text, textPos, Color.White * spriteAlpha, 0, Vector2.Zero, 1f, SpriteEffects.None, layer + 0.001f);
            }
        }
    }
}
