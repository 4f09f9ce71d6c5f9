/*
 * A thrown bomb that falls under its own simple gravity, comes to rest on blocks or the play-area
 * floor, blinks on a shrinking timer and then explodes. The blink timer drives the countdown,
 * while Heartbeat handles movement every frame. The two share only the bomb's position and
 * animation state. When the count runs out, Boom spawns a BombDestroy and a BombDamage carrying
 * the thrower's id and direction, then removes the bomb from the level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Bomb : Thing
    {
        private Vector2 moveVelocity;
        private bool onGround;
        /// <summary>
        /// Grace period in heartbeats. It is refilled to 16 whenever the bomb touches ground, and
        /// onGround only turns false after 16 heartbeats in a row with no block beneath.
        /// </summary>
        private int isLandedTimer;
        private Player player;
        private int dir;
        /// <summary>
        /// Blinks left before the explosion. Each timer tick spends one, so the eighth tick calls
        /// Boom.
        /// </summary>
        private int numOfBlinks = 8;
        private ACTimer blinkTimer = new ACTimer();

        public Bomb(int x, int y, Player _player, int _dir) : base(0,0)
        {
            type = "Bomb";
            player = _player;
            dir = _dir;
            sprite = Main.content.Load<Texture2D>("Bomb");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 12;
            height = 16;
            isAnimated = true;
            position.X = x;
            position.Y = y;
            layer = 0.202f;
            
            spriteOrigin.X = 6;
            spriteOffset.X = -2;
            AddAnimation("default", 30, new int[] { 0,1 });
            
            // Each tick lowers this by 60. If a new interval applies to the next wait, the waits
            // run 580, 520, 460 and so on down to 160, and the blinks quicken toward the
            // explosion.
            blinkTimer.Interval = 580;
            blinkTimer.Enabled = true;
            blinkTimer.Elapsed += new TickEventHandler(BlinkUpdate);
        }

        protected override void animationComplete()
        {
            base.animationComplete();
            // Stops after one pass so each blink plays the two frames once; BlinkUpdate rewinds
            // animIndex and restarts it.
            isAnimated = false;
        }
        void BlinkUpdate(object sender, System.EventArgs e)
        {
            numOfBlinks--;
            blinkTimer.Interval -= 60;
            animIndex = 0;
            animSpeed += 2;
            isAnimated = true;
            if(numOfBlinks <= 0) { 
                Boom();
                // Stops the timer so that no later tick, with numOfBlinks already at or below
                // zero, runs Boom a second time.
                blinkTimer.Stop();
            }
        }
        private void Boom() {
            Main.level.addThing(new BombDestroy(x-8,y,0));
            // Damage is placed toward the bomb's lower middle and tagged with the thrower's id,
            // which BombDamage uses to choose its power.
            Main.level.addThing(new BombDamage(x + 2,y + 8, dir, player.id));
            Main.level.removeThing(this);
        }


        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // At or past the bottom of the play area, the bomb is clamped onto that edge and
            // treated as landed.
            if (position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height)
            {
                position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;
                isLandedTimer = 16;
                onGround = true;
            }
            else
            {
                if (!onGround)
                {
                    position.Y += (float)(moveVelocity.Y * gameTime.ElapsedGameTime.TotalSeconds);
                    // Gravity adds a fixed 3 per heartbeat once the bomb is lower than one tile
                    // above the play area's top; higher up, the speed is held at 14.
                    if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height)
                    {
                        moveVelocity.Y += 3f;
                    }
                    else
                    {
                        moveVelocity.Y = 14;
                    }
                }
                else
                {
                    // Preset fall speed used the moment onGround clears, so a bomb that loses its
                    // support starts falling at 160 rather than from rest.
                    moveVelocity.Y = 160;
                }    
            }
            // Probes 0.1 below the bomb so that a bomb resting exactly on a block still registers
            // contact.
            Thing collider = checkBlocks(position.X,position.Y + 0.1f);
            if (collider != null)
            {
                // Dust spawns only on the heartbeat of landing, not on every heartbeat spent
                // resting.
                if(!onGround) {
                    onGround = true;
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2));
                }
                isLandedTimer = 16;
                // Invisible walls count as ground but don't snap the bomb onto their top.
                if (collider.tag != "InvisibleWall")
                {
                    position.Y = collider.position.Y - height;
                }
            }
            else
            {
                if (isLandedTimer <= 0)
                {
                    onGround = false;
                }
                else
                {
                    isLandedTimer--;
                }
            }
        }
    }
}
