/*
 * Drives a saw blade that pops up and down from its ChainSawBlock owner, killing a living player
 * on contact while the game is in "PLAY". While the owner is landed, the blade cycles between two
 * states. In state 1 it sinks to the owner's top and waits upDelay seconds, shaking the owner in
 * the last half second. In state 2 it rises 15 pixels and holds for upTime seconds. While the
 * owner is airborne, the blade just follows the owner's vertical velocity. Killing it spawns a
 * flare and four debris pieces.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings {
    class ChainSaw : Thing {
 


        float dir = 1f;
        /// <summary>
        /// Cycle phase: 1 means lowering or waiting, and 2 means rising or holding up.
        /// </summary>
        int state = 1;
        float rotation = 0;

        ChainSawBlock owner;
        Vector2 ownerStartPos;
        Vector2 startPos;

        public bool dead = false;

        /// <summary>
        /// Seconds spent waiting in the current state. It is reset to 0 on each state change.
        /// </summary>
        public float counter = 0;
        public float upTime = 1.5f;
        float speed = 0;

        SoundEffect boom;

        /// <summary>
        /// Seconds to wait at the bottom before rising. It is whole seconds only, because the field
        /// is an int.
        /// </summary>
        public int upDelay = 0;
        public ChainSaw(ChainSawBlock _owner, int _upDelay = 1) : base(0,0, null, 0,0) {

            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 8;
            height = 15;
            // Placed 2 pixels right of the owner's x and level with its top.
            position.X = _owner.x + 2;
            position.Y = _owner.y;
            upDelay = _upDelay;
            layer = 0.2031f;
            AddAnimation("anim", 60, new int[]{50,51,52});
            origin.X = 7;
            origin.Y = 7;

            spriteOffset.X = 3;
            spriteOffset.Y = 6;
            spriteOrigin = new Vector2(-2, -1);
            currentAnim = "anim";
            owner = _owner;
            ownerStartPos = owner.position;

            startPos = position;

        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Nothing moves or kills while the player is dead or the game is paused, so the cycle
            // freezes in place.
            if (Global.GAMESTATE == "PLAY" && Level.player.playerState == "ALIVE")
            {

                Player p = checkCollisionPlayer(position.X, position.Y);
                if (p != null)
                {
                    if (p.playerState == "ALIVE")
                    {
                        p.Dying();
                    }
                }

                if (owner.isLanded)
                {

                    if (state == 1)
                    {
                        // Larger y is lower, so this keeps the blade from sinking below the
                        // owner's top.
                        if (owner.y < y)
                        {
                            y = owner.y;
                        }

                        // The blade slides down at 8 px/s. The wait timer only runs once the blade
                        // is flush with the owner.
                        if ((owner.y - y) > 0)
                        {
                            y += 8 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else
                        {
                            counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        if (counter > upDelay)
                        {
                            state = 2;
                            counter = 0;
                        }

                        // The shake starts half a second before rising. With upDelay 1, a counter
                        // of 0.6 rotates the owner by one of the listed degree values converted to
                        // radians by 0.017453292 (π/180); at or below 0.5 the rotation is reset.
                        if (counter > upDelay - 0.5f) {
                            owner.spriteRotation = AC.ChooseFloat(new float[6] { 5.5f, -3.5f, 1f, -2f, 3f, -5f }) * 0.017453292f;
                        }else
                        {
                            owner.spriteRotation = 0;
                        }

                        
                    } else if (state == 2)
                    {

                        // The blade rises at 8 px/s until it sits 15 pixels above the owner, and
                        // only then does the hold timer run.
                        if ((owner.y - 15) < y)
                        {
                            y -= 8 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else
                        {
                            counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        if (counter > upTime)
                        {
                            state = 1;
                            counter = 0;
                        }
                    }
                }

                if (!owner.isLanded)
                {
                    // The blade rides along with a falling or moving owner so that it stays
                    // attached.
                    y += owner.moveVelocity.Y;
                }

                // The clamp is repeated after the airborne move, so the blade ends each tick no
                // lower than the owner.
                if (owner.y < y)
                {
                    y = owner.y;
                }
                
            }

        }

        public override void Kill()
        {
            base.Kill();
            Main.level.addThing(new FlareEffect((int)x,(int)y, 0, 0, 2.5f));
            // Each debris piece gets a third argument spaced 90 apart (10, 100, 190, 280) to
            // spread them in four directions.
            Main.level.addThing(new Debris((int)x+4, (int)y, 10f, 59, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 100f, 58, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 190f, 49, true));
            Main.level.addThing(new Debris((int)x + 4, (int)y, 280f, 48, true));
        }


    }
}
