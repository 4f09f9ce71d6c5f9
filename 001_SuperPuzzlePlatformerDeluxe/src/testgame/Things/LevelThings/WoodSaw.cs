/*
 * A hazard that falls until it lands on a block, then crawls around the outside of landed blocks
 * and turns at their corners. It kills the player on contact and draws a spinning blade over its
 * body. Heartbeat drives all of this, but only while the game is playing and the player is alive.
 * move has two modes, chosen by onGround. In free fall, gravity applies until a block is found
 * beneath. In the crawl, six neighbour probes are refreshed every frame, and a small state machine
 * in directionH and directionV picks the next heading, which sets the velocity.
 */
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Menus;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class WoodSaw : Thing
    {
        public int direction = -1;
        public int directionH = -1;
        /// <summary>
        /// Heading on each axis as -1, 0 or 1; every turn in the crawl zeroes one axis, and the saw
        /// starts moving left.
        /// </summary>
        public int directionV;


        public Vector2 moveVelocity;
        public bool onGround;
        float isLandedTimer;
        public ACTimer onBlink = new ACTimer(90.0);
        public float isHitTimer;
        int speed = 56;
        float bladeAngle;

        Texture2D blades;

        /// <summary>
        /// Neighbour blocks are probed 4 pixels around the saw (0.1 below for down) on each crawl
        /// frame; a block that has not landed is treated as absent.
        /// </summary>
        Block left;
        Block right;
        Block up;
        Block down;
        Block downleft;
        Block downright;

        Thing cObject;

        public WoodSaw(int x, int y)
            : base(0, 0, null)
        {            
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            blades = Main.content.Load<Texture2D>("GiantWoodSawBlades");

            spriteWidth = 32;
            spriteHeight = 32;
            width = 24;
            height = 24;


            isAnimated = true;
            position.X = x;
            position.Y = y;
            layer = 0.201f;
            origin.X = 16;
            origin.Y = 16;

            spriteOffset.X = 12;
            spriteOffset.Y = 12;

            AddAnimation("default", 0, new int[] { 18 });
            currentAnim = "default";
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            base.Heartbeat(gameTime);

            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                // Turns the blade by 10 per second of frame time; because the angle decreases, the
                // blade always spins the same way.
                bladeAngle -= (float)gameTime.ElapsedGameTime.TotalSeconds * 10.0f;
                move(gameTime);
                updateCollision(gameTime);
            }
        }

        void move(GameTime gameTime)
        {
            // Contact is tested at the current position before moving, and only a player whose
            // state is ALIVE is sent to Dying.
            Player player = checkCollisionPlayer(position.X, position.Y);
            if (player != null)
            {
                if (player.playerState == "ALIVE")
                {
                    player.Dying();
                }


            }

            if (!onGround)
            {
                position.Y += (float)(moveVelocity.Y * gameTime.ElapsedGameTime.TotalSeconds);
                // Near the top of the play area the fall is held at a constant 14; below that line
                // it gains 3 per 60th of a second, which is 180 per second.
                if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height)
                {
                    moveVelocity.Y += (3.0f * (float)gameTime.ElapsedGameTime.TotalSeconds) * 60.0f;
                }
                else
                {
                    moveVelocity.Y = 14f;
                }
                
                cObject = checkBlocks(position.X , position.Y + .1f);
                if (cObject != null)
                {
                    onGround = true;
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    // Each landing adds 2 to the shared screen shake while the shake is under 12,
                    // so repeated landings top out at 13.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16 && Global.SHAKEAMPLITUDE < 12)
                    {
                        Global.SHAKEAMPLITUDE +=  2;
                    }
                    isLandedTimer = 16;
                    if (cObject.tag != "InvisibleWall")
                    {
                        // Puts the bottom of the box onto the block's top, except on an invisible
                        // wall, where the saw stays wherever the probe stopped it.
                        position.Y = cObject.position.Y - height;
                    }
                }
            }
            else
            {
                left = checkBlocks(position.X - 4, position.Y);
                right = checkBlocks(position.X + 4, position.Y);
                up = checkBlocks(position.X, position.Y - 4);
                down = checkBlocks(position.X, position.Y + .1f);
                downleft = checkBlocks(position.X - 4, position.Y + 4);
                downright = checkBlocks(position.X + 4, position.Y + 4);

                position.X += (float)(moveVelocity.X * gameTime.ElapsedGameTime.TotalSeconds);
                position.Y += (float)(moveVelocity.Y * gameTime.ElapsedGameTime.TotalSeconds);


                // Any probed block whose isLanded is false is dropped, so blocks that have not yet
                // landed give no support.
                if (left != null)
                {
                    if (left.isLanded == false)
                    {
                        left = null;
                    }
                }
                if (right != null)
                {
                    if (right.isLanded == false)
                    {
                        right = null;
                    }
                }
                if (up != null)
                {
                    if (up.isLanded == false)
                    {
                        up = null;
                    }
                }
                if (down != null)
                {
                    if (down.isLanded == false)
                    {
                        down = null;
                    }
                }
                if (downleft != null)
                {
                    if (downleft.isLanded == false)
                    {
                        downleft = null;
                    }
                }
                if (downright != null)
                {
                    if (downright.isLanded == false)
                    {
                        downright = null;
                    }
                }

                // The three heading checks below run in order within one frame, so a turn made by
                // one is acted on at once by the next. For example, reaching a wall while moving
                // left sets directionV to -1, and the climbing check then presses the saw to that
                // wall in the same frame.
                if (directionH == -1)
                {
                    // Moving left: a wall on the left with floor below turns the saw upward; floor
                    // alone keeps it on the floor's top.
                    if (down != null)
                    {
                        if (left != null)
                        {
                            directionV = -1;
                            directionH = 0;
                        }
                        else
                        {
                            position.Y = (down.y) - (height);
                        }
                    }
                    else
                    {
                        // With no floor below, the saw has passed an edge and turns downward,
                        // snapping against the side of the block below-right if one is there.
                        directionV = 1;
                        directionH = 0;
                        if (downright != null)
                        {
                            position.Y = (downright.y) - (height);
                            position.X = (downright.x) - (width);
                        }
                    }
                }

                if (directionV == -1)
                {
                    // Climbing: while a wall is on the left the saw stays pressed to it; once it
                    // is past the top, a block below-left marks the upper face, so the saw steps
                    // onto it and resumes moving left.
                    if (left != null)
                    {
                        position.X = left.x + (width / 2) + 3;
                    }
                    else if (downleft != null)
                    {
                        position.Y = (downleft.y) - (height);
                        position.X = (downleft.x) + (width / 2);
                        directionH = -1;
                        directionV = 0;
                    }
                }
                if (directionV == 1)
                {
                    // Descending: finding floor turns the saw back to the left on top of that
                    // floor; otherwise it keeps to a wall on its right.
                    if (down != null)
                    {
                        directionH = -1;




                        directionV = 0;
                        x -= 2;


                        position.Y = (down.y) - (height);
                    }
                    else if (right != null)
                    {
                        position.X = right.x - width - 2;
                    }
                }

                // Exactly one axis is nonzero, so the saw moves 56 per second along its current
                // heading.
                moveVelocity.X = directionH * speed;
                moveVelocity.Y = directionV * speed;
            }
        }   
        void updateCollision(GameTime gameTime)
        {

        }

        public override void Draw()
        {
            base.Draw();
            // The blade is drawn at the same point as the body, rotated by bladeAngle, at a layer
            // 0.00001 above the body's.
            DrawSprite(blades, (int)x, (int)y, 1.0f, bladeAngle, 1.0f, layer + 0.00001f, 1.0f, 1.0f, 1.0f);
        }
    }
}
