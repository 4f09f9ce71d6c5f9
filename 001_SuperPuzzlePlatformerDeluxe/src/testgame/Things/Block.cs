/*
 * Simulates a coloured 16×16 block that falls into the puzzle play area, stacks on the floor or on
 * other blocks, and takes damage from bullets, melee and bombs. Heartbeat drives each tick: it
 * picks the owning player, runs updateCollision (falling, landing, squash-bounce and hit
 * detection), then destroys the block once its HP is zero or less. A hit calls Hit, which
 * flood-fills through landed neighbours of matching colour, sharing one visited list across the
 * chain and recording each block in its owner's hit list in Global or Multiplayer. Destroyed plays
 * sound, drops treasure and spawns effects, while Animate and Draw pick a frame from colour and
 * damage taken and render it with the bounce offsets. ownerID 0 uses the single-player globals,
 * and 1 and 2 use the two multiplayer players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using Nuclex.Input;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// The neighbour and collision references declared further down are cached results of the most
    /// recent checks, not ownership links.
    /// </summary>
    public class Block : Thing
    {
        /// <summary>
        /// Set in the constructor to "green", "red" or "blue" and also used as the animation name;
        /// Hit treats a neighbour whose colour is "all" as matching any block.
        /// </summary>
        public string color;
        public bool isHit;
        /// <summary>
        /// Starts true, so a new block counts as resting until an update finds no support and
        /// isLandedTimer has reached zero.
        /// </summary>
        public bool isLanded = true;
        /// <summary>
        /// Grace period in 60-fps frames: set to 1 on the floor and 16 on a block, and counted down
        /// only while nothing is underneath, so a block stays landed briefly after its support
        /// vanishes.
        /// </summary>
        private float isLandedTimer;
        protected float blinksLeft;
        private bool isTheOneThatWasHit;
        protected float speedInit;
        /// <summary>
        /// maxHP - currentHP is the damage taken, which Animate turns into frame index 0, 1 or 2.
        /// </summary>
        int maxHP = 4;
        /// <summary>
        /// Only Y is used: the distance fallen in the last frame, checked on floor contact to
        /// decide whether the landing plays a sound and shakes.
        /// </summary>
        private Vector2 moveVelocity;
        private float newX;
        private float newY;
        private bool matched;
        /// <summary>
        /// Y at which a block rests on the bottom of the play area; updateCollision recomputes it
        /// on every call.
        /// </summary>
        public float floor;
        public int currentHP = 4;
        /// <summary>
        /// After Hit, every block reached by the same chain holds the same list object, the chain's
        /// shared visited list.
        /// </summary>
        public List<Block> matchArray = new List<Block>();

        protected SoundEffect landSound;
        protected SoundEffect destroySound;

        public bool killByDrill;
        public int column;
        public int ownerID;

        /// <summary>
        /// Fall speed in pixels per second: reset to speedInit near the top of the play area,
        /// raised by accel further down, and preset to maxSpeed while landed.
        /// </summary>
        public float speed = 15f;
        protected float accel = 4f;
        protected int maxSpeed = 220;
        private float bounce;
        /// <summary>
        /// When drawn, bounceOffset moves the sprite down by twice its value and eases back to zero
        /// in Heartbeat; bounceSquish shrinks scaleXY.Y and is handed down a stack on landing.
        /// </summary>
        public float bounceOffset;
        public float bounceSquish;

        //amount of time the block has been alive
        public float aliveTimer;
        /// <summary>
        /// Calls Blink on each tick at an interval of 90; Hit starts it, and Blink disables it once
        /// blinksLeft is used up.
        /// </summary>
        protected ACTimer onBlink = new ACTimer(90);
        private int blinkDuration = 3;

        /// <summary>
        /// Set by Init for a block spawned overlapping another; the next updateCollision removes it
        /// from the level.
        /// </summary>
        public bool killme;


        /// <summary>
        /// When false, Destroyed drops no coin or jewel even if coin is true.
        /// </summary>
        protected bool givesTreasure = true;
        protected float baseLayer = Global.BLOCK_LAYER;

        //control adjustment to make the harder blocks
        protected float deltaAccel = Global.COMBOMULTIPLIER;


        private float bounciness = 0.50f;

        /// <summary>
        /// Base is built at 0,0 and the position is set afterwards; the sprite sheet depends on
        /// Global.currentLevel, with levels 1 and 6 and every other level sharing one sheet, and
        /// levels 2 and 3 sharing another.
        /// </summary>
        public Block( int x, int y, int _ownerID = 0 )
            : base( 0, 0 )
        {
            ownerID = _ownerID;
            if ( Global.currentLevel == 1 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet01b");
            }
            else if ( Global.currentLevel == 2 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet03");
            }
            else if ( Global.currentLevel == 3 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet03");
            }
            else if ( Global.currentLevel == 4 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet02");
            }
            else if ( Global.currentLevel == 5 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet04");
            }
            else if ( Global.currentLevel == 6 )
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet01b");
            }
            else
            {
                this.sprite = Main.content.Load<Texture2D>("BlockSheet01b");
            }
            this.type = "Block";
            this.spriteWidth = 16;
            this.spriteHeight = 16;
            this.width = 16;
            this.height = 16;
            this.isAnimated = true;
            this.position.X = x;
            this.position.Y = y;
            this.layer = baseLayer;
            // Origin and spriteOffset both sit at the centre, so the tilt in Blink rotates around
            // the middle while the sprite still covers position to position + 16.
            this.origin.X = 8;
            this.origin.Y = 8;
            this.spriteOffset.X = 8;
            this.spriteOffset.Y = 8;
            this.spriteIndex = 0;
            // Each list holds the frame indices for damage taken 0, 1 and 2; Animate picks from it
            // by damage, not by time.
            this.AddAnimation( "normal", 0, new int[] { 4, 4 } );
            this.AddAnimation( "hit", 0, new int[] { 8, 8, 8 } );
            this.AddAnimation( "red", 0, new int[] { 5, 6, 7 } );
            this.AddAnimation( "green", 0, new int[] { 9, 10, 11 } );
            this.AddAnimation( "blue", 0, new int[] { 1, 2, 3 } );
            // Splits the random value into thirds: for example 0.2 gives "green", 0.5 gives "red"
            // and 0.8 gives "blue".
            double myRandom = AC.RandomDouble();
            if ( myRandom > 0 && myRandom < 0.33f )
            {
                this.color = "green";
            }
            else if ( myRandom > 0.33f && myRandom < 0.66f )
            {
                this.color = "red";
            }
            else if ( myRandom > 0.66f && myRandom <= 1 )
            {
                this.color = "blue";
            }

            onBlink.Elapsed += new TickEventHandler(Blink);
            this.currentAnim = color;
            this.speedInit = this.speed;
            this.floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height + (int)Global.floorYOffset;
            landSound = Main.content.Load<SoundEffect>( "audio/block_land" );
            destroySound = Main.content.Load<SoundEffect>( "audio/block_destroy" );

        }

        /// <summary>
        /// Picks the fall-acceleration multiplier for the owner, then flags the block for removal
        /// if it overlaps an existing block while its y is under 100.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if ( this.ownerID == 0 )
            {
                deltaAccel = Global.COMBOMULTIPLIER;
            }
            if ( this.ownerID == 1 )
            {
                deltaAccel = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
            }
            if ( this.ownerID == 2 )
            {
                deltaAccel = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;
            }
            if ( checkBlocks( position.X, position.Y ) != null && y < 100 )
            {
                killme = true;
            }
        }

        /// <summary>
        /// Order matters: the floor clamp or fall step runs first, then the support check, which
        /// can snap the position just moved, and then the hit checks.
        /// </summary>
        public virtual void updateCollision( GameTime gameTime )
        {
            // Removal happens here, but the rest of the method still runs this tick; the tint is
            // set to black.
            if ( this.killme )
            {
                Main.level.removeThing( this );
                r = 0;
                g = 0;
                b = 0;
            }

            floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height + Global.floorYOffset;
            // A floor landing makes sound and shake only if more than 0.3 pixels were fallen in
            // the last frame; the shake grows by 2 only while it is below 12, so it tops out at 12
            // or 13.
            if ( y >= floor )
            {
                y = floor;
                this.isLandedTimer = 1;
                if ( !isLanded )
                {
                    isLanded = true;
                    if ( moveVelocity.Y > 0.3f )
                    {
                        landSound.Play( Global.sfxVolume * 0.75f, AC.ChooseFloat( 0, 0.1f, -0.1f ), 0 );
                        if ( Global.SHAKEAMPLITUDE < 12 )
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }
                    }
                }
                // Depth grows slightly with Y, for example Y 200 adds 0.002, so lower blocks get a
                // different draw layer from those above them.
                layer = baseLayer + position.Y * 0.00001f;
            }
            else if ( !isLanded )
            {
                // The distance fallen is speed times frame time; for example, speed 60 at 60 fps
                // moves 1 pixel per frame.
                position.Y += (float)( speed * gameTime.ElapsedGameTime.TotalSeconds );
                moveVelocity.Y = (float)( speed * gameTime.ElapsedGameTime.TotalSeconds );
                if ( position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6 )
                {
                    // Scaled by dt*60, so growth per second does not depend on frame rate: with
                    // accel 4 and deltaAccel 1, the factor 0.75 + 1/4 is 1 and speed rises by 4
                    // per 60-fps frame.
                    speed += (float)( accel * (0.75f + deltaAccel / 4) * gameTime.ElapsedGameTime.TotalSeconds * 60 );
                }
                else
                {
                    speed = speedInit;
                }
            }
            else
            {
                // Landed above the floor: speed is preset to maxSpeed, so a block whose support
                // disappears starts falling fast, and any squish relaxes toward zero at rate 12
                // per second.
                this.speed = this.maxSpeed;
                this.scaleXY.Y = 1 - this.bounceSquish;
                this.bounceSquish = MathHelper.Lerp( this.bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12 );
            }

            // Probes 0.1 pixel below for a supporting block.
            cObject = checkBlocks( position.X, position.Y + 0.1f );
            if ( cObject != null )
            {
                // Above y 16 a block lands properly; at or above that height it is only pushed up
                // onto the block it overlaps.
                if ( y > 16 )
                {
                    if ( !isLanded )
                    {
                        // bounceOffset 3 draws this block 6 pixels lower before easing back, and
                        // the block underneath starts squished by 0.2.
                        this.bounceOffset = 3;
                        cObject.bounceSquish = 0.2f;
                        landSound.Play( Global.sfxVolume * 0.75f, AC.ChooseFloat( 0, 0.1f, -0.1f ), 0 );
                        layer = baseLayer + position.Y * 0.00001f;
                        isLanded = true;
                        Main.level.addThing( new DustEffect( position.X + 4, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot ) );
                        Main.level.addThing( new DustEffect( position.X - 4, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot ) );

                        // Shake is added to the global amplitude and, for owners 1 and 2, to that
                        // player's amplitude, each growing only while below 12.
                        if ( Global.PLAYERSTATE != "DEAD" && position.Y > 16 )
                        {
                            if ( Global.SHAKEAMPLITUDE < 12 )
                            {
                                Global.SHAKEAMPLITUDE += 2;
                            }
                            if ( this.ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12 )
                            {
                                Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                            }
                            else if ( this.ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12 )
                            {
                                Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                            }
                        }
                    }
                    else if ( this.bounceSquish > 0.04f )
                    {
                        // An already landed block passes about 70% of its current squish down on
                        // each tick while it exceeds 0.04, so a landing ripples down the column
                        // with shrinking strength, e.g. 0.2 then 0.14 then 0.098.
                        cObject.bounceSquish = this.bounceSquish * 0.7f;
                    }
                    // Resting on a block renews the 16-frame grace period and sets the block flush
                    // on top of the one below.
                    isLandedTimer = 16;
                    position.Y = cObject.position.Y - height;
                }
                else if ( y < cObject.y )
                {
                    y = cObject.y - 16;
                }
            }
            else
            {
                // With no support, the squish relaxes and the grace timer counts down; once it
                // reaches zero, isLanded clears and the next update makes the block fall.
                this.scaleXY.Y = 1 - this.bounceSquish;
                this.bounceSquish = MathHelper.Lerp( this.bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12 );
                if ( isLandedTimer <= 0 )
                {
                    isLanded = false;
                }
                else if ( this.bounce == 0 )
                {
                    isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }
            // Each projectile hit starts a fresh chain: the three shared hit lists are replaced
            // with empty ones and Hit gets a new visited list, while rocket power is read through
            // the Rocket type.
            cBullet = checkCollision( "Bullet", position.X, position.Y + 1 ) as Bullet;
            if ( cBullet != null && !cBullet.dead )
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                if ( cBullet.tag == "Rocket" )
                {
                    Hit( cBullet, this, new List<Block>(), this.currentHP, ( cBullet as Rocket ).power );
                }
                else
                {
                    Hit( cBullet, this, new List<Block>(), this.currentHP, cBullet.power );
                }
                // Other blocks skip a bullet already marked dead, so one bullet starts at most one
                // chain through this check.
                cBullet.dead = true;
            }
            // Melee and bomb damage follow the same pattern, each passing its own power as damage.
            cMelee = checkCollision( "Melee", position.X, position.Y + 1 ) as MeleeDamage;
            if ( cMelee != null )
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                Hit( cMelee, this, new List<Block>(), this.currentHP, cMelee.power );
            }
            cBomb = checkCollision( "Melee", position.X, position.Y + 1 ) as BombDamage;
            if ( cBomb != null )
            {
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                Hit( cBomb, this, new List<Block>(), this.currentHP, cBomb.power );
            }
        }

        /// <summary>
        /// Adds this block once to its owner's hit list, using a linear scan to skip duplicates; an
        /// ownerID outside 0–2 scans Global.HIT_ARRAY but adds nothing.
        /// </summary>
        protected virtual void addToHitArray()
        {
            bool isFirst = true;
            List<Block> _hitArray;

            if ( this.ownerID == 0 )
            {
                _hitArray = Global.HIT_ARRAY;
            }
            else if ( this.ownerID == 1 )
            {
                _hitArray = Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY;
            }
            else if ( this.ownerID == 2 )
            {
                _hitArray = Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY;
            }
            else
            {
                _hitArray = Global.HIT_ARRAY;
            }

            foreach ( Thing thing in _hitArray)
            {
                if ( thing == this )
                {
                    isFirst = false;
                }
            }
            if ( isFirst )
            {
                if ( this.ownerID == 0 )
                {
                    Global.HIT_ARRAY.Add( this );
                }
                else if ( this.ownerID == 1 )
                {
                    Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY.Add( this );
                }
                else if ( this.ownerID == 2 )
                {
                    Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY.Add( this );
                }
            }
        }

        /// <summary>
        /// Each tick changes the alpha, tilt and hit frame while blinksLeft counts down from blinkDuration.
        /// After that the normal look comes back and the timer stops.
        /// </summary>
        protected virtual void Blink( object sender, EventArgs e )
        {
            // With blinkDuration 3, the first tick (alpha 1) shows the hit frame at alpha 0.82,
            // the second restores the colour, the third shows the hit frame again, and the fourth
            // takes the else branch, restores everything and stops.
            if ( blinksLeft > 0 )
            {
                if ( spriteAlpha < 1 )
                {
                    currentAnim = color;
                    spriteAlpha = 1;
                    spriteRotation = -0.10471976f;
                }
                else
                {
                    // Restarts the hit animation from its first entry each time the hit look is
                    // shown.
                    animIndex = 0;
                    currentAnim = "hit";
                    spriteAlpha = .82f;
                    spriteRotation = 0.10471976f;
                }
                blinksLeft--;
            }
            else
            {
                currentAnim = color;
                onBlink.Enabled = false;
                spriteAlpha = 1;
                spriteRotation = 0;
            }
        }

        /// <summary>
        /// Lowers HP by one with no floor at 1, unlike Hit, so a Hurt can bring a block to 0 and
        /// have Heartbeat destroy it.
        /// </summary>
        public void Hurt()
        {
            currentHP -= 1;
        }

        /// <summary>
        /// Recursive flood fill: array is the visited list shared through the whole chain, b is the
        /// damage source and is killed when non-null, and damage is spent on this block first, with
        /// the rest passed to matching neighbours.
        /// </summary>
        public void Hit( Thing b, Block push, List<Block> array, int _hp, int damage )
        {
            bool mustHaveNotHit = true;
            array.Add( this );
            this.addToHitArray();

            onBlink.Start();
            this.blinksLeft = this.blinkDuration;
            if ( b != null )
            {
                b.Kill();
            }
            // HP never drops below 1 here: HP 4 with damage 2 ends at 2 with 0 left over, while HP
            // 4 with damage 5 ends at 1 with 2 left for the neighbours.
            while ( currentHP > 1 && damage > 0 )
            {
                currentHP--;
                damage--;
            }

            // A neighbour joins the chain only if it is not already in array, its colour matches
            // or is "all", and both blocks are landed, so falling blocks never chain.
            above = checkBlocks( position.X, position.Y - 1 );
            if ( above != null )
            {
                bool ok = false;
                foreach ( Block i in array )
                {
                    if ( above == i )
                    {
                        ok = true;
                    }
                }
                bAbove = above as Block;
                // The block above always gets the full remaining damage; if it still has more HP
                // than that afterwards, the later directions receive 0 and the local damage drops
                // by one.
                if ( bAbove.color == this.color || bAbove.color == "all" )
                {
                    if ( ok != true && bAbove.isLanded == true && this.isLanded == true )
                    {
                        bAbove.Hit( null, this, array, 0, damage );
                        if ( bAbove.currentHP > damage )
                        {
                            mustHaveNotHit = false;
                            damage--;
                        }
                    }
                }
            }

            below = checkBlocks( position.X, position.Y + 1 );
            if ( below != null )
            {
                bool ok = false;
                foreach ( Block i in array )
                {
                    if ( below == i )
                    {
                        ok = true;
                    }
                }
                bBelow = below as Block;
                if ( bBelow.color == this.color || bBelow.color == "all" )
                {
                    if ( ok != true && bBelow.isLanded == true && this.isLanded == true )
                    {
                        // Until a neighbour ends with more HP than the damage it was given, each
                        // later direction gets the full remaining damage; for example, with damage
                        // 2, if the block above ends at HP 2 the test 2 > 2 fails and the block
                        // below still gets 2.
                        if ( mustHaveNotHit )
                        {
                            bBelow.Hit( null, this, array, 0, damage );
                            if ( bBelow.currentHP > damage )
                            {
                                mustHaveNotHit = false;
                                damage--;
                            }
                        }
                        else
                        {
                            bBelow.Hit( null, this, array, 0, 0 );
                        }
                    }
                }
            }
            left = checkBlocks( position.X - 1, position.Y );
            if ( left != null )
            {
                bool ok = false;
                foreach ( Block i in array )
                {
                    if ( left == i )
                    {
                        ok = true;
                    }
                }
                bLeft = left as Block;
                if ( bLeft.color == this.color || bLeft.color == "all" )
                {
                    if ( ok != true && bLeft.isLanded == true && this.isLanded == true )
                    {
                        if ( mustHaveNotHit )
                        {
                            bLeft.Hit( null, this, array, 0, damage );
                            if ( bLeft.currentHP > damage )
                            {
                                mustHaveNotHit = false;
                                damage--;
                            }
                        }
                        else
                        {
                            bLeft.Hit( null, this, array, 0, 0 );
                        }
                    }
                }
            }
            right = checkBlocks( position.X + 1, position.Y );
            if ( right != null )
            {
                bool ok = false;
                foreach ( Block i in array )
                {
                    if ( right == i )
                    {
                        ok = true;
                    }
                }
                bRight = right as Block;
                if ( bRight.color == this.color || bRight.color == "all" )
                {
                    if ( ok != true && bRight.isLanded == true && this.isLanded == true )
                    {
                        if ( mustHaveNotHit )
                        {
                            bRight.Hit( null, this, array, 0, damage );
                            if ( bRight.currentHP > damage )
                            {
                                mustHaveNotHit = false;
                                damage--;
                            }
                        }
                        else
                        {
                            bRight.Hit( null, this, array, 0, 0 );
                        }
                    }
                }
            }
            // Every block in the chain assigns the same list, so all of them end up sharing it.
            matchArray = array;
        }

        /// <summary>
        /// The frame comes from damage taken: red at HP 3 has taken 1, so it picks index 1, frame
        /// 6, and 3 or more damage picks index 2, while Math.Abs turns a negative gap (HP above
        /// maxHP) into a positive index.
        /// </summary>
        public override void Animate( GameTime gameTime )
        {
            if ( this.maxHP - this.currentHP < 3 )
            {
                this.spriteIndex = this.Animations[currentAnim].ElementAt( Math.Abs( this.maxHP - this.currentHP ) );
            }
            else
            {
                this.spriteIndex = this.Animations[currentAnim].ElementAt( 2 );
            }
        }

        /// <summary>
        /// Static and shared by every block; Destroyed increments it and this class never resets
        /// it, so at most six destroy sounds play through this path.
        /// </summary>
        public static int numPlayed = 0;
        public virtual void Destroyed( bool coin = true )
        {
            // In single player, each destroyed block adds Global.BULLET_POWER to the counter that
            // triggers a jewel drop.
            if ( !Global.isMultiplayer )
            {
                Global.everHundredBlockCounter += Global.BULLET_POWER;
            }
            if ( numPlayed < 6 )
            {
                destroySound.Play( Global.sfxVolume, 0, 0 );
                numPlayed++;
            }
            // Levels 107 and 110 and any level with noCoins drop no treasure at all.
            if ( Global.currentLevel != 107 && Global.currentLevel != 110 && !Main.level.noCoins )
            {
                if ( coin == true && givesTreasure == true )
                {
                    // Past 100, the counter resets and a Jewl drops instead of a coin; a coin
                    // lands at X + 5 plus the difference of two RandomInt(5) calls.
                    if ( Global.everHundredBlockCounter > 100 )
                    {
                        Global.everHundredBlockCounter = 0;
                        Main.level.addThing( new Jewl( position.X, position.Y ) );
                    }
                    else
                    {
                        Main.level.addThing( new Collectable( position.X + 5 + AC.RandomInt( 5 ) - AC.RandomInt( 5 ), position.Y + 5 ) );
                    }
                }
            }
            // Three smoke puffs whose third argument steps by 120 from 150, each shifted at random
            // by -30, 0 or +30.
            Main.level.addThing( new SmokeEffectBb( position.X + 8, position.Y + 8, 150 + AC.ChooseInt( -30, 0, 30 ), SPPSpriteEffect.Animation.none ) );
            Main.level.addThing( new SmokeEffectBb( position.X + 8, position.Y + 8, 270 + AC.ChooseInt( -30, 0, 30 ), SPPSpriteEffect.Animation.none ) );
            Main.level.addThing( new SmokeEffectBb( position.X + 8, position.Y + 8, 390 + AC.ChooseInt( -30, 0, 30 ), SPPSpriteEffect.Animation.none ) );
            Main.level.addThing( new BlockDestroyEffect( position.X, position.Y, 0, SPPSpriteEffect.Animation.oneshot ) );
            // The blink timer is stopped after Kill so no further Blink ticks run for the removed
            // block.
            Kill();
            onBlink.Stop();
        }

        /// <summary>
        /// These are kept as fields rather than locals; each Hit call writes only its own block's
        /// fields, so recursing into neighbours leaves the caller's references intact.
        /// </summary>
        private Block cObject;//check object not bad object
        private Bullet cBullet;
        private MeleeDamage cMelee;
        private BombDamage cBomb;
        private Block above;
        private Block below;
        private Block left;
        private Block right;
        private Block bAbove;
        private Block bBelow;
        private Block bLeft;
        private Block bRight;
        private Player _player;

        /// <summary>
        /// While the block falls during play with the player alive, a blur effect is added on every
        /// fixed update, leaving a trail.
        /// </summary>
        public override void FixedUpdate( GameTime gameTime )
        {
            base.FixedUpdate( gameTime );
            if ( Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE" && !isLanded )
            {
                Main.level.addThing( new fxBlur( this, 0.09f, position.X - origin.X, position.Y - origin.Y, 1.0f, 0.2f, false, true ) );
            }
        }

        /// <summary>
        /// _player is chosen by ownerID; for any other owner it keeps whatever value it had before.
        /// </summary>
        public override void Heartbeat( GameTime gameTime )
        {
            #region player and _player
            if ( ownerID == 0 )
            {
                _player = Level.player;
            }
            if ( ownerID == 1 )
            {
                _player = Level.playerOne;
            }
            if ( ownerID == 2 )
            {
                _player = Level.playerTwo;
            }
            #endregion

            #region update
            // Nothing moves, ages or dies unless the game is in PLAY and the owning player is
            // alive.
            if ( Global.GAMESTATE == "PLAY" && _player.playerState == "ALIVE" )
            {
                updateCollision( gameTime );
                aliveTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                //offset for bounce
                this.bounceOffset = MathHelper.Lerp( this.bounceOffset, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 10 );

                // Destruction is checked after updateCollision, so HP lowered earlier in this tick
                // is acted on in the same tick.
                if ( currentHP <= 0 )
                {
                    this.Destroyed( true );
                }
            }
            #endregion
        }

        public override void Draw()
        {
            if ( visible == true )
            {
                // This first rectangle only guards against a zero-size frame; the real source
                // rectangle is computed below.
                spriteBox = new Rectangle( (int)SpriteBoxOffset.X, (int)SpriteBoxOffset.Y, spriteWidth, spriteHeight );
                if ( spriteBox.Width != 0 && spriteBox.Height != 0 )
                {
                    // Frames are laid out in rows: for example, a sheet 64 pixels wide holds 4
                    // frames per row, so index 9 is row 2, column 1, at source (16, 32).
                    int framesPerRow = this.sprite.Width / this.spriteWidth;
                    int frameRow = this.spriteIndex / framesPerRow;
                    int frameColumn = this.spriteIndex - frameRow * framesPerRow;
                    spriteBox = new Rectangle( frameColumn * this.spriteWidth, frameRow * this.spriteHeight, spriteWidth, spriteHeight );
                    // Y adds twice bounceOffset plus (1 - scaleY) * 32 to the drawn position; for
                    // example, squish 0.2 makes scaleY 0.8, which adds 6 pixels, keeping the
                    // squashed sprite near the block below.
                    SPPGraphics.Draw( sprite,
                                       new Vector2( (float)( (int)position.X + (int)this.spriteOffset.X ), (float)( (int)position.Y + (int)this.spriteOffset.Y + (int)this.bounceOffset * 2 + (int)( ( this.scaleXY.Y - 1 ) * -32 ) ) ),
                                       spriteBox,
												   new Color(r, g, b) * spriteAlpha,
                                       spriteRotation,
                                       new Vector2( origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y ),
                                       new Vector2( this.scaleXY.X * scale, this.scaleXY.Y * scale ),
                                       spriteEffect,
                                       layer );
                }
            }
        }

    }
}
