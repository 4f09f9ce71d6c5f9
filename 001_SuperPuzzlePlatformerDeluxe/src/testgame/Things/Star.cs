/*
 * Runs a star power-up that drifts in a slow circle and sheds particles until a player touches it.
 * Pickup plays a sound, starts or switches invincibility music, grants 12 units of invincibility,
 * and counts the star in the global totals. After pickup the star grows, flies to a point above
 * the collecting player, and when it reaches the combo meter's height it bursts into a sparkle. At
 * that point it credits combo and score to player one, player two, or the single-player globals.
 * Either way the star is killed when killTime runs out: 15 seconds uncollected, or 3 seconds after
 * pickup.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
    class Star : Thing {

        /// <summary>
        /// Guards pickedUp so the sound, invincibility and counters are applied only once per star.
        /// </summary>
        bool collected = false;

        /// <summary>
        /// Angle in degrees that advances one step per update, giving the circular drift.
        /// </summary>
        float dir = 90f;
        float speed = 15f;
        protected Vector2 destination;
        /// <summary>
        /// Remaining lifetime in seconds at 60 updates per second, so 15 lasts 900 fixed updates.
        /// </summary>
        protected float killTime = 15f;

        SoundEffect pickupSound;

        Player player;

        public Star(float _x, float _y) : base(0,0, null, 0,0) {

            sprite = Main.content.Load<Texture2D>("star");

            position.X = _x;
            position.Y = _y;

            width = 14;
            height = 14;
            spriteWidth = 16;
            spriteHeight = 16;

            isAnimated = true;
            AddAnimation("star", 45, new int[4] { 0, 1, 2, 3 });
            AddAnimation("blink", 24, new int[8] { 0,4,1,4,2,4,3,4 } );
            currentAnim = "star";

            layer = 0.192f;

            spriteOrigin = new Vector2(8, 8);

            pickupSound = Main.content.Load<SoundEffect>("audio/coin_collected");

        }

        
        public override void Init()
        {
            base.Init();
            Main.level.addThing(new FlareEffect((int)x-5,(int)y-12, 0, 0f, 2.8f, true));

        }


        /// <summary>
        /// The music logic toggles between two instances. If the first track is stopped it starts,
        /// and otherwise play moves to the second track. This means a second star picked up during
        /// invincibility switches tracks instead of doing nothing.
        /// </summary>
        protected virtual void pickedUp(Player _player)
        {
            if (collected == false)
            {
                pickupSound.Play(Global.sfxVolume, 0f, 0f);
                player = _player;

                if (player.invincibilityMusicInstance.State == SoundState.Stopped)
                {
                    player.invincibilityMusicInstance.Volume = Global.sfxVolume;
                    player.invincibilityMusicInstance.Play();
                    player.invincibilityMusic2Instance.Stop();
                }
                else
                {

                    player.invincibilityMusic2Instance.Volume = Global.sfxVolume;

                    player.invincibilityMusicInstance.Stop();
                    player.invincibilityMusic2Instance.Play();
                }

                MusicManager.deltaVolume = 12f;
                player.isInvinsible = 12f;

                // Dropping the draw layer changes where the collected star sorts while it flies to
                // the meter.
                layer = 0.00003f;
                collected = true;
                // A short lifetime after pickup caps the flight to the meter at about 3 seconds.
                killTime = 3f;

                Global.totalStarsCollected++;
                Global.starsThisRun++;

            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {

                // Subtracts one sixtieth of a second per fixed update.
                killTime -= 0.016666668f;


                if (collected == false)
                {
                    Main.level.addThing(new Particle(x + AC.RandomInt(6) - AC.RandomInt(6), y + AC.RandomInt(6) - AC.RandomInt(6), dir + 180, 4));
                }

                dir++;
                float angleRadians = MathHelper.ToRadians(dir);

                // At 15/60 = 0.25 pixels per update and one degree per update, the star traces a
                // full small circle every 360 updates.
                x += (float)Math.Sin(angleRadians) * speed / 60;
                y += (float)Math.Cos(angleRadians) * speed / 60;


                if (killTime <= 0)
                {
                    Kill();
                }

                if (collected == false)
                {
                    Player p = checkCollisionPlayer(position.X, position.Y);


                    if (p != null)
                    {
                        pickedUp(p);
                    }
               
                    // The star blinks during its last 5 seconds to warn that it is about to
                    // vanish.
                    if (killTime < 5f)
                    {
                        currentAnim = "blink";
                    }

                }
                else
                {

                    currentAnim = "star";

                    // The target is recomputed each update, 16 pixels above the collector, so it
                    // follows a moving player.
                    destination = new Vector2((int)player.x, (int)(player.y - 16));

                    // The scale eases a sixth of the way toward 2 each update. For example, 1
                    // becomes about 1.17 and then 1.31.
                    scale = MathHelper.Lerp(scale, 2f, 0.16666667f);

                    // Within a Manhattan distance of 8 the star snaps to the target, so the step
                    // of 4 does not overshoot back and forth.
                    if ((Math.Abs(destination.X - x) + Math.Abs(destination.Y -y)) < 8f)
                    {

                        position.X = destination.X;
                        position.Y = destination.Y;

                    }
                    else
                    {
                        moveTowards((int)destination.X, (int)destination.Y, 4);
                    }
                    

                    // Reaching the combo meter's y (plus one pixel) is what triggers the payout.
                    if (position.Y <= (int)Global.COMBOMETER_POSITION.Y +1)
                    {
                        Kill();
                        Main.level.addThing(new SparkleEffect(position.X - 7, (int)Global.COMBOMETER_POSITION.Y - 7, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));

                        // Player ids 1 and 2 credit the multiplayer counters. Any other id falls
                        // back to the single-player combo and score.
                        if (player.id == 1)
                        {
                            Multiplayer.Multiplayer.PLAYER_ONE_COMBO += 2 / Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                            Multiplayer.Multiplayer.PLAYER_ONE_SCORE += 1;
                        }else if (player.id == 2)
                        {
                            Multiplayer.Multiplayer.PLAYER_TWO_COMBO += 2 / Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;
                            Multiplayer.Multiplayer.PLAYER_TWO_SCORE += 1;
                        }
                        else
                        {
                            Global.COMBO += 2 / Global.COMBOMULTIPLIER;
                            Global.SCORE++;
                        }
                        
        
                    }
                    
                }
                

            }
        }



    }
}
