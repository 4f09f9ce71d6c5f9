/*
 * A HUD banner that counts the player into a round. On the first run it sets the state to
 * TUTORIAL, adds a tutorial display and waits; otherwise it sets the state to READY. Its timer
 * runs only while the game is neither paused nor in the tutorial. The banner eases from squashed
 * to full size and shows itself. At zero it switches the game state to PLAY and plays its breaking
 * animation, and it removes itself a little over a second later.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.Tutorial;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class ReadyBreak : Thing
    {
        bool once = false;
        /// <summary>
        /// Counts down from 2.5 seconds: the banner shows at 1.2, collapses vertically below 0.2,
        /// starts play at 0 and is removed at -1.12.
        /// </summary>
        private float timer = 2.5f;
        private float amplitude = 4f;
        private float shake = 50f;

        public ReadyBreak() : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Effects/ReadyBreak");
            camera = Global.CAMERAHUD;
            spriteWidth = 260;
            spriteHeight = 36;
            width = 260;
            height = 36;
            AddAnimation("READY", 45, new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 });
            AddAnimation("BREAK", 45, new int[] { 9, 10, 11, 10, 11, 11, 11, 11, 11, 11, 11, 10, 10, 9, 9 });
            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4;
            origin.X = sprite.Width / 2;
            origin.Y = spriteHeight / 2;
            currentAnim = "READY";
            scaleXY.Y = .01f;
            scaleXY.X = 100;


            if (Global.firstTime)
            {
                Global.GAMESTATE = "TUTORIAL";
                Main.level.addThing(new TutorialDisplay());
            }
            else
            {
                Global.GAMESTATE = "READY";

            }
            isAnimated = false;
        }
        protected override void animationComplete()
        {
            base.animationComplete();
            isAnimated = false;
            // Holds index 8, the last of the nine READY frames; the BREAK sequence rests on index
            // 0 instead.
            animIndex = 8;
            if (currentAnim == "BREAK")
            {
                animIndex = 0;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {

            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PAUSED")
            {
                // The timer stays frozen during the tutorial, so the countdown starts only once
                // the state changes.
                if (Global.GAMESTATE != "TUTORIAL")
                {
                    timer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }

                if (Global.GAMESTATE == "READY")
                {
                    // Below 0.2 the height eases toward -0.01, slightly past zero; between 0.2 and
                    // 1.6 both scales ease toward 1.
                    if (timer < .2f)
                    {
                        scaleXY.Y = MathHelper.Lerp(scaleXY.Y, -.01f, 22 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    }
                    else if (timer < 1.6)
                    {                        
                        scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1f, 04 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                        scaleXY.X = MathHelper.Lerp(scaleXY.X, 1f, 16 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    }

                    // Visibility is set only in the READY state, so once play starts the banner
                    // stays shown until it is removed.
                    if (timer <= 1.2)
                    {
                        position.Y = MathHelper.Lerp(position.Y, Main.gameHeight / 4, 12 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                        visible = true;
                        isAnimated = true;
                    }
                    else
                    {
                        visible = false;
                        isAnimated = false;
                    }
                }

                if (timer <= -1.12)
                {
                    Main.level.removeThing(this);
                }

                // Runs every frame from zero on: the squash is applied once, and the state is
                // forced to PLAY, which ends the READY branch above. The height then eases back to
                // 1 at rate 22, about 0.37 of the gap per frame at 60 frames a second.
                if (timer <= 0f)
                {
                    if (!once)
                    {
                        squashAndStretch(gameTime);
                        once = true;
                        isAnimated = true;
                    }

                    Global.GAMESTATE = "PLAY";
                    currentAnim = "BREAK";
                    scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1f, 22 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                }
            }
        }



        public void squashAndStretch(GameTime gameTime)
        {
            if (Global.SHAKEAMPLITUDE > 0)
            {
                float heart = (float)Math.Sin(shake * Math.PI / 180);
                shake += (50 * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60f;
                Global.SHAKEAMPLITUDE -= 18f * (float)gameTime.ElapsedGameTime.TotalSeconds;

                scaleXY.Y = 1 + ((heart * Global.SHAKEAMPLITUDE) * -91.4f);
                scaleXY.X = 1 + ((heart * Global.SHAKEAMPLITUDE) * -91.4f);
            }
        }
    }
}
