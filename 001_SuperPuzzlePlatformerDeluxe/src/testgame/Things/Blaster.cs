/*
 * A gun attached to one player: it fires rapid shots while a shoot binding is held, and a charged
 * shot when the binding is released. Heartbeat runs only in the PLAY, READY and TUTORIAL states.
 * Each time, it refreshes power from the owner's combo multiplier, polls both bindings, runs the
 * cooldown and then moves the gun onto the player through updatePosition. Shoot and ShootCharged
 * clear canShoot, add projectiles to Main.level and push the player back. Charge builds up the
 * charge that ShootCharged spends, and the shared offset field holds the visual kick that
 * updatePosition eases away.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Nuclex.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;

using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Blaster : Thing
    {
        /// <summary>
        /// Facing direction copied from the player in updatePosition. Shoot, Charge and
        /// ShootCharged read it, so they see last frame's value, while projectiles take
        /// player.direction directly.
        /// </summary>
        protected int dir;

        protected Player player;
        /// <summary>
        /// Cooldown clock: Shoot gives it a start value, and Heartbeat counts it up to 0.25 before
        /// shooting is allowed again. At power 0 it starts at 0.06, a wait of about 0.19 s. At
        /// power 3 it starts at 0.15, about 0.10 s. From power 7 on it already starts at 0.25 or
        /// more, so shooting opens again on the next Heartbeat.
        /// </summary>
        protected float shootDelay;

        protected Boolean canShoot = true;

        protected KeyboardState keyboardState;

        protected Keys shootKey;

        protected int power;

        ACTimer onBlink = new ACTimer(90);
        float blinkDuration;

        /// <summary>
        /// Charge level, kept between 1 and a cap of 4. Its whole-number part is passed to
        /// BlasterCharge and BlasterBullet, and ShootCharged sets it back to 1.
        /// </summary>
        float charge = 1f;
        /// <summary>
        /// Visual recoil: set to 2 on each shot and eased back to 0 in updatePosition, which moves
        /// the drawn sprite backward.
        /// </summary>
        float offset = 0f;

        SoundEffect shoot;

        /// <summary>
        /// The id picks the owner: 0 is Level.player, 1 is Level.playerOne and 2 is
        /// Level.playerTwo. Any other id leaves player null.
        /// </summary>
        public Blaster(int id)
            : base()
        {
            type = "Gun";

            sprite = Main.content.Load<Texture2D>("Blaster");

            width = 16;
            height = 16;

            spriteWidth = 16;
            spriteHeight = 16;

            AddAnimation("default", 0, 0, 1, 2, 3);

            switch (id)
            {
                case (0):
                    this.player = Level.player;
                    break;
                case (1):
                    this.player = Level.playerOne;
                    break;
                case (2):
                    this.player = Level.playerTwo;
                    break;
            }

            layer = 0.1f;

            shoot = Main.content.Load<SoundEffect>("audio/shoot_p3");
        }

        /// <summary>
        /// Keeps the gun 2 px above the player and flips it to the player's facing. The lerp factor
        /// is 13 × elapsed seconds, about 0.22 per frame at 60 fps. Facing right, the rest offset
        /// is -2 and a fresh shot gives ceil(-2 - 2) = -4. Facing left, the rest is -14 and a shot
        /// gives floor(-14 + 2) = -12. Either way the sprite kicks away from where it points, and
        /// floor or ceiling keeps it on whole pixels.
        /// </summary>
        private void updatePosition(GameTime gameTime)
        {
            position.X = player.position.X;
            position.Y = player.position.Y - 2;

            dir = player.direction;

            offset = MathHelper.Lerp(offset, 0, 13 * (float)gameTime.ElapsedGameTime.TotalSeconds);

            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;


                spriteOffset.X = (float)Math.Floor(-14 + offset);
                spriteOffset.Y = -8;
            }
            else if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOffset.X = (float)Math.Ceiling(-2 - offset);
                spriteOffset.Y = -8;
            }
        }

        /// <summary>
        /// Seconds since the last charge effect. Charge spawns effects once this passes 0.2 and
        /// then resets it.
        /// </summary>
        float counter;
        /// <summary>
        /// Runs once per frame for each shoot binding held, so holding both advances charge twice
        /// per frame. Charge rises by 2.3 + power/4 per second. Going from 1 to the cap of 4 takes
        /// about 1.3 s at power 0 and about 0.9 s at power 4.
        /// </summary>
        private void Charge(GameTime gameTime)
        {
            counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
            charge += (2.3f + (power / 4f)) * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (charge > 4)
            {
                charge = 4;

                // At full charge, every 0.2 s tick also sends four particles around the muzzle.
                // When facing left, the same pattern is shifted 32 px to the left.
                if (counter > 0.2)
                {


                    if (dir == Global.RIGHT)
                    {
                        Main.level.addThing(new Particle(x - spriteWidth / 2, y, 90, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth, y + spriteWidth, 180, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth, y - spriteWidth, 0, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth * 2 + 6, y, 270, 4, 0, false));
                    }
                    else
                    {
                        Main.level.addThing(new Particle(x - spriteWidth / 2 - 32, y, 90, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth - 32, y + spriteWidth, 180, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth - 32, y - spriteWidth, 0, 4, 0, false));
                        Main.level.addThing(new Particle(x + spriteWidth * 2 + 6 - 32, y, 270, 4, 0, false));
                    }
                }
            }
            
            // Uses the same 0.2 s tick as the particle burst above, which is why counter is reset
            // only here. The glow sits on the muzzle side and shows the whole-number charge.
            if (counter > 0.2)
            {
                if (dir == Global.LEFT)
                {
                    Main.level.addThing(new effects.sub.BlasterCharge(x - 22 - spriteOrigin.X, y - 7, (int)Math.Floor(charge), 0));
                }
                else if (dir == Global.RIGHT)
                {
                    Main.level.addThing(new effects.sub.BlasterCharge(x + 6 + spriteOrigin.X, y - 7, (int)Math.Floor(charge), 0));
                }

                counter = 0;
            }
        }

        /// <summary>
        /// Fires one regular shot. The bullet gets a random spread from the listed set, the gun
        /// kicks back, a quiet sound plays at pitch 0 or ±0.2, and the cooldown is set from power.
        /// </summary>
        protected void Shoot()
        {

            canShoot = false;

            BulletDir b = new BulletDir(position.X, position.Y, player.direction, AC.ChooseInt(-5, 5, -1, 1, -3, 3, 7, -7), player.id);

            offset = 2;

            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            shootDelay = 0.06f + (power * 0.03f);


            if (power > 1)
            {
                // A side volley fires when this count passes 14. The count then resets to power ×
                // 2, which gives 11 more shots between volleys at power 2 and 5 at power 5. From
                // power 7 on, every shot fires a volley. The first volley comes on the 15th shot.
                secondaryShotTimer += 1;

                if (secondaryShotTimer > 14)
                {
                    secondaryShotTimer = power * 2;

                    BulletDir sideShot1 = new BulletDir(position.X, position.Y, player.direction, 8 + power, player.id, true);
                    BulletDir sideShot2 = new BulletDir(position.X, position.Y, player.direction, -8 + power, player.id, true);

                    if (dir == Global.LEFT)
                    {
                        sideShot1.position.X -= 2;
                        Main.level.addThing(sideShot1);

                        sideShot2.position.X -= 2;
                        Main.level.addThing(sideShot2);

                        player.v.X += 0.07f;
                    }
                    else if (dir == Global.RIGHT)
                    {
                        sideShot1.position.X += 2;
                        Main.level.addThing(sideShot1);

                        sideShot2.position.X += 2;
                        Main.level.addThing(sideShot2);

                        player.v.X -= 0.07f;
                    }


                    // Above power 3, each volley also fires a rocket with a louder sound. The
                    // rocket pushes the player back by 0.1 × (1 + power/4), which is 0.2 at power
                    // 4.
                    if (power > 3)
                    {
                        Rocket rocket = new Rocket(position.X, position.Y, player.direction, player.id);
                        offset = 2;
                        shoot.Play(Global.sfxVolume * 0.65f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);
                        
                        if (dir == Global.LEFT)
                        {
                            rocket.position.X -= 2;
                            Main.level.addThing(rocket);

                            player.v.X += 0.1f * (1f + power / 4f);
                        }
                        else if (dir == Global.RIGHT)
                        {
                            rocket.position.X += 2;
                            Main.level.addThing(rocket);

                            player.v.X -= 0.1f * (1f + power / 4f);
                        }

                    }
                }
            }

            // Each projectile moves 2 px in the facing direction, and the player is pushed the
            // other way. If dir is neither LEFT nor RIGHT, nothing is added.
            if (dir == Global.LEFT)
            {
                b.position.X -= 2;
                Main.level.addThing(b);

                player.v.X += 0.07f;
            }
            else if (dir == Global.RIGHT)
            {
                b.position.X += 2;
                Main.level.addThing(b);

                player.v.X -= 0.07f;
            }
        }

        /// <summary>
        /// Fires a BlasterBullet whose strength is the whole-number charge. The push on the player
        /// is 0.07 × (1 + charge/4), so a full charge of 4 gives 0.14. Heartbeat calls this on any
        /// release without checking canShoot. A short tap, with charge still below 2, therefore
        /// ends in a strength-1 charged bullet after its regular shot.
        /// </summary>
        protected void ShootCharged()
        {
            canShoot = false;

            BlasterBullet b = new BlasterBullet(position.X, position.Y, player.direction, (int)Math.Floor(charge), player.id);

            offset = 2;

            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            if (dir == Global.LEFT)
            {
                b.position.X -= 2;
                Main.level.addThing(b);

                player.v.X += 0.07f * (1f + (charge/4));
            }
            else if (dir == Global.RIGHT)
            {
                b.position.X += 2;
                Main.level.addThing(b);

                player.v.X -= 0.07f * (1f + (charge / 4));
            }

            charge = 1;
        }

        float secondaryShotTimer;

        public override void Heartbeat(GameTime gameTime)
        {
            if (player.onFire)
            {
                r = 55;
                g = 55;
                b = 55;
                    
            }

            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                // Bullet power for all three player slots is refreshed from the combo multipliers
                // every frame. Then the slot for this gun's player is picked.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;

                switch (player.id)
                {
                    case (0):
                        power = Global.BULLET_POWER;
                        break;
                    case (1):
                        power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
                        break;
                    case (2):
                        power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
                        break;
                }

                animIndex = 0;

                keyboardState = Keyboard.GetState();
                

                // Shoot and AltShoot act the same. If both are held, the first Shoot clears
                // canShoot so only one regular shot fires.
                if (SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile) && player.playerState == "ALIVE")
                {
                    if (canShoot)
                    {
                        Shoot();
                    }

                    Charge(gameTime);
                }
                if (SPPInput.CheckDown(SPPKeys.AltShoot, player.inputProfile) && player.playerState == "ALIVE")
                {
                    if (canShoot)
                    {
                        Shoot();
                    }

                    Charge(gameTime);
                }

                if (SPPInput.CheckReleased(SPPKeys.Shoot, player.inputProfile) || SPPInput.CheckReleased(SPPKeys.AltShoot, player.inputProfile))
                {
                    if (player.playerState == "ALIVE")
                    {
                        ShootCharged();
                    }
                }

                GamePadState gamePadState = GamePad.GetState(player.playerIndex);

                if (!canShoot)
                {
                    if (shootDelay < 0.25f)
                    {
                        shootDelay += (float)(1 * gameTime.ElapsedGameTime.TotalSeconds);
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }

                // Runs last, so projectiles spawned this frame start from the position set on the
                // previous frame.
                updatePosition(gameTime);
            }
        }


        
    }
}
