/*
 * Shows a character's description as a one-line scrolling marquee on the character-select menu.
 * FixedUpdate waits a short delay, then steps x one pixel left per update, and snaps x back to
 * startingX once x has travelled the measured width of the text. Draw paints the text twice, the
 * second copy one text-width to the right, so the loop reads as continuous. Any change to text
 * restarts the delay and the position, and the description is visible only while the
 * character-select screen is.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;



namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.CharacterSelect
{
    class CharacterDescription : Thing
    {
        public string text = "default";

        float scrollSpeed = 0.72f;

        int displayLength = 10;

        SpriteFont font;

        string displayText;

        int positionInString;

        public int startingX = Main.gameWidth / 4 - 160;

        public int startingY = Main.gameHeight / 4 + 113;

        float offset;

        ACTimer MarqueeTimer = new ACTimer();

        float wait = 20;

        String previousText = "";

        public CharacterDescription() : base(0,0)
        {
            font = Main.content.Load<SpriteFont>("font_SuperNew");

            // Characters that the font lacks are drawn as '[' instead of making SpriteFont throw.
            font.DefaultCharacter = '[';

            position.X = startingX;
            position.Y = startingY;
            layer = 0.5f;

            camera = Global.CAMERAMENU;
        }

        void MarqueeUpdate(object sender, EventArgs e)
        {

            text = text.Substring(1) + text[0];
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // The text is measured again on every update, so a new text at once gets the right
            // wrap distance and the right spacing for the second drawn copy.
            offset = font.MeasureString(text).X;

            if (wait > 0)
            {
                wait--;
            }
            else
            {
                x = (x - 1);
            }

            // Example: with text 100 pixels wide, the snap happens when x has moved 101 pixels
            // left of startingX.
            if(Math.Abs(startingX - x) > offset)
            {
                x = startingX;
            }



            // A change is found by comparing against the last text seen. After a change the
            // marquee waits 32 updates before it moves, longer than the initial 20.
            if(previousText != text)
            {
                wait = 32;
                previousText = text;
                x = startingX;
            }
            visible = MainMenuScreen.characterSelect.visible;

        }

        public override void Draw()
        {
            base.Draw();

            SPPGraphics.DrawString(font, text, new Vector2(position.X, position.Y), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer);
            // This copy trails one measured text-width behind the first, so it fills the gap the
            // first leaves as it scrolls.
            SPPGraphics.DrawString(font, text, new Vector2(position.X + offset, position.Y), Color.White * spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer);
        }
    }
}
