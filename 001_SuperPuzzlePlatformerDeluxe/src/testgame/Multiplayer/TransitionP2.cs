/*
 * Covers the second player's camera with a grid of spinning, growing squares, then shows a skull
 * and adds a WIN result. Each Elapsed event of the step timer adds one row of 15 squares until 18
 * rows exist, then stops the timer; Heartbeat grows and rotates every square during the first 1.4
 * seconds after creation. Once all rows are placed, Draw shows the skull and, one time only, adds
 * WIN(1) if player one is alive, otherwise WIN(-1). With the instant type, the first tick stops
 * the timer without adding rows, so no squares, skull or WIN appear.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.LevelSelect;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transitions;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    class TransitionP2 : Thing
    {
        public enum TransitionType
        {
            instant,
            boxesFromTop,
        }
       
        TransitionType transitionType;
        bool transitionComplete = false;
        Level target;

        /// <summary>
        /// Every square added so far; each one is drawn every frame with its own scale and
        /// rotation.
        /// </summary>
        List<Square> spritePieces = new List<Square>();

        /// <summary>
        /// Built with 100 and hooked to tick in the constructor, so rows start appearing as soon as
        /// the object exists.
        /// </summary>
        ACTimer step = new ACTimer(100);

        int pos;
        int maxwidth = 15;
        int squareWidth = 16;
        bool once;
        int maxHeight = 18;

        Texture2D skull2 = Main.content.Load<Texture2D>("Menus/HighScore/BigSkull");


        int row = 0;

        float counter;

        public TransitionP2(TransitionType _transitionType)
            : base(0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            spriteOrigin = new Vector2(8, 8);
            layer = 0.000001f;
            camera = Global.CAMERAPLAYER2;
            transitionType = _transitionType;
            // Centres a 480-pixel grid: 15 squares at 32-pixel spacing is 480 wide.
            position.X = Main.gameWidth / 4 - 480 / 2;
            position.Y = 24;

            step.Elapsed += tick;
            step.Enabled = true;
        }

        void tick(object sender, EventArgs e)
        {
            switch (transitionType)
            {
                case TransitionType.instant:
                    gotoNextRoom();
                    break;

                case TransitionType.boxesFromTop:

                    if (row < maxHeight)
                    {
                        for (int i = 0; i < maxwidth; i++)
                        {
                            // Squares are spaced squareWidth * 2 = 32 pixels, so row 17 sits at y
                            // = 24 + 17 * 32 = 568.
                            spritePieces.Add(new Square(position.X + i * squareWidth * 2, position.Y + row * squareWidth * 2));
                        }
                        row++;
                    }
                    else
                    {
                        gotoNextRoom();
                    }
                    break;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Counts seconds since creation, shared by all squares, so rows added later get less
            // growth before the 1.4 s cutoff.
            counter += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (counter < 1.4f && transitionType == TransitionType.boxesFromTop)
            {
                spritePieces.ForEach(s => 
                {
                    // Scale grows by 0.116 per 1/60 s, about 9.7 over the full 1.4 s at that rate;
                    // rotation advances 0.122173048 per 1/60 s.
                    s.scale += 0.116f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    s.rotation += 0.122173048f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                });
            }
        }

        void gotoNextRoom()
        {
            step.Stop();
        }

        public override void Draw()
        {
            if (row >= maxHeight)
            {
                DrawSprite(skull2, (Main.gameWidth / 4) + 60, (Main.gameHeight / 4) - 32, 1, 0, 2, 0, 1, 1, 1);

                // Draw runs every frame, so the flag limits adding the WIN thing to a single time.
                if (!once)
                {
                    once = true;

                    if (Level.playerOne.isAlive == true)
                    {

                        Main.level.addThing(new WIN(1));
                    }
                    else
                    {
                        Main.level.addThing(new WIN(-1));
                    }
                }
            }

            spritePieces.ForEach(s =>
            {
                DrawSprite(sprite, (int)s.position.X, (int)s.position.Y, spriteAlpha, s.rotation, s.scale, layer, 1, 1, 1);
            });
        }
    }
}
