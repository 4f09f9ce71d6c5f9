/*
 * A screen transition that switches Main.level to a target level, one step per tick of a shared
 * ACTimer. In boxesFromTop mode, each tick adds a row of squares until there are 14. The next tick
 * kills everything in the level's mode7 group, and the tick after that changes rooms. Instant mode
 * skips the rows. Between ticks, Heartbeat grows and spins the squares, and Draw renders them with
 * one TransitionSquare sprite on the menu camera.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class Transition : Thing
    {
        private TransitionType transitionType;
        public enum TransitionType
        {
            instant,
            boxesFromTop,
        }

        private bool transitionComplete;

        List<Square> spritePieces = new List<Square>();

        private Level target;

        /// <summary>
        /// The grid is 11 columns by 14 rows, with squares every squareWidth × 2 = 32 px.
        /// boxesFromTop therefore needs 14 + 2 = 16 ticks to finish.
        /// </summary>
        int maxwidth = 11, squareWidth = 16, maxHeight = 14;

        /// <summary>
        /// Static, so each new Transition replaces the shared timer and hooks its own tick handler
        /// to it.
        /// </summary>
        public static ACTimer step;

        int pos = 0,
            row = 0;

        bool removedBackground = false;

        public Transition(Level _target, TransitionType _transitionType) : base()
        {
            type = "transition";

            sprite = Main.content.Load<Texture2D>("Effects/TransitionSquare");
            // Centre of the 16 px square, so each piece scales and turns around its middle.
            spriteOrigin = new Vector2(8, 8);

            layer = 0;
            camera = Global.CAMERAMENU;

            transitionType = _transitionType;
            target = _target;

            position.X = Main.gameWidth / 4 - 160;
            position.Y = 0;

            step = new ACTimer(100);
            step.Elapsed += new TickEventHandler(tick);
            step.Enabled = true;
        }

        void tick(Object sender, EventArgs e)
        {
            if (transitionType == TransitionType.boxesFromTop)
            {
                if (row < maxHeight)
                {

                    for (int i = 0; i < maxwidth; i++)
                    {
                        // The square in column i of row r sits at (position.X + 32i, position.Y +
                        // 32r).
                        spritePieces.Add(new Square(position.X + (i * squareWidth * 2), position.Y + (row * squareWidth * 2)));
                    }


                    row++;
                }
                else
                {
                    // Clearing the mode7 background and changing rooms happen on separate ticks.
                    if (!removedBackground)
                    {
                        foreach (Thing th in Main.level.Things["mode7"])
                        {
                            th.Kill();
                        }

                        removedBackground = true;
                    }
                    else
                    {                        
                        gotoNextRoom();
                    }
                }
            }
            else if (transitionType == TransitionType.instant)
            {
                if (!removedBackground)
                {
                    foreach (Thing th in Main.level.Things["mode7"])
                    {
                        th.Kill();
                    }

                    removedBackground = true;
                }
                else
                {
                    gotoNextRoom();
                }

            }

        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (transitionType == TransitionType.boxesFromTop)
            {
                spritePieces.ForEach(s =>
                {
                    if (s != null)
                    {
                        // Rates are given per 1/60 s and scaled by elapsed time, so speed does not
                        // depend on frame rate. A new square starts at scale 0 and reaches about
                        // 3.5 after half a second (0.116 × 30).
                        s.scale += 0.116f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        s.rotation += 0.12217305f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }
                });
            }
        }

        /// <summary>
        /// Stops the timer first so no further tick runs this again. With a null target nothing
        /// else happens. Otherwise the old level is ended and emptied, this transition is removed
        /// from it, and the target becomes Main.level.
        /// </summary>
        private void gotoNextRoom()
        {
            step.Stop();

            if (target != null)
            {
                Main.level.EndLevel();
                Main.level.removeAllThings();
                Main.level.removeThing(this);


                Main.level = target;
            }

        }

        public override void Draw()
        {
            spritePieces.ForEach(s =>
            {
                if (s != null)
                {
                    DrawSprite(sprite, (int)s.position.X, (int)s.position.Y, spriteAlpha, s.rotation, s.scale, layer, 1, 1, 1);
                }
            });
        }
    }

    /// <summary>
    /// Data for one transition piece. Scale and rotation start at 0, so each square grows in from
    /// nothing.
    /// </summary>
    class Square
    {
        internal Vector2 position;
        internal float scale;
        internal float rotation;

        internal Square(float _x, float _y)
        {
            position.X = _x;
            position.Y = _y;
        }
    }
}
