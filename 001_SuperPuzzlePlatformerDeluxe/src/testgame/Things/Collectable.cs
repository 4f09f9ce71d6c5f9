/*
 * Coins and jewels fall under gravity and bounce off blocks; once a player touches one, it flies
 * to a combo meter and is removed there. FixedUpdate drives all of this at a fixed 60 steps per
 * second. A loose item counts down killTime, falls, wraps from the bottom back to the top, and
 * calls pickedUp on contact. pickedUp records the player, updates the global coin, jewel and score
 * counters, and picks a destination; later updates move the item there and award combo and score
 * when it arrives. The static numPlayed is shared by every instance to limit overlapping pickup
 * sounds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Collectable : Thing
    {
        private float counter;
        private Vector2 velocity = new Vector2(0, 0);
        /// <summary>
        /// Seconds left before a loose item disappears. FixedUpdate subtracts 1/60 per call, so 10
        /// means 600 updates, and below 3 the item blinks.
        /// </summary>
        protected float killTime = 10;
        private float terminalVelocity = 3;
        /// <summary>
        /// Y beyond which a falling item is moved back up to Global.PLAY_AREA_OFFSET_Y - 32.
        /// </summary>
        private int floor = 252;
        protected float weight = 0.15f;
        /// <summary>
        /// Fraction of vertical speed kept, reversed, when the item hits a block: falling at 3, it
        /// bounces back up at 2.55.
        /// </summary>
        protected float bounceAmount = 0.85f;

        protected bool collected;
        protected int playerId;
        protected Vector2 destination;
        
        /// <summary>
        /// Depth that FixedUpdate reapplies on every call: 0.192 while loose, 0.02 once collected.
        /// </summary>
        private float _layer = 0.192f;

        //Sound counter (Max 6 - sound effect has a maximum of 8 instances
        public static int numPlayed;
        private SoundEffect pickupSound;
        private SoundEffect pickupSound2;

        protected int speed = 6;
        protected Player player;
        /// <summary>
        /// Set when the item is created during the TREASURE state; only such items drift upward
        /// while that state lasts.
        /// </summary>
        protected bool treasure;
        protected bool isjewl;
        
        public Collectable(float _x, float _y)
            : base()
        {
            sprite = Main.content.Load<Texture2D>("Collectable");
            
            position.X = _x;
            position.Y = _y;

            width = 6;
            height = 6;

            spriteWidth = 6;
            spriteHeight = 6;
            isAnimated = true;

            AddAnimation("normal",24,new[]{0,1,2,3});
            AddAnimation("blink", 24, new[] { 0, 4, 1, 4, 2, 4, 3, 4 });
            currentAnim = "normal";

            layer = _layer;

            pickupSound = Main.content.Load<SoundEffect>("audio/coin_collected");
            pickupSound2 = Main.content.Load<SoundEffect>("audio/jewel_get");
            
            if (Global.GAMESTATE == "TREASURE") treasure = true;
        }

        /// <summary>
        /// Runs its body once per item, because the collected flag turns later contacts into
        /// no-ops. playerId 0 feeds the single-player Global combo, and 1 and 2 aim at the
        /// multiplayer meters. Jewels skip the combo path and add 100 score instead.
        /// </summary>
        protected virtual void pickedUp(Player _player)
        {
            if (!collected)
            {
                playerId = _player.id;
                player = _player;
                // Overwritten at the start of the next FixedUpdate, which reapplies _layer.
                layer = 0.00003f;
                collected = true;
                killTime = 3;
                if (!isjewl)
                {
                    if (playerId == 0)
                    {
                        Global.coinCombo += 1;
                        Global.coinComboTimer = 10;

                        Global.coinsThisRun++;

                        // Every 16th coin in a combo resets it to 0 and spawns a Star at a quarter
                        // of the game width and height, 42 pixels higher.
                        if (Global.coinCombo >= 16)
                        {
                            Global.coinCombo = 0;
                            Main.level.addThing(new Star(Main.gameWidth / 4, Main.gameHeight / 4 - 42));
                        }

                        // The coin flies toward the right end of the combo meter. Without a meter,
                        // the destination is the coin's own position, so the next update finds no
                        // vertical gap and removes it at once.
                        if (Hud.Hud.comboMeter != null) destination = new Vector2((int)Hud.Hud.comboMeter.meterWidth + Hud.Hud.comboMeter.x, (int)Hud.Hud.comboMeter.y + 8);
                        else destination = position;
                    }
                    // Pitch rises by 0.02 per combo step, so combo 0 plays at -0.2 and combo 15 at
                    // 0.1.
                    if (numPlayed < 6)
                    {
                        pickupSound.Play(Global.sfxVolume, -0.2f + Global.coinCombo * 0.02f, 0);
                        numPlayed++;
                    }
                    Global.totalCoinsCollected++;
                    //Player 1
                    if (playerId == 1) destination = new Vector2((int)ComboMeterPlayerOne.staticPosition.X + ComboMeterPlayerOne.staticMeterWidth, (int)ComboMeterPlayerOne.staticPosition.Y + 4);
                    //Player 2
                    if (playerId == 2) destination = new Vector2((int)ComboMeterPlayerTwo.staticPosition.X - ComboMeterPlayerTwo.staticMeterWidth, (int)ComboMeterPlayerTwo.staticPosition.Y + 4);
                }
                else
                {
                    pickupSound2.Play(Global.sfxVolume, 0, 0);
                    Global.totalJewlsCollected++;
                    Global.jewelsThisRun++;

                    // Guards the per-level gem array, which is indexed from zero: level 1 writes
                    // slot 0 and level 6 writes slot 5.
                    if (Global.currentLevel <= 6)
                    {
                        Global.totalGemsPerLevel[Global.currentLevel-1]++;
                    }

                    Main.level.addThing(new ScoreEffect(player.x, player.y, "100", 1));
                    Global.SCORE += 100;
                }
            }
        }

        #region framesided
        public override void FixedUpdate(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                // Fixed step of 1/60 per call, whatever the real frame time.
                killTime -= 1.0f / 60;
                layer = _layer;
                if (!collected) // not collected
                {

                    Player aPlayer = checkCollisionPlayer(position.X, position.Y);
                    if (aPlayer != null)
                    {
                        pickedUp(aPlayer);
                    }

                    if (killTime <= 0) Kill();

                    position.Y += velocity.Y;
                    position.X += velocity.X;
                    // Gravity is added only while speed is below terminalVelocity, so speed can
                    // overshoot by up to one weight: 2.95 becomes 3.10 and then stops growing.
                    if (velocity.Y < terminalVelocity) velocity.Y += weight;
                    Block aBlock = checkBlocks(position.X, position.Y);
                    if (aBlock != null)
                    {
                        // Snaps the item onto the block's top before reversing its speed, so it
                        // does not stay inside the block.
                        position.Y = aBlock.position.Y - height;
                        velocity.Y *= - bounceAmount;
                        // Each time a jewel bounces, the coin sound plays twice at raised pitches.
                        if (isjewl)
                        {
                            pickupSound.Play(Global.sfxVolume, 0.5f, 0);
                            pickupSound.Play(Global.sfxVolume, 0.2f, 0);
                        }
                    }

                    if (position.Y > floor)
                    {
                        position.Y = Global.PLAY_AREA_OFFSET_Y - 32;
                    }

                    if (killTime < 3)
                    {
                        currentAnim = "blink";
                    }
                }
                else // is collected
                {
                    // Changes the depth that the next update applies through layer = _layer.
                    _layer = 0.02f;
                    currentAnim = "normal";
                    
                    // A Manhattan distance under 8 places the item exactly on the destination
                    // instead of taking another step of speed 6.
                    if ((Math.Abs(destination.X - x) + Math.Abs(destination.Y - y)) < 8)
                    {
                        position.X = destination.X;
                        position.Y = destination.Y;
                    }
                    else moveTowards((int)destination.X, (int)destination.Y, speed);

                    // Arrival tests only the vertical gap, and jewels are excluded from this
                    // removal.
                    if ((Math.Abs(y - destination.Y) < 4) && !isjewl)
                    {
                        Kill();

                        Main.level.addThing(new SparkleEffect(x-4,y-14));

                        //That means that this is the players combo meter
                        if (playerId == 1)
                        {
                            // Each arriving coin raises the owning player's combo by 2 divided by
                            // that player's multiplier and adds one point.
                            Multiplayer.Multiplayer.PLAYER_ONE_COMBO += 2 / Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                            Multiplayer.Multiplayer.PLAYER_ONE_SCORE++;
                        }
                        else if (playerId == 2)
                        {
                            Multiplayer.Multiplayer.PLAYER_TWO_COMBO += 2 / Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;
                            Multiplayer.Multiplayer.PLAYER_TWO_SCORE++;
                        }
                        else
                        {
                            Global.COMBO += 2 / Global.COMBOMULTIPLIER;

                            Global.SCORE += 1;
                        }
                    }
                }
                // The base Heartbeat is reached only in the PLAY and ALIVE branch.
                base.Heartbeat(gameTime);
            }
            else if (Global.GAMESTATE == "TREASURE" && treasure)
            {
                // Treasure items rise 0.25 per update.
                this.y -= 0.25f;
                layer = 0.092f;
            }
        }
        #endregion
    }
}
