/*
 * Pops a rating word above a player. setWord chooses the word frame, places it over the owner,
 * squashes and stretches it and starts a shake; FixedUpdate then eases the scale back, runs the
 * shake and fades the word out as a three-second timer runs down, hiding it once nearly
 * transparent.
 */
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud
{
    class Adjectives : zaltazo.Thing
    {
        private float defaultAlivetime = 3f;
        private float aliveTimer = 0f;
        private bool transitioning = false;

        //shake
        private float shakeAmount = 50f;
        private float shakeAmplitude = 0f;

        zaltazo.Player owner;

        public Adjectives(int _x, int _y, zaltazo.Player _owner)
            : base(0, 0, null, 0, 0)
        {
            owner = _owner;
            sprite = Main.content.Load<Texture2D>("Effects/AdjectivesSmall");
            aliveTimer = 0;

            spriteWidth = 96;
            spriteHeight = 16;

            width = 87;
            height = 21;

            spriteOrigin.Y = spriteHeight / 2;
            spriteOrigin.X = spriteWidth / 2;

            position.X = _x;
            position.Y = _y;

            layer = .05f;

            // Animate is overridden empty, so these frames never advance on their own; only
            // setWord picks the frame.
            AddAnimation("adjectives", 44, new int[] { 0,1,2,3,4,5,6,7,8,9 });
        }

        public void setWord(int word)
        {
            if(owner == null)
            {
                return;
            }

            Main.level.addThing(new AdjectiveFadeout(this));

            // Words are numbered from 1, so word 1 shows frame 0; any previous word is replaced.
            spriteIndex = word - 1;
            aliveTimer = defaultAlivetime;

            scaleXY.Y = 0.5f;

            // Only a word that had already faded gets the wide horizontal stretch; a word replaced
            // while visible keeps its current width.
            if (spriteAlpha < 0.1f)
            {
                scaleXY.X = 3f;
            }
            shakeAmplitude = 82;

            x = owner.x;
            y = owner.y - height;
        }

        public override void Animate(GameTime gameTime)
        {
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            shake();

            // Each fixed update subtracts 1/30, so the 3-second timer lasts 90 updates.
            aliveTimer -= 1 / 30f;

            scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1f, 0.1f);
            scaleXY.X = MathHelper.Lerp(scaleXY.X, 1f, 8 / 30f);

            // Alpha is the timer capped at 1 plus the remaining vertical squash: at first 1 - (0.5
            // - 1) = 1.5, so visible fading starts only in the last second.
            spriteAlpha = Math.Min(1f, aliveTimer) - (scaleXY.Y - 1);

            if(spriteAlpha < 0.01f)
            {
                // A spriteIndex of -1 hides the word.
                spriteIndex = -1;
            }
        }

        private void shake()
        {
            if (shakeAmplitude > 0)
            {
                // The phase advances 50 degrees per call while the amplitude decays by 0.77. On
                // the first call sin 50° ≈ 0.766, times 63.1 and -0.55, gives an offset of about
                // -26.6.
                float sine = (float)Math.Sin((shakeAmount * Math.PI) / 180);
                shakeAmount += 50;

                shakeAmplitude *= 0.77f;
                spriteOffset.X = sine * shakeAmplitude * -0.55f;
            }
        }

        public override void Draw()
        {
            base.Draw();
        }

    }
}
