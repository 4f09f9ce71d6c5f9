/*
 * Shows a banner announcing an unlocked level, outfit, challenge or special challenge.
 * newUnlockMessage plays a fanfare, stores the type and display name, and sets state to "IN".
 * While the state is "IN", Heartbeat eases the banner from its off-screen start toward (20, 16),
 * ducks the music and waits for any key. That key sets state to "OUT", which eases the banner
 * back, shrinks it and hides it. Draw renders the wavy heading and two text lines only while the
 * state is "IN", but draws the background bars in both states so they can animate away.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus
{
    class UnlockMessage : Thing
    {
        public Texture2D unlockImage;
        public string typeOfUnlock = "";
        public string nameOfUnlock = "";
        private Vector2 startPos;
        private Vector2 destination;
        private SpriteFont font;
        private SpriteFont fontLarge;
        private SpriteFont fontLargeBack;
        private SoundEffect sound;
        private float backAlpha;
        private float wave;
        /// <summary>
        /// The state starts as "OUT", so until newUnlockMessage is called, Heartbeat eases the
        /// banner toward its start position and then hides it.
        /// </summary>
        public string state = "OUT";
        /// <summary>
        /// This is the lerp rate per second. At 60 fps each step covers 8/60, about 13%, of the
        /// remaining distance. Background alpha, and the scale when shrinking, use double this
        /// rate.
        /// </summary>
        private int moveSpeed = 8;
        public UnlockMessage()
            : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            // The horizontal origin is the middle of the texture. The same origin is also passed
            // to every text draw in Draw.
            spriteOrigin.X = sprite.Width / 2;
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            // With DefaultCharacter set, characters the font lacks are drawn as '[' instead of
            // making the string draw fail.
            font.DefaultCharacter = '[';
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';
            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';
            camera = Global.CAMERAMENU;
            x = -140;
            y = 16;
            layer = 0.000005f;
            destination = new Vector2(20, 16);
            // startPos is captured only after x and y are set, so "OUT" returns the banner to
            // (-140, 16). The destination shares that y, so the slide is horizontal.
            startPos = new Vector2(x, y);
            
            sound = Main.content.Load<SoundEffect>("audio/unlock_fanfare");
        }

        /// <summary>
        /// The meaning of _pos depends on _type: an index into the level-select names, an outfit
        /// number from 1 to 8, or an index into a challenge list. An outfit number outside 1 to 8,
        /// or an unknown type, leaves nameOfUnlock holding the previous message's name.
        /// </summary>
        public void newUnlockMessage(string _type, int _pos)
        {
            sound.Play(Global.sfxVolume, 0, 0);
            state = "IN";
            typeOfUnlock = _type;
            if (typeOfUnlock == "level")
                nameOfUnlock = MainMenuScreen.levelSelect.names[_pos];
            else if (typeOfUnlock == "outfit")
            {
                switch (_pos)
                {
                    case 1: nameOfUnlock = "Ninja"; break;
                    case 2: nameOfUnlock = "Jetpack"; break;
                    case 3: nameOfUnlock = "Hachimaki"; break;
                    case 4: nameOfUnlock = "Rocket Man"; break;
                    case 5: nameOfUnlock = "Domino Mask"; break;
                    case 6: nameOfUnlock = "Cyborg"; break;
                    case 7: nameOfUnlock = "Skull Man"; break;
                    case 8: nameOfUnlock = "Space Suit"; break;
                }
            }
            else if (typeOfUnlock == "challenge")
                nameOfUnlock = Challenges.challenges[_pos];
            else if (typeOfUnlock == "special challenge")
                nameOfUnlock = SpecialChallenges.challenges[_pos];
        }
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (state == "IN")
            {
                visible = true;
                Main.musicManager.duck(-1);
                // The step is scaled by elapsed seconds times 60, so wave grows by 0.13 per frame
                // at 60 fps, about 7.8 per second, at any frame rate.
                wave += 0.13f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                backAlpha = MathHelper.Lerp(backAlpha, 0.75f, moveSpeed*2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                
                // A lerp only approaches its target, so x snaps to the destination once it is
                // within one pixel.
                if (Math.Abs(x - destination.X) < 1)
                    x = destination.X;
                // Scale eases toward 60. It is the scale passed for both background bars in Draw.
                scale = MathHelper.Lerp(scale, 60, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // A key press is accepted only within 8 pixels of the destination, so input
                // arriving early in the slide-in is ignored.
                if (Math.Abs(x - destination.X) < 8 && SPPInput.CheckPressed(SPPKeys.AnyKey, SPPInputProfiles.SinglePlayer, ""))
                {
                    // This pairs with the duck call that runs on every "IN" frame, releasing the
                    // music as the banner leaves.
                    Main.musicManager.unDuck();
                    state = "OUT";
                }
            }
            else if (state == "OUT")
            {
                backAlpha = MathHelper.Lerp(backAlpha, 0, moveSpeed*2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                scale = MathHelper.Lerp(scale, 0, moveSpeed*2 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Visibility drops once the banner is within 0.1 pixels of its start, while alpha
                // and scale keep easing toward 0.
                if(Math.Abs(position.X - startPos.X) < 0.1)
                    visible = false;
            }
        }
        public override void Draw()
        {
            // also draw the 'unlocked!   new level: blahblah' text in the very middle
            if (state == "IN")
            {
                string heading = "UNLOCKED";
                float xOffset = 0;
                int i = 0;
                // Each letter is placed after the measured widths of the letters before it. Each
                // letter also bobs by up to 2 pixels on a sine with phase wave + (i + 1) * 30.
                // Because i increments first, the first letter uses wave + 60.
                foreach (char c in heading)
                {
                    i += 1;
                    float waveOf = (float)Math.Sin(wave + ((i + 1) * 30)) * 2;
                    SPPGraphics.DrawString(fontLarge, c.ToString(), new Vector2((int)position.X + 94 + xOffset, (int)position.Y + 40 + waveOf), (Color.White *spriteAlpha),
                        0, spriteOrigin, new Vector2(scaleXY.X * 1, scaleXY.Y * 1),
                        spriteEffect, layer - 0.002f);
                    // This draws a second copy of the letter in the back font, offset 2 pixels
                    // right and down, at a slightly different layer.
                    SPPGraphics.DrawString(fontLargeBack, c.ToString(), new Vector2((int)position.X + 94 + xOffset + 2, (int)position.Y + 40 + waveOf + 2), (Color.White * spriteAlpha),
                        0, spriteOrigin, new Vector2(scaleXY.X * 1, scaleXY.Y * 1),
                        spriteEffect, layer - 0.0019f);
                    xOffset += fontLarge.MeasureString(c.ToString()).X;
                }
                string typeLine = "New " + typeOfUnlock + ":";
                string nameLine = nameOfUnlock.ToUpperInvariant();
                SPPGraphics.DrawString(font, typeLine.ToUpperInvariant(), new Vector2((int)position.X + 146 - font.MeasureString(typeLine.ToUpperInvariant()).X / 2, (int)position.Y + 72), (Color.White * spriteAlpha),
                    0, spriteOrigin, new Vector2(scaleXY.X * 1, scaleXY.Y * 1),
                    spriteEffect, layer - 0.002f);
                SPPGraphics.DrawString(font, nameOfUnlock.ToUpperInvariant(), new Vector2((int)position.X  + 146 - font.MeasureString(nameLine).X/2, (int)position.Y + 92), (Color.White *spriteAlpha),
                    0, spriteOrigin, new Vector2(scaleXY.X * 1, scaleXY.Y * 1),
                    spriteEffect, layer - 0.002f);
            }
            // One bar is drawn 48 pixels above the banner at the eased backAlpha and one 48 pixels
            // below at a fixed 0.94. Both are drawn outside the "IN" check.
            DrawSprite(sprite, (int)x, (int)y - 48, backAlpha, 0, scale, layer, 1.0f, 1, 1);
            DrawSprite((int)x, (int)y + 48, sprite, 0.94f, 0, scale, 5.0f, layer - 0.001f, 1, 1, 1);
        }
    }
}
