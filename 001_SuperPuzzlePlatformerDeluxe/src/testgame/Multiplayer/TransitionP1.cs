/*
 * Draws a transition for player one's camera that fills the screen with squares, one row per tick
 * of a step timer. In `boxesFromTop` mode each tick adds a row of 15 squares until 18 rows exist;
 * after that the next tick only stops the timer. Heartbeat grows and spins every square for the
 * first 1.4 s. When all rows are placed, Draw shows a skull and, once only, adds a `WIN(2)` if
 * player two is alive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer {
    /// <summary>
    /// A square's scale starts at 0, so it is invisible until Heartbeat grows it.
    /// </summary>
    class Square{
        internal Vector2 position;
        internal float scale;
        internal float rotation;
        internal Square(float _x, float _y){
            position.X = _x;
            position.Y = _y;
        }
    }
    class TransitionP1 : Thing {
        public enum TransitionType
        {
            instant,
            boxesFromTop,
        }

        TransitionType transitionType;
        bool transitionComplete = false;
        Level target;
        int pos = 0;
        /// <summary>
        /// Makes sure the `WIN` Thing is added only once, even though Draw runs every frame.
        /// </summary>
        bool once = false;
        int row = 0;
        //USED BY TRANSITIONS
        List<Square> spritePieces = new List<Square>();
        /// <summary>
        /// Each Elapsed event from this timer calls `tick`, and the timer runs from construction.
        /// </summary>
        ACTimer step = new ACTimer(100);
        int maxwidth = 15;
        int squareWidth = 16;
        int maxHeight = 18;
        float counter = 0;

        Texture2D skull1 = Main.content.Load<Texture2D>("Menus/HighScore/BigSkull");

        public TransitionP1(TransitionType _transitionType) : base(0, 0, null, 0, 0) {
            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            // The origin is the centre of a 16-px square, so rotation and scale pivot about the
            // middle.
            spriteOrigin = new Vector2(squareWidth / 2, squareWidth / 2);
            layer = 1E-06f;
            camera = Global.CAMERAPLAYER1;
            this.transitionType = _transitionType;

            position.X = Main.gameWidth / 4 - 240;
            position.Y = 24;

            step.Elapsed += tick;
            step.Enabled = true;
        }
        /// <summary>
        /// Squares are spaced 32 px apart (twice the width), so a full grid spans 15 × 32 = 480 px
        /// by 18 × 32 = 576 px from the start position.
        /// </summary>
        void tick(object sender, EventArgs e) {
            if (this.transitionType == TransitionType.boxesFromTop) {
                if (row < this.maxHeight) {

                    for (int i = 0; i < maxwidth; i++) {
                        this.spritePieces.Add(new Square(position.X + i * squareWidth * 2, position.Y + row * squareWidth * 2));
                    }
                    row++;
                    
                } else {
                    // Once all rows exist, the next tick only stops the timer.
                    gotoNextRoom();

                }   
            } else if (this.transitionType == TransitionType.instant) {
                gotoNextRoom();
            }
        }

        public override void Heartbeat(GameTime gameTime) {
            base.Heartbeat(gameTime);

            // `counter` holds seconds since creation, and it gates the animation.
            counter += 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (counter < 1.4f && transitionType == TransitionType.boxesFromTop) {
                this.spritePieces.ForEach(s => {
                    // Rates are per 1/60 s scaled by dt: +0.116 scale and 7° per frame-equivalent,
                    // i.e. about 6.96 scale and 420° per second.
                    s.scale += 0.116f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    s.rotation += 7* (float)Math.PI/180f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                });
            }
            
        }

        void gotoNextRoom() {
            step.Stop();
        }

        public override void Draw() {
            if (this.row >= this.maxHeight) {
                DrawSprite(skull1, Main.gameWidth / 4 - 148, Main.gameHeight / 4 - 32, 1f, 0f, 2, 0f, 1, 1, 1);
                if (!once) {
                    once = true;
                    // The win is given to player two only if player two is still alive when the
                    // grid completes.
                    if (Level.playerTwo.isAlive) {
                        Main.level.addThing(new WIN(2));
                    }
                }

            }

            this.spritePieces.ForEach(s => {
                DrawSprite(sprite, (int)s.position.X, (int)s.position.Y, spriteAlpha, s.rotation, s.scale, layer, 1, 1, 1);
            });
            
        }
    }
}
