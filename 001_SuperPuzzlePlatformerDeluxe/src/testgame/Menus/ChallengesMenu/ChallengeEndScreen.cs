/*
 * Runs the screen shown after a challenge ends: it saves the game, shows a highscore background
 * with the menu camera squashed flat, and after a timer adds a YES/NO retry prompt.
 * ChallengeEndScreen owns the one-shot timer, and its callback adds the ChallengeEndDisplay. The
 * display unfolds the camera back to full height and gives it a short damped wobble. It draws a
 * wavy title and two options. Confirming YES reloads the current level, and confirming NO goes to
 * the main menu, through a Transition that the load flag allows to start only once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu
{
    class ChallengeEndScreen : Level
    {
        /// <summary>
        /// One-shot delay before the prompt appears; the handler stops it after its first tick.
        /// </summary>
        ACTimer wait = new ACTimer();

        public ChallengeEndScreen()
        {
        }

        public override void Init()
        {
            base.Init();

            // The game is saved as soon as the screen starts, before the player chooses anything.
            Main.SaveGame();

            wait.Interval = (500);
            wait.Enabled = true;
            // The handler is attached after Enabled is set but in the same Init call, so the first
            // Elapsed still reaches it.
            wait.Elapsed += new TickEventHandler(timer);

            addThing(new HighscoreBackground());

            // Squashes the menu camera almost flat; ChallengeEndDisplay.Heartbeat lerps ScaleY
            // back to 1, giving an unfolding effect.
            Main.cameraMenu.ScaleY = 0.01f;
        }

        private void timer(object sender, EventArgs e)
        {
            // Disabling and stopping on the first tick makes the prompt get added exactly once.
            wait.Enabled = false;
            wait.Stop();

            addThing(new ChallengeEndDisplay());
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
        }
    }

    /// <summary>
    /// YES/NO prompt drawn on the menu camera; selection 1 retries the current level, selection 2
    /// returns to the main menu.
    /// </summary>
    class ChallengeEndDisplay : Thing
    {
        SpriteFont font;

        Texture2D title = Main.content.Load<Texture2D>("Menus/TryAgain");
        Texture2D options = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuOptions");
        Texture2D selector = Main.content.Load<Texture2D>("Menus/PauseMenu/PauseMenuSelector");

        /// <summary>
        /// Wobble strength, set to 10 when the prompt first becomes visible and reduced by 18 per
        /// second, so the wobble lasts about 0.56 s.
        /// </summary>
        float amplitute;
        /// <summary>
        /// Wobble phase in degrees, starting at 50 and growing by 50 per 60 fps tick.
        /// </summary>
        float shake = 50;

        float wave;

        /// <summary>
        /// Highlighted option, kept in 1..2 by wrapping in Heartbeat.
        /// </summary>
        float selection = 1;

        float selectorScaleY = 1;

        /// <summary>
        /// Set by the first confirm so repeated presses cannot queue a second Transition.
        /// </summary>
        bool load;

        /// <summary>
        /// Colour of the highlighted option, re-picked every fixed step.
        /// </summary>
        Color color = Color.White;

        public ChallengeEndDisplay()
        {
            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            sprite = null;

            camera = Global.CAMERAMENU;

            spriteWidth = 320;
            spriteHeight = 220;

            // Origin and offset both sit at the box centre (160, 110), so rotation and scaling
            // pivot there.
            spriteOrigin.X = spriteWidth / 2;
            spriteOrigin.Y = spriteHeight / 2;

            spriteOffset.X = spriteOrigin.X;
            spriteOffset.Y = spriteOrigin.Y;

            // Divides by 4 rather than 2, apparently because of how the menu camera scales
            // coordinates; the box is then moved left by half its width plus 20.
            position.X = Main.gameWidth / 4 - spriteWidth / 2 - 20;
            position.Y = Main.gameHeight / 4 - spriteHeight / 2 - 2;

            layer = 0.5f;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            // Any value other than 1, 2 or 3 keeps the previous colour.
            int c = AC.ChooseInt(3, 1, 2);

            if (c == 1)
                color = Color.HotPink;
            else if (c == 2)
                color = Color.LightBlue;
            else if (c == 3)
                color = Color.GreenYellow;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Factor 0.1*dt*60 closes 10% of the gap to 1 per tick at 60 fps, from 0.01 to about
            // 0.65 after ten ticks.
            Main.cameraMenu.ScaleY = MathHelper.Lerp(Main.cameraMenu.ScaleY, 1, 0.1f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60);

            // 8 degrees per 60 fps tick (480 per second) drives the title wave in Draw.
            wave += 8 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;

            selectorScaleY = MathHelper.Lerp(selectorScaleY, 1, 0.10f);

            // On the first Heartbeat where the prompt is not visible, the wobble is started and
            // the prompt is made visible.
            if (visible == false)
            {
                amplitute = 10;
                visible = true;
            }

            if(SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
            {
                selection--;
                // A doubled selector height that eases back to 1 gives each move a short stretch.
                selectorScaleY = 2;
            }
            else if (SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
            {
                selection++;
                selectorScaleY = 2;
            }

            // Wraps the two options: moving up from 1 gives 0, which becomes 2, and moving down
            // from 2 gives 3, which becomes 1.
            selection = (selection > 2) ? 1 : (selection < 1) ? 2 : selection;

            if (SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
            {
                if (selection == 1)
                {
                    if (!load)
                    {
                        load = true;
                        Main.level.addThing(new Transition(Global.loadCurrentLevel(), Transition.TransitionType.instant));
                    }
                }
                else if (selection == 2)
                {
                    if (!load)
                    {
                        load = true;
                        Main.level.addThing(new Transition(Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));
                    }
                }
            }

            // Runs after the ScaleY lerp, so while the wobble is active it overwrites both camera
            // scales.
            jiggle(gameTime);
        }

        private void jiggle(GameTime gameTime)
        {
            if (amplitute > 0)
            {
                // Converts shake from degrees to radians for the oscillation.
                float sin = (float)Math.Sin(shake * (3.14159265358979 / 180.0));
                shake += 50 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                amplitute -= 18 * (float)gameTime.ElapsedGameTime.TotalSeconds;

                // With amplitude 10 and sine 1, ScaleX becomes 0.96 and ScaleY 0.95; the negative
                // factors make a positive sine squash the camera.
                Main.cameraMenu.ScaleX = 1 + (sin * amplitute) * -0.004f;
                Main.cameraMenu.ScaleY = 1 + (sin * amplitute) * -0.005f;
            }
        }

        public override void Draw()
        {
            base.Draw();

            if (visible)
            {
                int size = 4;

                // Draws the title as 37 strips 4 pixels wide, each lifted by its own sine, to make
                // a ripple.
                for (int i = 0; i <= 36; i++)
                {
                    // Phases step 120 degrees between neighbouring strips, and the result spans
                    // -0.5..0.5 pixels.
                    float sin = (float)Math.Sin((wave + (i + 1) * 120) * 0.01745329251994329500) * 0.5f;

                    int columns = title.Width / size;

                    // Maps strip index to a cell in a grid title.Width/4 wide; for indices inside
                    // the first row the source x is simply i*4.
                    int row = i / columns;
                    int column = (i - (row * columns));

                    spriteBox = new Rectangle(column * size, row * size, size, 16);

                    // Strips are laid side by side 4 pixels apart, starting 264 pixels right of
                    // the box position.
                    SPPGraphics.Draw(title, new Vector2((int)position.X + (size * i) + 33 * 8, (int)position.Y + (int)spriteOffset.Y - 28 + sin + 108), 
                        spriteBox, new Color(r, g, b), spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
                        new Vector2(scaleXY.X, scaleXY.Y), spriteEffect, layer - 0.001f);
                }

                if (selection == 1)
                {
                    // The selector sits at y+117 for YES and y+140 for NO, matching the two text
                    // rows 23 pixels apart.
                    DrawSprite(selector, (int)position.X + 124, (int)position.Y + 117, 1, 0, 1, layer - 0.0001f, 1, 1, 1);
                    // Text scale is multiplied by the menu camera scale so the words follow the
                    // unfold and wobble; the unselected option is drawn gray.
                    SPPGraphics.DrawString(font, "YES", new Vector2((int)position.X + 8 + Main.gameWidth / 2, (int)position.Y + 49 + ((Main.gameHeight / 2) - 20)), color * spriteAlpha, 0,
                                              spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    SPPGraphics.DrawString(font, "NO", new Vector2((int)position.X + 12 + Main.gameWidth / 2, (int)position.Y + 72 + ((Main.gameHeight / 2) - 20)), Color.Gray * spriteAlpha, 0,
                                              spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                }
                else if (selection == 2)
                {
                    DrawSprite(selector, (int)position.X + 124, (int)position.Y + 140, 1, 0, 1, layer - 0.0001f, 1, 1, 1);
                    SPPGraphics.DrawString(font, "YES", new Vector2((int)position.X + 8 + Main.gameWidth / 2, (int)position.Y + 49 + ((Main.gameHeight / 2) - 20)), Color.Gray * spriteAlpha, 0,
                                              spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                    SPPGraphics.DrawString(font, "NO", new Vector2((int)position.X + 12 + Main.gameWidth / 2, (int)position.Y + 72 + ((Main.gameHeight / 2) - 20)), color * spriteAlpha, 0,
                                              spriteOrigin, new Vector2(scaleXY.X * scale * Main.cameraMenu.ScaleX, scaleXY.Y * scale * Main.cameraMenu.ScaleY), spriteEffect, layer - 0.002f);
                }
            }
        }
    }
}
