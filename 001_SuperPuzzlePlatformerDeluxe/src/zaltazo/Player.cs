/*
 * Runs one playable character: its per-type stats and sprite, its equipment, input-driven
 * movement, collision against "Block" things, and its death sequence. The constructor picks
 * sprite, speed and jump values from Global.currentPlayerType, loads sounds and registers itself
 * as Level.player, and Init then adds the matching weapon or gear to the level. Each Heartbeat
 * first copies playerState from a shared static slot chosen by id (Global.PLAYERSTATE, or the
 * Multiplayer player one or two state), then, while ALIVE, reads input, runs updateMovement to set
 * velocities and updateCollision to apply and resolve them, in that order. FixedUpdate adds
 * friction and particle effects. Death goes Dying (slot becomes "DYING", killTimer starts) to Die
 * through the timer's Elapsed event (slot becomes "DEAD", upward pop), then a fall until Kill
 * queues a screen transition.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class Player : Thing
    {
        /// <summary>
        /// Both the constructor and Init switch on this value, so a new type needs a case in each;
        /// a type with no case in Init gets no equipment.
        /// </summary>
        public enum playerTypes { Cape, Ninja, Fighter, Jumpjet, Bomber, DuelWield, Laser, Rocket, Red, Astro }
        /// <summary>
        /// Set only by moveLeft and moveRight, and passed to LandDustEffect so the dust faces the
        /// way the player moves.
        /// </summary>
        public int direction = Global.RIGHT;
        /// <summary>
        /// Picks the shared state slot: 0 uses Global.PLAYERSTATE, 1 and 2 use the Multiplayer
        /// player one and two states. Any other value matches no case, so Heartbeat never resyncs
        /// playerState and Dying and Die change no slot. Init also passes it to the weapons it
        /// creates.
        /// </summary>
        public int id;
        /// <summary>
        /// Set back to true by Init; Die clears it only for ids 1 and 2.
        /// </summary>
        public bool isAlive = true;

        /// <summary>
        /// The field initializer runs before the constructor body, so the stat switch uses whatever
        /// type is global at the moment the player is created.
        /// </summary>
        public Player.playerTypes playerType = Global.currentPlayerType;

        /// <summary>
        /// Gravity stops adding only once moveVelocity.Y has reached this value, and the test comes
        /// before the add, so one step can overshoot: at 60 fps, 2.9 plus 0.3 gives 3.2.
        /// </summary>
        private int terminalVelocityY = 3;
        /// <summary>
        /// Caps v.X, the unitless input velocity, not pixels; pixels come from speed times v.X
        /// times the frame time.
        /// </summary>
        private int terminalVelocityX = 1;
        /// <summary>
        /// Added to v.X per call, scaled by frame seconds times 55, so about 0.183 per tick at 60
        /// fps.
        /// </summary>
        private float horizontalAcceleration = 0.2f;
        private float gravityStrength = 0.3f;
        /// <summary>
        /// Multiplier applied to v.X on every grounded FixedUpdate, with no frame-time scaling.
        /// </summary>
        private float frictionStrength = 0.85f;

        /// <summary>
        /// Its Elapsed event is wired to Die in the constructor; Dying starts it and Die stops it,
        /// so DYING lasts one timer period.
        /// </summary>
        private ACTimer killTimer = new ACTimer(375);

        /// <summary>
        /// Seconds left in a buffered jump, with -1 meaning none. A press that fails in the air
        /// sets 0.08; updateMovement counts it down and retries while grounded. Example: a press
        /// 0.05 s before landing still jumps on the landing tick.
        /// </summary>
        private float jumpBuffer = -1;
        /// <summary>
        /// Set to 1 on every paused Heartbeat and reduced by 1 on each alive Heartbeat after
        /// movement has run. The first alive tick after a pause therefore refuses any jump.
        /// </summary>
        private float pauseBuffer = -1;

        #region Variables

        /// <summary>
        /// X is already pixels for this tick, derived from v.X; Y is pixels per 60 fps frame and is
        /// scaled by frame seconds times 60 when applied.
        /// </summary>
        public Vector2 moveVelocity;
        public Vector2 v;
        /// <summary>
        /// Set by updateCollision's probe 0.1 below the player; read by jump, gravity, friction and
        /// the midair tilt.
        /// </summary>
        public bool onGround;
        public bool isHit;

        /// <summary>
        /// Only used for GamePad.GetState; unless assigned, it keeps the enum default,
        /// PlayerIndex.One.
        /// </summary>
        public PlayerIndex playerIndex;
        /// <summary>
        /// Horizontal limits that updateCollision clamps x into at the end of every alive tick.
        /// </summary>
        protected int minX = 102;
        protected int maxX = 216;

        /// <summary>
        /// While true, updateMovement shows attack1 or attack2 instead of walk or idle;
        /// animationComplete clears it.
        /// </summary>
        public bool isAttacking = false;
        /// <summary>
        /// While set: fire and ash particles are emitted, the DYING state swaps in the burnt
        /// sprite, and the DEAD fall is skipped. FixedUpdate clears it on every tick while
        /// invincible.
        /// </summary>
        public bool onFire = false;

        /// <summary>
        /// Jumps allowed before landing resets currentJumps; Jumpjet's 0 makes jump never fire.
        /// </summary>
        public int numberOfJumps = 1;

        /// <summary>
        /// Set by applyGravity for a gliding Cape or any airborne Astro; it lets the Cape's tilt
        /// stop growing once its rotation reaches 6.
        /// </summary>
        public bool isFloating = false;

        /// <summary>
        /// Halves the grounded friction factor for a single FixedUpdate, since applyFriction resets
        /// it to false on every call; it must be set again each tick to last.
        /// </summary>
        public bool isWebed = false;

        // Keyboard states
        private KeyboardState currentKeyState;
        /// <summary>
        /// Refreshed by checkKeyInput on each alive Heartbeat; movement itself reads SPPInput.
        /// </summary>
        private KeyboardState previousKeyState;

        // Gamepad states
        private GamePadState currentState;
        /// <summary>
        /// Shifted and refreshed in updateMovement on each alive tick, and first read in the
        /// constructor.
        /// </summary>
        private GamePadState previousState;

        public bool isSquished = false;
        /// <summary>
        /// Seconds left in the squish animation; Crushed sets it to squishTime and updateMovement
        /// counts it down.
        /// </summary>
        private float isSquishedTimer = 0.0f;

        /// <summary>
        /// Jumps used since the last landing; updateMovement resets it to 0 whenever onGround is
        /// true.
        /// </summary>
        public int currentJumps = 0;

        /// <summary>
        /// One of "ALIVE", "DYING" or "DEAD" as used here. Heartbeat overwrites it from the shared
        /// slot, so changing state means writing the slot, as Dying and Die do.
        /// </summary>
        public string playerState = "ALIVE";
        /// <summary>
        /// Converts v.X to pixels: with v.X 1, speed 100 and a 1/60 s frame, moveVelocity.X is
        /// about 1.67 pixels per tick.
        /// </summary>
        public float speed = 100.0f;
        /// <summary>
        /// A one-shot launch: updateMovement sets moveVelocity.Y to minus this value and clears it
        /// back to 0.
        /// </summary>
        public float bounce = 0.0f;

        /// <summary>
        /// Toggled between 0 and 1 after each finished attack animation, so attacks alternate
        /// attack1 and attack2.
        /// </summary>
        public int attackCycle = 0;

        /// <summary>
        /// Upward speed given by jump. Astro pairs its 2.4 with a quarter of normal gravity.
        /// </summary>
        protected float jumpVelocity = 4.5f;
        /// <summary>
        /// Downward speed that applyGravity absorbed when grounded this tick; it is reset to 0 on
        /// every call.
        /// </summary>
        public float landVelocity = 0.0f;
        /// <summary>
        /// Total squish time in seconds; the scale phases in updateMovement are measured against
        /// it.
        /// </summary>
        private float squishTime = 1.35f;

        public float specialDepth;

        public SPPInputProfiles inputProfile;

        SoundEffect jumpSound;
        SoundEffect dieSound;
        SoundEffect predieSound;
        SoundEffect hitSound;
        SoundEffect landSound;

        /// <summary>
        /// Incremented in FixedUpdate while alive and in updateEffects while on fire; the fire
        /// particles and Ninja blur fire only on even values.
        /// </summary>
        int counter = 0;

        /// <summary>
        /// Seconds of invincibility left, counted down in Heartbeat. While above 0 it blocks
        /// Crushed and Dying, turns a floor fall into grounding, and clears onFire.
        /// </summary>
        public float isInvinsible = 0;
        SoundEffect invincibilityMusic;
        SoundEffect invincibilityMusic2;
        public SoundEffectInstance invincibilityMusicInstance;
        public SoundEffectInstance invincibilityMusic2Instance;

        /// <summary>
        /// Non-null only when Init spawned a JetPack for Jumpjet; updateMovement forwards the held
        /// jump state to it.
        /// </summary>
        SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings.JetPack jetpack;

        /// <summary>
        /// Reused by updateCollision for the horizontal hit test and then the ground probe.
        /// </summary>
        private Thing blockCollide;
        /// <summary>
        /// Holds the vertical hit after moving along Y.
        /// </summary>
        private Thing blockCollide2;

        #endregion

        /// <summary>
        /// _yOffset shifts the spawn height; OffsetY applies the same formula later. Setting
        /// Global.PLAYERSTATE to ALIVE resets slot 0 whatever id this player later gets.
        /// </summary>
        public Player(int _yOffset = 0): base(0, 0, null, 0, 0)
        {
            type = "Player";

            Global.PLAYERSTATE = "ALIVE";
            this.playerState = Global.PLAYERSTATE;

            #region Player Types
            // Jumpjet gets no jumps and zero jump velocity, so its upward movement has to come
            // from its JetPack.
            switch (this.playerType)
            {
                case Player.playerTypes.Cape:
                    this.sprite = Main.content.Load<Texture2D>("Players/Default");
                    this.speed = 100;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.7f;
                    break;
                case Player.playerTypes.Ninja:
                    this.sprite = Main.content.Load<Texture2D>("Players/Ninja");
                    this.speed = 130;
                    this.numberOfJumps = 2;
                    this.jumpVelocity = 4.6f;
                    break;
                case Player.playerTypes.Fighter:
                    this.sprite = Main.content.Load<Texture2D>("Players/Fighter");
                    this.speed = 90;
                    this.jumpVelocity = 4.8f;
                    this.numberOfJumps = 1;
                    break;
                case Player.playerTypes.Jumpjet:
                    this.sprite = Main.content.Load<Texture2D>("Players/Default");
                    this.speed = 50;
                    this.numberOfJumps = 0;
                    this.jumpVelocity = 0.0f;
                    break;
                case Player.playerTypes.Bomber:
                    this.sprite = Main.content.Load<Texture2D>("Players/Default");
                    this.speed = 90;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.7f;
                    break;
                case Player.playerTypes.DuelWield:
                    this.sprite = Main.content.Load<Texture2D>("Players/DuelWield");
                    this.speed = 100;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.8f;
                    break;
                case Player.playerTypes.Laser:
                    this.sprite = Main.content.Load<Texture2D>("Players/Laser");
                    this.speed = 100;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.6f;
                    break;
                case Player.playerTypes.Rocket:
                    this.sprite = Main.content.Load<Texture2D>("Players/Rocketeer");
                    this.speed = 90;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.2f;
                    break;
                case Player.playerTypes.Red:
                    this.sprite = Main.content.Load<Texture2D>("Players/Red");
                    this.speed = 110;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 5.5f;
                    break;
                case Player.playerTypes.Astro:
                    this.sprite = Main.content.Load<Texture2D>("Players/Astro");
                    this.speed = 90;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 2.4f;
                    break;
                default:
                    this.sprite = Main.content.Load<Texture2D>("Player/Default");
                    this.speed = 90;
                    this.numberOfJumps = 1;
                    this.jumpVelocity = 4.9f;
                    break;
            }
            #endregion

            // The 16 by 16 sprite frame is larger than the 12 by 12 box used for collision, and
            // the collision code treats x and y as the box centre with half-width offsets.
            this.spriteWidth = 16;
            this.spriteHeight = 16;

            this.width = 12;
            this.height = 12;

            this.isAnimated = true;

            // Frame lists index the sprite sheet. "burnt" holds frame 0 for eight entries before
            // playing frames 1 to 7; Heartbeat switches to it, with the Players/Burnt texture,
            // when dying on fire.
            this.AddAnimation("burnt", 30, new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7 });
            this.AddAnimation("attack1", 60, new int[] { 8, 9 });
            this.AddAnimation("attack2", 60, new int[] { 10, 11 });
            this.AddAnimation("walk", 60, new int[] { 4, 5, 6, 7 });
            this.AddAnimation("idle", 30, new int[] { 0, 1, 2, 3 });
            

            this.spriteOrigin.X = 6;
            this.spriteOrigin.Y = 6;

            this.origin.X = 2;
            this.origin.Y = 4;

            //set player location
            Level.player = this;
            // Starts horizontally just left of the play area's centre, one width plus 4 pixels
            // back.
            this.position.X = Global.PLAY_AREA_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - width - 4;
            this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT / 2 + height / 2 + _yOffset + origin.Y;

            //set player layer
            this.layer = 0.02f;

            // Seeds the gamepad state so the first previousState copy in updateMovement holds a
            // real reading.
            this.currentState = GamePad.GetState(playerIndex);

            //set onground to true
            onGround = true;

            //add kill timer
            killTimer.Elapsed += new TickEventHandler(this.Die);

            jumpSound = Main.content.Load<SoundEffect>("audio/jump");
            // hitSound and predieSound load the same asset; Crushed plays one and Dying the other.
            hitSound = Main.content.Load<SoundEffect>("audio/pre_death");
            dieSound = Main.content.Load<SoundEffect>("audio/death");
            landSound = Main.content.Load<SoundEffect>("audio/land");
            predieSound = Main.content.Load<SoundEffect>("audio/pre_death");

            // Both invincibility instances are built from the same asset, each from its own load.
            invincibilityMusic = Main.content.Load<SoundEffect>("Music/Invincibility");
            invincibilityMusicInstance = invincibilityMusic.CreateInstance();

            invincibilityMusic2 = Main.content.Load<SoundEffect>("Music/Invincibility");
            invincibilityMusic2Instance = invincibilityMusic2.CreateInstance();
        }

        /// <summary>
        /// Recomputes only Y, with the constructor's formula; X and velocities are left unchanged.
        /// </summary>
        public void OffsetY(int _yOffset)
        {
            this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT / 2 + height / 2 + _yOffset + origin.Y;
        }

        /// <summary>
        /// Each call spawns a fresh set of equipment into the level, so calling it twice doubles
        /// the gear. Most items receive id, while CapeC, JetPack and BombBag receive this player.
        /// </summary>
        public override void Init()
        {
            base.Init();

            this.isAlive = true;

            switch (playerType)
            {
                case Player.playerTypes.Cape:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.Gun(id));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings.CapeC(0, 0, this));
                    break;
                case Player.playerTypes.Ninja:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.NinjaStarThrower(id));
                    break;
                case Player.playerTypes.Fighter:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons.Melee(id));
                    break;
                case Player.playerTypes.Jumpjet:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.Gun(id));
                    // The returned Thing is cast with as, so if it is not a JetPack the field
                    // stays null and jump-hold forwarding is skipped.
                    jetpack = Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings.JetPack(this)) as SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings.JetPack;
                    break;
                case Player.playerTypes.Bomber:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings.BombBag(this));
                    break;
                case Player.playerTypes.DuelWield:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.GunLeft(id));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.GunRight(id));
                    break;
                case Player.playerTypes.Laser:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LaserGun(id));
                    break;
                case Player.playerTypes.Rocket:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.RocketLauncher(id));
                    break;
                case Player.playerTypes.Red:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.OrbThrower(id));
                    break;
                case Player.playerTypes.Astro:
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.Blaster(id));
                    break;
            }
        }

        /// <summary>
        /// Runs whenever an animation finishes. Ending an attack flips attackCycle so the next
        /// attack uses the other animation; being on fire moves the player to y 400, for example
        /// after the burnt sequence.
        /// </summary>
        protected override void animationComplete()
        {
            base.animationComplete();
            if (this.isAttacking == true)
            {
                this.isAttacking = false;
                this.attackCycle = this.attackCycle == 0 ? 1 : 0;
            }
            if (this.onFire == true)
            {
                this.y = 400;
            }
        }

        /// <summary>
        /// Called from FixedUpdate in PLAY or TUTORIAL whatever the playerState, so a burning
        /// player keeps emitting while dying.
        /// </summary>
        private void updateEffects()
        {
            if (this.onFire)
            {
                counter++;
                //emit extrudes height
                if (counter % 2 == 0)
                {
                    // Each particle's offset is drawn independently from the fixed list, so fire
                    // spreads up to 6 pixels around the player's centre.
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.FireParticle(x + AC.ChooseInt(-1, -6, -4, -2, 0, 2, 4, 6, 1), y + AC.ChooseInt(-1, -6, -4, -2, 0, 2, 4, 6, 1), 180, 4, 0, 1.5f, 0.2f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.AshParticle(x + AC.ChooseInt(-1, -6, -4, -2, 0, 2, 4, 6, 1), y + AC.ChooseInt(-1, -6, -4, -2, 0, 2, 4, 6, 1), 0, 14, 0, 0.75f, 0.2f));
                }
            }

            if (this.isInvinsible > 0)
            {
                // Spawns one sparkle per call, offset by the difference of two random draws so it
                // clusters around the player.
                Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Particle(this.x + AC.RandomInt(6) - AC.RandomInt(6), this.y + AC.RandomInt(6) - AC.RandomInt(6), AC.RandomInt(360), 2));
            }
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            
            //update stuff
            if(Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "TUTORIAL")
            {
                // Invincibility puts out fire on every tick.
                if(this.isInvinsible > 0)
                {
                    this.onFire = false;
                }

                this.updateEffects();

                if (this.playerState == "ALIVE")
                {
                    this.applyFriction(gameTime);
                    // The Ninja leaves a blur trail on even counter values while moving faster
                    // than 0.25 horizontally or 1 vertically.
                    if (this.playerType == Player.playerTypes.Ninja)
                    {
                        if (Math.Abs(this.moveVelocity.X) > 0.250f || Math.Abs(this.moveVelocity.Y) > 1.0f)
                        {
                            if (counter % 2 == 0)
                            {
                                Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.fxBlur(this, 0.2f, this.x - this.origin.X, this.y - 4, 0.75f, 0.7f, true, true));
                            }
                        }
                    }
                    counter++;
                }
            }

        }

        /// <summary>
        /// Runs the gameplay step. The state is resynced first so that anything written to a slot
        /// since the last tick, by Dying or Die, takes effect before this tick's branch is chosen.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            //determine player state based on playerIndex
            switch (this.id)
            {
                case 0:
                    this.playerState = Global.PLAYERSTATE;
                    break;
                case 1:
                    this.playerState = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_ONE_STATE;
                    break;
                case 2:
                    this.playerState = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_TWO_STATE;
                    break;
            }

            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "TUTORIAL")
            {
                if (this.playerState == "ALIVE")
                {
                    // Order matters: checkKeyInput refreshes keyboard state, updateMovement sets
                    // velocities and gravity, and only then does updateCollision move and resolve.
                    this.checkKeyInput();
                    this.updateMovement(gameTime);
                    this.updateCollision(gameTime);

                    if (this.isInvinsible > 0)
                    {
                        // Counts down in seconds. Above 3 s the sprite index is always shifted by
                        // 12; below that, only when floor(t×1000) is a multiple of 3. Example:
                        // 2.502 gives 2502, shifted; 2.5 gives 2500, not shifted. That makes a
                        // flicker.
                        this.isInvinsible -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (Math.Floor(this.isInvinsible * 1000.0f) % 3 == 0 || this.isInvinsible > 3)
                        {
                            this.spriteIndex += 12;
                        }
                        // Music stays ducked while invincible and is restored on the tick the
                        // timer reaches 0.
                        Global.musicDuck = 0;
                        if (this.isInvinsible <= 0)
                        {
                            Global.musicDuck = 1;
                            MusicManager.deltaVolume = 1.0f;
                        }
                    }

                    if (this.pauseBuffer > 0)
                    {
                        this.pauseBuffer--;
                    }
                }
                else if (this.playerState == "DYING")
                {
                    // A dying player doesn't move; if burning, the burnt texture and animation are
                    // set on every DYING tick.
                    if (this.onFire == true)
                    {
                        this.sprite = Main.content.Load<Texture2D>("Players/Burnt");
                        this.currentAnim = "burnt";
                    }
                }
                else if (this.playerState == "DEAD")
                {
                    // Die left moveVelocity.Y at -7, so the body pops up, then falls under gravity
                    // while spinning. At 0.3 per frame it rises for about 23 frames, and falling
                    // is capped near 3. A burning body stays put. Kill fires once Y passes 312.
                    this.onGround = false;
                    if (!this.onFire)
                    {
                        this.applyGravity(gameTime);
                        this.spriteRotation += 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        this.position.Y += this.moveVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }

                    if (this.position.Y > 312)
                    {
                        this.Kill();
                    }
                }
            }
            // Checked in every game state, so the jump lockout is refreshed for as long as the
            // pause lasts.
            if(Global.GAMESTATE == "PAUSED")
            {
                this.pauseBuffer = 1.0f;
            }
        }

        /// <summary>
        /// mod defaults to -1, and -mod makes the step positive again, so v.X goes down. The cap is
        /// tested before subtracting: -0.9 minus 0.183 gives -1.083.
        /// </summary>
        private void moveLeft(GameTime gameTime, float mod = -1.0f)
        {
            this.direction = Global.LEFT;
            this.spriteEffect = SpriteEffects.FlipHorizontally;
            if (this.v.X > -terminalVelocityX)
            {
                this.v.X -= this.horizontalAcceleration * (float)gameTime.ElapsedGameTime.TotalSeconds * 55 * -mod;
            }
        }

        /// <summary>
        /// Mirror of moveLeft. If both directions are held in the same tick, both run and the
        /// direction ends as RIGHT.
        /// </summary>
        private void moveRight(GameTime gameTime, float mod = 1.0f)
        {
            this.direction = Global.RIGHT;
            this.spriteEffect = SpriteEffects.None;
            if (this.v.X < terminalVelocityX)
            {
                this.v.X += this.horizontalAcceleration * (float)gameTime.ElapsedGameTime.TotalSeconds * 55 * mod;
            }
        }

        /// <summary>
        /// Only the Ninja may start a jump in midair, which with numberOfJumps 2 gives a double
        /// jump; other types need onGround. A refused jump in the air arms the 0.08 s buffer. A
        /// refusal on the ground, such as Jumpjet's zero allowance, or any refusal during the pause
        /// lockout, arms nothing.
        /// </summary>
        private void jump()
        {
            if (this.pauseBuffer <= 0)
            {
                if (this.currentJumps < this.numberOfJumps)
                {
                    if (this.onGround || this.playerType == Player.playerTypes.Ninja)
                    {
                        //jump sound
                        this.jumpSound.Play(Global.sfxVolume * 0.9f / (currentJumps + 1), AC.ChooseFloat(0, -0.1f, 0.1f), 0);

                        // Volume is divided by currentJumps + 1 before the increment, so a first
                        // jump plays at 0.9 of sfxVolume and a Ninja's second at 0.45.
                        this.currentJumps++;
                        // Zeroing first makes the jump height the same whether the player was
                        // falling or rising.
                        this.moveVelocity.Y = 0;
                        this.moveVelocity.Y -= this.jumpVelocity;

                        //land dust
                        Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.LandDustEffect(this.position.X - 8, this.position.Y - 10, this.direction));

                        // A successful jump clears the buffer so a buffered retry cannot fire a
                        // second jump.
                        this.jumpBuffer = -1;
                        return;
                    }
                }
                if (!this.onGround)
                {
                    this.jumpBuffer = 0.08f;
                }
            }
        }



        /// <summary>
        /// Reads input into v.X and moveVelocity, picks the animation, applies gravity and squish,
        /// but does not move the player; updateCollision does that afterwards.
        /// </summary>
        public void updateMovement(GameTime gameTime)
        {
            //reset jumps
            if (this.onGround == true)
            {
                this.currentJumps = 0;
            }

            //input
            if (SPPInput.CheckDown(SPPKeys.Left, this.inputProfile))
            {
                this.moveLeft(gameTime, -1);
            }
            if (SPPInput.CheckDown(SPPKeys.Right,this.inputProfile))
            {
                this.moveRight(gameTime);
            }
            // Variable jump height: releasing jump while still rising faster than 1 cuts the
            // upward speed, for example -4 to -1.4, and drops any buffered jump.
            if (SPPInput.CheckReleased(SPPKeys.Jump, this.inputProfile) && this.moveVelocity.Y < -1)
            {
                this.moveVelocity.Y *= 0.35f;
                this.jumpBuffer = -1;
            }
            // Releasing a direction in midair keeps only 28% of horizontal speed, so air motion
            // stops sharply.
            if (SPPInput.CheckReleased(SPPKeys.Left,this.inputProfile) || SPPInput.CheckReleased(SPPKeys.Right, this.inputProfile))
            {
                if (onGround == false)
                {
                    this.v.X *= 0.28f;
                }
            }

            //get current state
            this.previousState = this.currentState;
            this.currentState = GamePad.GetState(playerIndex);

            //update animations
            if (this.isAttacking == false)
            {
                if (SPPInput.CheckDown(SPPKeys.Left, this.inputProfile) || SPPInput.CheckDown(SPPKeys.Right, this.inputProfile))
                {
                    this.currentAnim = "walk";
                    // Walk speed follows horizontal speed: v.X 0.5 gives animSpeed 30.
                    this.animSpeed = Math.Abs(v.X) * 60;
                }
                else
                {
                    this.currentAnim = "idle";
                }
            }
            else if (this.attackCycle == 0)
            {
                this.currentAnim = "attack1";
            }
            else if (this.attackCycle == 1)
            {
                this.currentAnim = "attack2";
            }

            // A pending bounce replaces vertical speed outright, like a jump, and is consumed at
            // once.
            if (this.bounce > 0)
            {
                this.moveVelocity.Y = 0;
                this.moveVelocity.Y -= this.bounce;
                this.bounce = 0;
            }

            //update x
            this.moveVelocity.X = (float)gameTime.ElapsedGameTime.TotalSeconds * this.speed * this.v.X;

            if (SPPInput.CheckDown(SPPKeys.Jump,this.inputProfile))
            {
                if(this.jetpack != null)
                {
                    this.jetpack.isJumping = true;
                }
                
            }
            else
            {
                if (this.jetpack != null)
                {
                    this.jetpack.isJumping = false;
                }
            }

            // Runs before gravity. On the jump tick onGround is still true, and applyGravity's
            // grounded branch only zeroes positive speed, so the new upward velocity survives.
            if (SPPInput.CheckPressed(SPPKeys.Jump, this.inputProfile))
            {
                jump();
            }

            // The buffer drains in real seconds; any successful jump sets it to -1 and ends the
            // retries.
            if (jumpBuffer >= 0)
            {
                jumpBuffer -= 1.0f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (onGround)
                {
                    jump();
                    
                }
            }

            //tilt sprite based on direction if in midair
            if (this.onGround == false)
            {
                if(this.playerType != Player.playerTypes.Jumpjet)
                {
                    if (this.playerType == Player.playerTypes.Cape)
                    {
                        // A floating Cape keeps turning only while its rotation is under 6 in
                        // size, so a glide holds a fixed lean.
                        if(this.isFloating == false || Math.Abs(this.spriteRotation) < 6)
                        {
                            if (this.moveVelocity.X > 0)
                            {
                                this.spriteRotation += 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                            }
                            else
                            {
                                this.spriteRotation -= 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                            }
                        }
                    }
                    else if (this.playerType == Player.playerTypes.Astro)
                    {
                        if (this.moveVelocity.X > 0)
                        {
                            this.spriteRotation += 0.2f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        }
                        else
                        {
                            this.spriteRotation -= 0.2f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        }
                    }
                    else
                    {
                        if (this.moveVelocity.X > 0)
                        {
                            this.spriteRotation += 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        }
                        else
                        {
                            this.spriteRotation -= 0.3f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        }
                    }
                }                
            }
            else
            {
                this.spriteRotation = 0.0f;
            }

            //affect y from gravity
            this.applyGravity(gameTime);


            

            // Traced from 1.35 down: above 1.05 the first branch sets a 1.3 by 0.5 squash, and
            // that scale stays until the timer drops below 0.4. Then comes 1.2 by 0.75, below 0.25
            // a 0.7 by 1.3 stretch, and below 0.1 the squash again. Once the timer reaches 0, the
            // flag clears and the next tick restores normal scale.
            if (this.isSquished == true)
            {
                
                this.spriteOffset.Y = 4;
                if (this.isSquishedTimer > this.squishTime - 0.3)
                {
                    this.scaleXY.X = 1.3f;
                    this.scaleXY.Y = 0.5f;
                }
                else if (this.isSquishedTimer > this.squishTime - 0.2)
                {
                    this.scaleXY.X = 1.2f;
                    this.scaleXY.Y = 0.7f;
                }
                else if (this.isSquishedTimer > this.squishTime - 0.1)
                {
                    this.scaleXY.X = 1.5f;
                    this.scaleXY.Y = 0.25f;
                }
                else if (this.isSquishedTimer < 0.1)
                {
                    this.scaleXY.X = 1.3f;
                    this.scaleXY.Y = 0.5f;
                }
                else if (this.isSquishedTimer < 0.25)
                {
                    this.scaleXY.X = 0.7f;
                    this.scaleXY.Y = 1.3f;
                    this.spriteOffset.Y = -3f;
                }
                else if (this.isSquishedTimer < 0.4)
                {
                    this.scaleXY.X = 1.2f;
                    this.scaleXY.Y = 0.75f;
                    this.spriteOffset.Y = 2f;
                }
                if (isSquishedTimer > 0)
                {
                    isSquishedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    isSquished = false;
                }

            }
            else
            {
                this.scaleXY.X = 1.0f;
                this.scaleXY.Y = 1.0f;
                this.spriteOffset.Y = 0;
                this.isSquishedTimer = 0;
            }
        }

        /// <summary>
        /// Resolves each axis separately: move X and push out sideways, then move Y and resolve top
        /// or bottom hits, then probe just below to decide onGround. Hits are found with
        /// checkCollision("Block", ...).
        /// </summary>
        public void updateCollision(GameTime gameTime)
        {
            int offset = 0;
            //update collision

            this.position.X += this.moveVelocity.X;
            // If nothing overlaps at the current height, a probe 4 pixels higher is tried. The
            // offset of 3 then narrows the right-side test so that a block only clipping the
            // player's head is handled differently.
            this.blockCollide = this.checkCollision("Block", this.position.X, this.position.Y);
            if (this.blockCollide == null)
            {
                this.blockCollide = this.checkCollision("Block", this.position.X, this.position.Y - 4);
                offset = 3;
            }
            if (this.blockCollide != null)
            {
                if (this.y + this.height / 2 > this.blockCollide.y || this.y - this.height < this.blockCollide.y + this.blockCollide.height)
                {
                    //Left collide
                    if (this.x - (this.width / 2) < this.blockCollide.x + this.blockCollide.width && this.x + (this.width / 2) - 6 > this.blockCollide.x + this.blockCollide.width)
                    {
                        this.x = this.blockCollide.x + this.blockCollide.width + this.width / 2;
                        this.moveVelocity.X = 0;
                        this.v.X = 0;
                    }

                    //Right collid
                    if (this.x + this.width / 2 > this.blockCollide.x && this.x - this.width / 2 + 6 < this.blockCollide.x - offset)
                    {
                        this.x = this.blockCollide.x - this.width / 2;
                        this.moveVelocity.X = 0;
                        this.v.X = 0;
                    }
                }
            }

            // Vertical motion is scaled by frame seconds times 60, unlike X, because
            // moveVelocity.Y is stored per 60 fps frame.
            this.position.Y += this.moveVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            this.blockCollide2 = this.checkCollision("Block", this.position.X, this.position.Y);
            
            if (this.blockCollide2 != null)
            {
                if (this.x + this.width / 2 > this.blockCollide2.x || this.x - this.width / 2 < this.blockCollide2.x + this.blockCollide2.width)
                {
                    //Top collide
                    if (this.y - this.height / 2 < this.blockCollide2.y + this.blockCollide2.height && this.y + this.height / 2 > this.blockCollide2.y + this.blockCollide2.height)
                    {
                        bool aboveLanded = false;

                        // Three kinds of Thing report isLanded; anything else counts as not landed
                        // and so can crush.
                        if(this.blockCollide2 as Block != null)
                        {
                            aboveLanded = (this.blockCollide2 as Block).isLanded;
                        }
                        else if((this.blockCollide2 as SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossHandLeft) != null)
                        {
                            aboveLanded = (this.blockCollide2 as SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossHandLeft).isLanded;
                        }
                        else if ((this.blockCollide2 as SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossHandRight) != null)
                        {
                            aboveLanded = (this.blockCollide2 as SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossHandRight).isLanded;
                        }

                        // A grounded player under a block that is still moving is crushed, unless
                        // the block is tagged "Web". If the state is still ALIVE, the player's
                        // bottom is set to the block's top y and both velocities are stopped.
                        if (this.onGround == true && aboveLanded == false)
                        {
                            if (this.blockCollide2.tag != "Web")
                            {
                                this.Crushed();
                            }
                            if (this.playerState == "ALIVE")
                            {
                                this.y = this.blockCollide2.y - this.height / 2;
                                this.moveVelocity.Y = 0;
                                this.moveVelocity.X = 0;
                                this.position.Y = this.blockCollide2.position.Y - this.height / 2; 
                            }
                        }
                        else
                        {
                            // Otherwise, in the air or under a resting block, the player is pushed
                            // 1 pixel below the block and given extra downward speed, so a jump
                            // into a ceiling ends.
                            this.y = this.blockCollide2.y + this.blockCollide2.height + this.height / 2 + 1;
                            this.moveVelocity.Y += 1;
                            this.moveVelocity.X = 0;
                        }
                    }

                    //bottom collide
                    if (this.y + this.height / 2 > this.blockCollide2.y && this.y - this.height / 2 < this.blockCollide2.y)
                    {
                        this.y = this.blockCollide2.y - this.height / 2;

                        if(this.blockCollide2.tag == "Spikes")
                        {
                            this.Dying();
                        }
                    }
                }
            }

            //update y check (set grounded if hit something)
            this.blockCollide = this.checkCollision("Block", this.position.X, this.position.Y + 0.1f);
            if (this.blockCollide != null)
            {
                // Only the air-to-ground transition triggers spikes, dust, sound and snapping.
                // Dust and the land sound need a fall faster than 0.2, so walking off a tiny step
                // stays quiet.
                if (this.onGround == false)
                {
                    if (this.blockCollide.tag == "Spikes")
                    {
                        this.Dying();
                    }
                    if (moveVelocity.Y > 0.2f)
                    {
                        Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.LandDustEffect(this.position.X - 8, this.position.Y - 10, this.direction));
                        this.landSound.Play(Global.sfxVolume * 0.5f,0,0);

                    }
                    this.onGround = true;
                    if (this.y + 0.1 + this.height / 2 > this.blockCollide.y && this.y + 0.1 - this.height / 2 < this.blockCollide.y)
                    {
                        this.y = this.blockCollide.y - this.height / 2;
                    }
                }
            }
            else if (this.position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height / 3)
            {
                if (this.isInvinsible > 0)
                {
                    this.onGround = true;
                }
                else
                {
                    this.Dying();
                }
                this.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height / 3;
            }
            else
            {
                this.onGround = false;
            }
            

            // Bounds
            if (x > maxX)
            {
                x = maxX;
            }
            if (x < minX)
            {
                x = minX;
            }
            // A grounded player pushed more than 32 pixels above the play area starts dying. The
            // check runs before y is clamped to that ceiling.
            if (this.onGround && y < Global.PLAY_AREA_OFFSET_Y - 32)
            {
                this.Dying();
            }
            if (y < Global.PLAY_AREA_OFFSET_Y - 32)
            {
                y = Global.PLAY_AREA_OFFSET_Y - 32;
            }
        }

        /// <summary>
        /// Ignored while invincible or already squished, so a crush cannot stack. It clears this
        /// player's combo meter, starts the squish timer and resyncs playerState from the slot; it
        /// does not kill.
        /// </summary>
        public void Crushed()
        {
            if (this.isInvinsible <= 0)
            {
                if (this.isSquished == false)
                {
                    this.hitSound.Play(Global.sfxVolume, 0, 0);
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Dizzy(this.x, this.y, this));

                    switch (id)
                    {
                        case 0:
                            SuperPuzzlePlatformerDeluxe.testgame.Things.ComboMeter.Remove();
                            break;
                        case 1:
                            SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.ComboMeterPlayerOne.Remove();
                            break;
                        case 2:
                            SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.ComboMeterPlayerTwo.Remove();
                            break;
                    }

                    this.isSquished = true;
                    this.isSquishedTimer = squishTime;
                    switch (this.id)
                    {
                        case 0:
                            this.playerState = Global.PLAYERSTATE;
                            break;
                        case 1:
                            this.playerState = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_ONE_STATE;
                            break;
                        case 2:
                            this.playerState = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_TWO_STATE;
                            break;
                    }
                }
            }
            
        }

        /// <summary>
        /// Ignored while invincible. It only writes "DYING" to the slot, and Heartbeat picks that
        /// up next tick. Music is stopped except on challenge levels.
        /// </summary>
        public void Dying()
        {
            if (this.isInvinsible <= 0)
            {
                this.killTimer.Start();
                switch (this.id)
                {
                    case 0:
                        Global.PLAYERSTATE = "DYING";
                        break;
                    case 1:
                        SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_ONE_STATE = "DYING";
                        break;
                    case 2:
                        SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_TWO_STATE = "DYING";
                        break;
                }

                if (!(Main.level is SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels.ChallengeTemplate))
                {
                    Main.musicManager.stopMusic();
                }
                this.predieSound.Play(Global.sfxVolume*0.6f, 0, 0);
            }
        }

        /// <summary>
        /// Event handler for killTimer.Elapsed. It writes "DEAD" to the slot; for ids 1 and 2 it
        /// also marks the player not alive, adds a transition and counts the death. Every id stops
        /// the timer, pops the body upward, resets the combo and counts a total death.
        /// </summary>
        public void Die(object sender, EventArgs e)
        {
            switch (this.id)
            {
                case 0:
                    Global.PLAYERSTATE = "DEAD";
                    break;
                case 1:
                    SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_ONE_STATE = "DEAD";
                    this.isAlive = false;
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.TransitionP1(SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.TransitionP1.TransitionType.boxesFromTop));
                    SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.player1Deaths++;
                    break;
                case 2:
                    SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.PLAYER_TWO_STATE = "DEAD";
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.TransitionP2(SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.TransitionP2.TransitionType.boxesFromTop));
                    this.isAlive = false;
                    SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer.player2Deaths++;
                    break;
            }
            this.dieSound.Play(Global.sfxVolume * 0.8f, 0, 0);
            this.killTimer.Stop();
            this.moveVelocity.Y = -7;
            Global.COMBO = 0;
            Global.COMBOMULTIPLIER = 1;

            Global.totalDeaths++;
        }

        /// <summary>
        /// Keeps the previous and current keyboard snapshots one tick apart.
        /// </summary>
        private void checkKeyInput()
        {
            this.previousKeyState = this.currentKeyState;
            this.currentKeyState = Keyboard.GetState();
        }

        /// <summary>
        /// Only player 0 triggers a transition, and only once, because the "KILLED" slot value
        /// blocks repeats. A level number above 100 leads to the challenge end screen, any other to
        /// the highscore screen.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            if (this.id == 0)
            {
                if (Global.PLAYERSTATE != "KILLED")
                {
                    Global.PLAYERSTATE = "KILLED";

                    if (Global.currentLevel > 100)
                    {
                        Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<SuperPuzzlePlatformerDeluxe.testgame.Menus.ChallengesMenu.ChallengeEndScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                    }
                    else
                    {
                        Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition(Global.loadLevel<SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore.HighscoreScreen>(), SuperPuzzlePlatformerDeluxe.testgame.Things.effects.Transition.TransitionType.boxesFromTop));
                    }
                    
                }
            }
        }

        /// <summary>
        /// Airborne and below the terminal speed, gravity adds 0.3 per 60 fps frame. A Cape holding
        /// jump while falling gets a tenth, 0.03, and an alive Astro a quarter, 0.075. A grounded
        /// player has any downward speed moved into landVelocity and zeroed.
        /// </summary>
        public void applyGravity(GameTime gameTime)
        {
            this.landVelocity = 0;
            if (!this.onGround)
            {
                if (this.moveVelocity.Y < this.terminalVelocityY)
                {
                    if (SPPInput.CheckDown(SPPKeys.Jump, this.inputProfile) && this.moveVelocity.Y > 0 && playerType == playerTypes.Cape)
                    {
                        this.moveVelocity.Y += this.gravityStrength / 10 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        this.isFloating = true;
                    }
                    else if(this.playerType == Player.playerTypes.Astro && this.playerState == "ALIVE")
                    {
                        this.moveVelocity.Y += (this.gravityStrength/ 4) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        this.isFloating = true;
                    }
                    else
                    {
                        this.moveVelocity.Y += this.gravityStrength * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                        this.isFloating = false;
                    }
                    
                }
            }
            else
            {
                if (this.moveVelocity.Y > 0)
                {
                    this.landVelocity = this.moveVelocity.Y;

                    this.moveVelocity.Y = 0;
                    this.isFloating = false;
                }
            }
        }

        /// <summary>
        /// Grounded: v.X is multiplied by 0.85 times Global.frictionMod, halved to 0.425 times the
        /// mod on a web. Airborne: 0.97 per 60 fps frame, raised to the frame count so it holds
        /// across frame rates. At 1/30 s that is 0.97 squared, 0.9409.
        /// </summary>
        public void applyFriction(GameTime gameTime)
        {
            if (this.onGround)
            {
                if (this.isWebed == false)
                {
                    this.v.X *= this.frictionStrength * Global.frictionMod;
                }
                else
                {
                    this.v.X *= (this.frictionStrength / 2) * Global.frictionMod;
                }
            }
            else
            {
                this.v.X *= (float)Math.Pow(0.97f, gameTime.ElapsedGameTime.TotalSeconds * 60);
            }

            this.isWebed = false;
        }

        /// <summary>
        /// Animations advance only in PLAY, READY or TUTORIAL, so sprites freeze while paused.
        /// </summary>
        public override void Animate(GameTime gameTime)
        {
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                base.Animate(gameTime);
            }
        }
    }
}
