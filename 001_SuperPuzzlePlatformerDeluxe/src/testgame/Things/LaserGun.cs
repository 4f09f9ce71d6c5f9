/*
 * Implements a gun that starts invisible, follows one player and fires lasers. In PLAY or READY,
 * each Heartbeat copies the combo multipliers into bullet power and picks this player's power for
 * the animation frame. On a shoot press, if cooldown allows and the player is ALIVE, it spawns a
 * Laser plus a beam of up to eight 16-pixel cells that stops at the first Block or InvisibleWall.
 * The cooldown then adds 1.4 × elapsed seconds until it reaches 0.15, roughly 0.107 s, after which
 * the next frame allows shooting again. Position and facing are refreshed last in each Heartbeat.
 */
using System;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using Microsoft.Xna.Framework.Audio;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class LaserGun : Thing
    {
        #region Fields

        protected bool canShoot = true;
        protected int dir;

        /// <summary>
        /// Bound once in the constructor from id 0, 1 or 2 to the single-player, player-one or
        /// player-two instance.
        /// </summary>
        protected Player player;
        private ACTimer onBlink = new ACTimer(90);

        /// <summary>
        /// Cooldown accumulator; it only grows while canShoot is false and is reset to 0 when
        /// shooting is re-enabled.
        /// </summary>
        protected float shootDelay= 0;

        protected KeyboardState keyboardState;
        protected Keys shootKey;
        protected int power;
        private float blinkDuration;
        private float offset;

        private  SoundEffect shoot;

        #endregion Fields

        #region Constructors

        public LaserGun(int id)
            : base(0, 0, null, 0, 0)
        {

            type = "Gun";
            width = 6;
            height = 6;
            spriteWidth = 16;
            spriteHeight = 16;
            visible = false;

            switch (id)
            {
                case 0:
                    player = Level.player;
                    break;
                case 1:
                    player = Level.playerOne;
                    break;
                case 2:
                    player = Level.playerTwo;
                    break;
            }
            
             // gun layer
            layer = 0.100f; //on blocks
            shoot = Main.content.Load<SoundEffect>("audio/ninja_p4");
        }
        #endregion Constructors

        #region Methods
        private void updatePosition(GameTime gameTime)
        {
            position.X = player.position.X;
            position.Y = player.position.Y-2;
            dir = player.direction;
            // Recoil: Shoot sets offset to 2, and it decays toward 0 at rate 13 × elapsed seconds,
            // pushing the sprite up to 2 pixels away from the facing direction.
            offset = MathHelper.Lerp(offset, 0, 13 * (float)gameTime.ElapsedGameTime.TotalSeconds);

            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                // Example: offset 0.5 gives Floor(-13.5) = -14 when facing left and Ceiling(-2.5)
                // = -2 when facing right. Both round toward the resting offset, so the last
                // fraction of recoil is not drawn.
                spriteOffset.X = (float)Math.Floor(-14+offset);
                spriteOffset.Y = -8+0;
            }
            if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOffset.X = (float)Math.Ceiling(-2 - offset );
                spriteOffset.Y = -8 +0;
            }
        }


        protected void Shoot()
        {
            
            canShoot = false;
            // The Laser takes player.direction, while the placement branch below uses dir, which
            // updatePosition set at the end of the previous Heartbeat. If dir is neither LEFT nor
            // RIGHT, no laser is added.
            Laser l = new Laser(position.X, position.Y, player.direction, player.id);
            offset = 2;
            player.isAttacking = true;
            if (dir == Global.LEFT)
            {
                l.position.X -= 2;
                Main.level.addThing(l);
            }
            else if (dir == Global.RIGHT)
            {
                l.position.X += 2;
                Main.level.addThing(l);
            }
           
        }

        /// <summary>
        /// Scratch reference reused by every beam cell's collision check and cleared after each
        /// shooting pass.
        /// </summary>
        Thing cBlock = null;
        public override void Heartbeat(GameTime gameTime)
        {
            // Darkens the gun's tint to 55, 55, 55 while the player is on fire.
            if (player.onFire)
            {
                this.r = 55;
                this.g = 55;
                this.b = 55;
            }

            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY")
            {
                // Every gun copies all three power values each frame, whichever player it belongs
                // to.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;
                switch (player.id)
                {
                    case 0:
                        power = Global.BULLET_POWER;
                        break;
                    case 1:
                        power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
                        break;
                    case 2:
                        power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
                        break;
                }
                // Power 1 maps to animation frame 0, power 4 to frame 3.
                animIndex = power - 1;

                keyboardState = Keyboard.GetState();

                //if we are pressing shoot
                if (SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, player.inputProfile))
                {

                    if (canShoot && player.playerState == "ALIVE")
                    {
                        
                        Shoot();
                        if (dir == Global.LEFT)
                        {
                            // Cell i is probed at x − 16i − 12. Cell 0 gets no LaserEffect, and
                            // later cells get effects at positive offsets of 16i.
                            for (int i = 0; i < 8; i++)
                            {
                                if (i > 0)
                                {
                                    Main.level.addThing(new LaserEffect(player, i * 16));
                                }

                                cBlock = checkCollision("Block", x - 16 * i - 12, y - 4);
                                if(cBlock == null)
                                    cBlock = checkCollision("InvisibleWall", x - 16 * i - 12, y - 4);

                                if (cBlock != null)
                                {
                                    // A hit places the end burst 10 pixels right of the struck
                                    // block's x.
                                    Main.level.addThing(new LaserDestroy(cBlock.x + 18 - 8, y - 5, dir, false,
                                                                                     SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none,
                                                                                     SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                    i = 8; //exit the loop
                                }

                                else if (i >= 7)
                                {
                                    // With no hit through cell 7, the burst lands at x − 16 × 7 −
                                    // 22, which is x − 134.
                                    Main.level.addThing(new LaserDestroy(x - 16 * i - 14 - 8, y-4, dir, false, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                }
                            }

                        }
                        else if (dir == Global.RIGHT)
                        {

                            // The mirror of the left beam: cell i is probed at x + 16i + 8, and
                            // effects use negative offsets.
                            for (int i = 0; i < 8; i++)
                            {
                                if (i > 0)
                                {
                                    Main.level.addThing(new LaserEffect(player, -i * 16));
                                }

                                cBlock = checkCollision("Block", x + 16 * i + 8, y - 4);
                                if(cBlock== null)
                                    cBlock = checkCollision("InvisibleWall", x + 16 * i + 8, y - 4);

                                if (cBlock != null)
                                {
                                    // A hit places the end burst 10 pixels left of the struck
                                    // block's x.
                                    Main.level.addThing(new LaserDestroy(cBlock.x - 18 + 8, y - 5, dir, false,
                                                                                     SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none,
                                                                                     SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                    i = 8; //exit the loop
                                }
                                else if (i >= 7)
                                {
                                    // With no hit, the burst lands at x + 16 × 7 + 8, which is x +
                                    // 120.
                                    Main.level.addThing(new LaserDestroy(x + 16 * i + 8, y - 4, dir, false, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                                }
                            }
                        }
                    }
                }

                cBlock = null;

                keyboardState.IsKeyDown(shootKey);

                // Example: at 60 frames per second each frame adds about 0.0233, so seven frames
                // pass the 0.15 threshold and the eighth restores canShoot.
                if (canShoot == false)
                {
                    if (shootDelay < 0.15f)
                    {
                        shootDelay += (float)(1.4f * gameTime.ElapsedGameTime.TotalSeconds);
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }
                // Runs after shooting, so this frame's shot uses the previous frame's position.
                // Outside PLAY and READY the gun neither follows the player nor cools down.
                updatePosition(gameTime);
            }
        }
        #endregion Methods
    }
}
