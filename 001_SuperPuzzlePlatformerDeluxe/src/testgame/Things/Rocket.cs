/*
 * A rocket projectile built on Bullet. The constructor picks a one-frame animation from the
 * shooter's power, and Init sets the facing for left, right or downward travel (dir 3), spawns a
 * launch effect and doubles the power. FixedUpdate moves the rocket, drops trail and smoke
 * effects, and raises its speed by 10% each unpaused step. Heartbeat kills the rocket once speed
 * passes 1 or it touches an InvisibleWall. Kill spawns explosions and removes the rocket from the
 * level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    //------------------------------------------------------
    // Rocket class

    // handles the rocket thing

    //------------------------------------------------------
    public class Rocket : Bullet
    {
        public int dir;
        public int power;
        /// <summary>
        /// Grows by 1/60 per unpaused fixed step. It first passes 0.19 on the 12th step (12 × 1/60
        /// = 0.2). It is never reset, so from then on a trail is spawned on every step.
        /// </summary>
        public float counter = 0;
        /// <summary>
        /// Counts trails, not steps: smoke appears when it reaches 4, so one smoke puff comes with
        /// every fourth trail.
        /// </summary>
        private float smokeCounter = 0;
        /// <summary>
        /// The rocket moves by BULLET_SPEED × speed, and speed is then multiplied by 1.1. Starting
        /// at 0.05, it needs 32 steps to pass 1 (0.05 × 1.1^32 ≈ 1.05), which is when Heartbeat
        /// kills the rocket.
        /// </summary>
        private float speed = 0.05f;
        /// <summary>
        /// Init multiplies power by this value, and trails divide by it to get the original tier
        /// back: power 3 becomes 6, and trails receive 3.
        /// </summary>
        private int powerMod = 2;        

        //------------------------------------------------------
        // constructor
        //------------------------------------------------------
        public Rocket(float x, float y, int direction, int playerId = 0)
            : base(x, y, direction, playerId)
        {
            dir = direction;
            type = "Bullet";
            tag = "Rocket";
            sprite = Main.content.Load<Texture2D>("Rockets");
            layer = 0.091f;
            position.X = x;
            position.Y = y;
            spriteWidth = 16;
            spriteHeight = 16;
            width = 16;
            height = 8;
            isAnimated = true;
            // Drops any animations the base constructor added, so only rocket frames remain.
            ClearAnimations();
            AddAnimation("Pwr1", 120, new int[] { 3 });
            // Kept hidden until Init has set the facing and origin, so a frame with the wrong
            // orientation is never drawn.
            visible = false;

            // Player 0 uses the global power and players 1 and 2 use their multiplayer values. Any
            // other id leaves power at 0.
            if (playerId == 0)
            {
                power = Global.BULLET_POWER;
            }
            else if (playerId == 1)
            {
                power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
            }
            else if (playerId == 2)
            {
                power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
            }

            // Only powers 1 to 4 choose an animation. For any other value this constructor sets no
            // currentAnim, although "Pwr1" is still registered.
            if (power == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (power == 2)
            {
                AddAnimation("Pwr2", 120, new int[] { 7 });
                currentAnim = "Pwr2";
            }
            else if (power == 3)
            {
                AddAnimation("Pwr3", 120, new int[] { 11 });
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 120, new int[] { 15 });
                currentAnim = "Pwr4";
            }
        }

        //------------------------------------------------------
        // Init

        // does any setup code that might be needed
        //------------------------------------------------------
        public override void Init()
        {
            // A left-facing rocket is flipped and gets a larger X origin shift (12 rather than 4)
            // so the mirrored image lines up. Its launch effect goes to the left of the rocket,
            // and a right-facing one goes to the right.
            if (dir == Global.LEFT) {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOrigin.X += 12;
                spriteOrigin.Y += 4;
                origin.Y += 4;
                Main.level.addThing(new BulletCreateEffect(position.X - spriteOrigin.X * 2 - 3, position.Y - spriteOrigin.Y - origin.Y, dir));
            } else if (dir == Global.RIGHT) {
                spriteEffect = SpriteEffects.None;
                spriteOrigin.X += 4;
                spriteOrigin.Y += 4;
                origin.Y += 4;
                Main.level.addThing(new BulletCreateEffect(position.X + spriteOrigin.X + 7, position.Y - spriteOrigin.Y - origin.Y, dir));
            } else if (dir == 3)
            {
                spriteEffect = SpriteEffects.None;
                spriteOrigin.X += 4;
                spriteOrigin.Y += 4;
                spriteRotation = MathHelper.PiOver2;
                origin.Y += 4;
                width = 6;
                height = 12;
            }
            // Init must run only once: a second call would double power again and shift the
            // origins a second time.
            power *= powerMod;
            visible = true;
        }

        //------------------------------------------------------
        // kill
        //------------------------------------------------------
        public override void Kill()
        {
            
                // The explosion count depends on the global power, not on this rocket's power.
                // Power 2 gives two explosions 3 px above and below the centre, and every other
                // value gives one.
                if (Global.BULLET_POWER == 1)
                {
                    Main.level.addThing(new RocketXplosion(position.X - spriteOrigin.X - 8, position.Y - spriteOrigin.Y - origin.Y - 8, dir));
                }
                else if (Global.BULLET_POWER == 2)
                {
                    Main.level.addThing(new RocketXplosion(position.X - spriteOrigin.X - 8, position.Y - spriteOrigin.Y - origin.Y - 3 - 8, dir));
                    Main.level.addThing(new RocketXplosion(position.X - spriteOrigin.X - 8, position.Y - spriteOrigin.Y - origin.Y + 3 - 8, dir));
                }
                else
                {
                    Main.level.addThing(new RocketXplosion(position.X - spriteOrigin.X - 8, position.Y - spriteOrigin.Y - origin.Y - 8, dir));
                }
            // Removing the rocket after the explosions are added lets them use its last position.
            Main.level.removeThing(this);
        }

        //------------------------------------------------------
        // FixedUpdate

        // update the movement the actor based on the fixed time step
        //------------------------------------------------------
        public override void FixedUpdate(GameTime gameTime) {
            base.FixedUpdate(gameTime);

            // While paused, the counter, movement and acceleration all freeze, so speed and the
            // trail timing resume unchanged.
            if (Global.GAMESTATE != "PAUSED") {
                counter += 0.016666668f;
                if (counter > 0.19f) {
                    if (dir == 3) {
                        // Downward rockets shift the trail 3 px left. Both branches pass the
                        // un-doubled power tier.
                        Main.level.addThing(new RocketTrail(position.X - spriteOrigin.X - 3, position.Y - spriteOrigin.Y - origin.Y, dir, power / powerMod));
                    } else {
                        Main.level.addThing(new RocketTrail(position.X - spriteOrigin.X, position.Y - spriteOrigin.Y - origin.Y, dir, power / powerMod));
                    }


                    smokeCounter += 1;
                    if (smokeCounter > 3) {
                        if (dir == 3) {
                            Main.level.addThing(new SmokeEffectC(x-8, y-8, 0));
                        } else {
                            Main.level.addThing(new SmokeEffectC(x-8, y-8, 0));
                        }
                        smokeCounter = 0;
                    } 
                }
                if (dir == Global.LEFT) {
                    position.X -= Global.BULLET_SPEED * speed;
                } else if (dir == Global.RIGHT) {
                    position.X += Global.BULLET_SPEED * speed;
                } else if (dir == 3) {
                    position.Y += Global.BULLET_SPEED * speed;
                }
                // Speed is applied before this multiply, so the first step moves by 0.05 ×
                // BULLET_SPEED.
                speed *= 1.1f;
            }
        }

        //------------------------------------------------------
        // Heartbeat

        // called during the frame
        //------------------------------------------------------
        public override void Heartbeat(GameTime gameTime)
        {
            if (Global.GAMESTATE != "PAUSED") {
                // This is the lifetime check: see speed for the 32-step count.
                if (speed > 1) {
                    Kill();
                }

                // Hitting any InvisibleWall at the current position ends the rocket the same way
                // running out of time does.
                if (checkCollision("InvisibleWall", position.X, position.Y) != null) {
                    //die
                    Kill();
                }
            }
        }
    }
}
