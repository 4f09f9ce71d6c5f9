/*
 * A jetpack attached to a player that follows the owner's position and facing. While isJumping is
 * set, it burns fuel to push the owner upward, and it refills fuel while the owner stands on the
 * ground. Thrust spawns a flame effect every step and smoke every third step. When drawn, the
 * sprite's green and blue channels track the fuel level. Everything runs from FixedUpdate, which
 * syncs position first and applies movement only during play.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings
{
    class JetPack : Thing
    {
        private Player owner;

        /// <summary>
        /// Starts at 1.1, but the clamp in move caps it at 1 on the first play step.
        /// </summary>
        public float fuel = 1.1F;
        /// <summary>
        /// Upward velocity limit; negative Y is upward here, since thrust subtracts from
        /// moveVelocity.Y.
        /// </summary>
        private float maxSpeed = -1.25F;
        private float accel = 30;

        private int dir;

        public Texture2D spriteBarBack;
        public Texture2D spriteBarFront;

        protected Keys jumpKey;

        private int counter = 0;

        public bool isJumping;

        public JetPack(Player _owner) : base()
        {
            sprite = Main.content.Load<Texture2D>("JetPack");
            spriteBarBack = Main.content.Load<Texture2D>("JetpackEnergyBar");
            spriteBarFront = Main.content.Load<Texture2D>("JetpackEnergyBar");

            layer = 0.04f;

            owner = _owner;
            position.X = owner.position.X;
            position.Y = owner.position.Y-2;
            // Facing starts as RIGHT, so only the right-facing offsets apply until updatePosition
            // copies the owner's direction.
            dir = Global.RIGHT;

            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOffset.X = -4F;
                spriteOffset.Y = -6F;
            }
            else if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOffset.X = -12F;
                spriteOffset.Y = -6F;
            }

            // Owners 0 and 2 use the Up arrow and owner 1 uses W; any other id leaves the default
            // Keys value.
            switch (owner.id)
            {
                case 0:
                    jumpKey = Keys.Up;
                    break;
                case 1:
                    jumpKey = Keys.W;
                    break;
                case 2:
                    jumpKey = Keys.Up;
                    break;
            }
        }

        private void updatePosition()
        {
            position.X = owner.position.X;
            position.Y = owner.position.Y - 2;
            dir = owner.direction;

            // If the owner's direction is neither LEFT nor RIGHT, the previous flip and offset
            // stay.
            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOffset.X = -4F;
                spriteOffset.Y = -6F;
            }
            else if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOffset.X = -12F;
                spriteOffset.Y = -6F;
            }
        }

        private void move(GameTime gameTime)
        {
            GamePadState gamePadState = GamePad.GetState(owner.playerIndex);

            if (isJumping && owner.playerState != "DYING" && owner.playerState != "DEAD")
            {
                // Thrust is allowed only while the owner is below the line one tile width above
                // PLAY_AREA_OFFSET_Y and fuel remains.
                if (owner.position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH && fuel > 0)
                {
                    // Burns 1/120 per step, so a full tank lasts 120 fixed updates, or two seconds
                    // at 60 updates a second.
                    fuel -= 8.333333333333333E-3F;

                    // Adds accel/60 = 0.5 upward per step while above the limit, so from rest vy
                    // goes 0, -0.5, -1.0, -1.5 and then stops accelerating, overshooting -1.25.
                    if (owner.moveVelocity.Y > maxSpeed)
                    {
                        owner.moveVelocity.Y -= accel / 60F;
                    }
                    // Flame size grows with vertical speed, plus a random pick between half the
                    // fuel and 0.7.
                    Main.level.addThing(new JetEffect(position.X + spriteOffset.X, position.Y + 6, Math.Abs(owner.moveVelocity.Y / 4) + global::zaltazo.AC.ChooseFloat(new float[] { fuel / 2, 0.7F }), 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
                    if (counter % 3 == 0)
                    {
                        Main.level.addThing(new JetSmokeEffect(position.X + spriteOffset.X + 6, position.Y + 6, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
                    }
                }
            }
            else
            {
                // Refills 0.01 per grounded step, about 100 steps from empty to full, but not
                // while thrusting.
                if (owner.onGround)
                {
                    fuel += 0.010000001F;
                }
            }

            // Clamping keeps fuel within 0 to 1, so the colour values computed in Draw stay within
            // 0 to 255.
            if (fuel < 0)
            {
                fuel = 0;
            }

            if (fuel > 1)
            {
                fuel = 1F;
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            visible = owner.visible;
            updatePosition();

            if (Global.GAMESTATE == "PLAY")
            {
                move(gameTime);
                counter++;
            }
        }

        public override void Draw()
        {
            // Green and blue fall with fuel: e.g. fuel 0.5 gives 127 for each, tinting the pack as
            // it empties.
            g = (int)(255 * fuel);
            b = (int)(255 * fuel);

            base.Draw();
        }
    }
}
