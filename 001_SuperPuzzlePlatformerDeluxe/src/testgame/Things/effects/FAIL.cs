/*
 * A HUD banner for a lost challenge that runs on its own countdown while the game is not paused.
 * It starts hidden and squashed flat and wide, then eases toward normal scale. It then appears and
 * sets the game state to OVER. Later it bursts into its disappearing animation, and finally it
 * starts a transition to the challenge end screen and removes itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class FAIL : Thing
    {
        bool once = false;
        /// <summary>
        /// Counts down from 1.5 seconds; the stages fire at 1.2, -1.1 and -1.7, which is 0.3, 2.6
        /// and 3.2 seconds of unpaused time after creation.
        /// </summary>
        private float timer = 1.5f;
        private float amplitude = 4f;
        private float shake = 50f;

        public FAIL() : base(0, 0, null)
        {
            sprite = Main.content.Load<Texture2D>("Effects/WIN");
            camera = Global.CAMERAHUD;
            spriteWidth = 86;
            spriteHeight = 48;
            width = 86;
            height = 48;

            AddAnimation("READY", 45, new int[] { 0, 1, 2, 1, 2, 3, 2, 3 });
            AddAnimation("DISSAPEAR", 30, new int[] { 3, 1, 0, 1, 0 });

            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4;
            origin.X = sprite.Width / 2;
            origin.Y = spriteHeight / 2 + 10;
            currentAnim = "READY";
            // Starts 0.01 tall and 100 wide; the Lerps in Heartbeat pull both scales toward 1.
            scaleXY.Y = .01f;
            scaleXY.X = 100;
            isAnimated = false;
            visible = false;
        }
        protected override void animationComplete()
        {
            base.animationComplete();
            isAnimated = false;
            // Holds index 7, the last of the eight READY frames, once an animation ends.
            animIndex = 7;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PAUSED")
            {

                timer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;

                // A Lerp whose factor is scaled by frame time eases exponentially: at 60 frames a
                // second, Y closes 4/60 of the remaining gap each frame and X closes 16/60.
                scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1f, 04 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                scaleXY.X = MathHelper.Lerp(scaleXY.X, 1f, 16 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                if (timer <= 1.2)
                {
                    if (Global.GAMESTATE != "OVER")
                    {
                        Global.GAMESTATE = "OVER";
                    }
                    position.Y = MathHelper.Lerp(position.Y, Main.gameHeight / 4, 12 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    isAnimated = true;
                    visible = true;
                }
                else
                {
                    visible = false;
                    isAnimated = false;
                }

                // This check comes before the disappear stage, so both run in the frame it fires.
                if (timer <= -1.7)
                {
                    Main.level.addThing(new Transition(Global.loadLevel<ChallengeEndScreen>(), Transition.TransitionType.boxesFromTop));
                    Main.level.removeThing(this);
                }

                if (timer <= -1.1f)
                {

                    if (!once)
                    {
                        squashAndStretch(gameTime);
                        once = true;
                        isAnimated = true;
                    }
                    currentAnim = "DISSAPEAR";
                }
            }
        }



        /// <summary>
        /// Gives a single jolt from the shared shake amplitude. The once flag means it runs one
        /// time only: it sets both scales from the sine of the phase times the amplitude, and
        /// drains the amplitude by 18 per second of frame time. The per-frame Lerps then ease the
        /// scale back to 1.
        /// </summary>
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
