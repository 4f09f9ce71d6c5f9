/*
 * Runs a scripted two-phase boss: a head that creates and steers two hands and three orbs, while
 * its state string moves through START, PHASEONE, PHASEONEDYING, PHASETWO, DYING and DEAD, with a
 * HIDE/UNHIDE detour back into phase one. FixedUpdate runs once per frame to move the head, fade
 * it and switch state. Heartbeat advances two timers at 1200 units per second, and when a running
 * timer passes its length it calls phaseOne or phaseTwo. Each such call advances the shared tick
 * counter by one, runs the step for that tick, and sets the wait before the next step. The steps
 * set hand targets, drop flags and orb settings, and add shots, debris and drills to Main.level.
 * Within this class, health is only lowered in Falling, which runs only while the head is dropping
 * in phase two.
 */
using System;
using zaltazo;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss
{
    class BossHead:Thing
    {
        /// <summary>
        /// Fall tuning used by Falling: dropSpeed is the per-frame fall, accel is added to it once
        /// the head is below a set line, speedInit resets it above that line, and maxSpeed is
        /// assigned while landed.
        /// </summary>
        protected float dropSpeed = 0.4f;
        protected float accel = 0.4f;
        protected float speedInit = 0.4f;
        protected int maxSpeed = 2;

        /// <summary>
        /// Holds one of START, PHASEONE, PHASEONEDYING, PHASETWO, HIDE, UNHIDE, DYING or DEAD; it
        /// is public, so other code can read or set it.
        /// </summary>
        public string state = "START";
        /// <summary>
        /// Only the Y component steers the head after construction; each state rewrites it to a new
        /// hover or exit height.
        /// </summary>
        private Vector2 destination;
        private BossHandLeft leftHand;
        /// <summary>
        /// Declared as BossHandLeft but given a BossHandRight in Init, so BossHandRight must be
        /// assignable to BossHandLeft.
        /// </summary>
        private BossHandLeft rightHand;
        private BossOrb orb1;
        private BossOrb orb2;
        private BossOrb orb3;
        private float phaseOneTimerLength;
        /// <summary>
        /// A timer value of -1 means stopped; Heartbeat only advances a timer that is 0 or more,
        /// and each phase method sets its timer back to 0 after it fires.
        /// </summary>
        private float phaseOneTimer = -1;
        private float phaseTwoTimerLength;
        private float phaseTwoTimer = -1;
        public float timerCounter;
        private bool isShaking;
        public bool isFalling;
        private int counter;
        /// <summary>
        /// Step index shared by phaseOne and phaseTwo; it starts at -1 so the first pre-increment
        /// gives step 0, and PHASEONEDYING sets it back to -1 before phase two starts.
        /// </summary>
        private int tick = -1;
        private int phase;
        /// <summary>
        /// Attack pattern 1, 2 or 3, chosen at phase-one step 12 and read by steps 14 to 22.
        /// </summary>
        private int attack;
        public int baseHealth = 100;
        /// <summary>
        /// Static, so it is shared by every BossHead and readable from other classes; each
        /// constructor call resets it to baseHealth.
        /// </summary>
        public static int bossHealth; 
        
        public float speed;
        public bool isLanded;
        /// <summary>
        /// Frames of grace before a head with no block under it stops counting as landed, reset to
        /// 20 at each landing.
        /// </summary>
        private float isLandedTimer = 20;
        /// <summary>
        /// Added to the phase-one hover height; attacks 2 and 3 set it to -24 to raise the head by
        /// 24 pixels, and step 22 sets it back to 0.
        /// </summary>
        private float destinationYOffset;

        private SoundEffect destroyingSound;
        private SoundEffect headShake;

        public bool alive = true;

        private Block cObject;
        private Player player;
        /// <summary>
        /// counter2 spaces the phase-one death flares, counter3 spaces phase-two shots and death
        /// flares, and wave with sinWave gives the sway added to phase-two shots.
        /// </summary>
        private int counter2;
        private int counter3;
        private float wave;
        private float sinWave;

        /// <summary>
        /// Sets up a 64x64 sprite with a 32x40 hitbox, then places the head below its hover point
        /// so that START can raise it into place.
        /// </summary>
        public BossHead()
            : base(0, 0) {
            this.sprite = Main.content.Load<Texture2D>("FinalBoss");
            this.spriteWidth = 64;
            this.spriteHeight = 64;
            this.origin.X = 48;
            this.origin.Y = 52;
            this.spriteOffset.X = 32;
            this.spriteOffset.Y = 32;
            this.spriteOrigin.X = -16;
            this.spriteOrigin.Y = -20;
            this.width = 32;
            this.height = 40;
            this.spriteIndex = 0;
            this.x = Main.gameWidth / 4 - spriteWidth / 2;
            // Starts origin.Y (52) pixels below a quarter of the screen height, while the hover
            // height is 48 above it, so START rises 100 pixels at 0.25 per frame, which takes 400
            // frames.
            this.y = Main.gameHeight / 4 + origin.Y;
            this.destination.X = x;
            this.destination.Y = Main.gameHeight / 4 - 48;
            this.layer = 0.35f;
            // Resets the shared health to 100 for each new head.
            bossHealth = baseHealth;
            destroyingSound = Main.content.Load<SoundEffect>("audio/fireball_destroy");
            headShake = Main.content.Load<SoundEffect>("audio/beezleblock_shake");
        }

        /// <summary>
        /// Creates the hands and orbs after base.Init, hands each of them this head, and adds all
        /// five to the level so they update on their own.
        /// </summary>
        public override void Init()
        {
            base.Init();
            leftHand = new BossHandLeft(this);
            rightHand = new BossHandRight(this);
            orb1 = new BossOrb(this, 0, 1);
            orb2 = new BossOrb(this, 2f, 2);
            orb3 = new BossOrb(this, 4f, 3);

            Main.level.addThing(leftHand);
            Main.level.addThing(rightHand);
            Main.level.addThing(orb1);
            Main.level.addThing(orb2);
            Main.level.addThing(orb3);
        }
        /// <summary>
        /// Counts attack-3 volleys within one attack cycle; step 22 resets it to 0.
        /// </summary>
        int cycle;
        /// <summary>
        /// Runs one phase-one step each time Heartbeat finds phaseOneTimer past
        /// phaseOneTimerLength: steps 0 to 12 swipe the hands, show and spin the orbs and pick an
        /// attack, steps 14 to 22 carry that attack out, and step 23 loops back to step 3.
        /// </summary>
        private void phaseOne()
        {
            tick++;
            // Restarts the wait for the next step; a branch below may stop the timer again or
            // change the wait's length.
            phaseOneTimer = 0;
            // When the head has been hidden, the first step after the hide wait only starts UNHIDE
            // and stops the timer; FixedUpdate restarts it once the fade-in ends.
            if (state == "HIDE")
            {
                state = "UNHIDE";
                phaseOneTimer = -1f;
                return;
            }
            // Steps 0 to 2 bring each hand up to 32 above the head and then drop it, one hand per
            // step.
            if (tick == 0)
            {
                leftHand.swipeSFX.Play(Global.sfxVolume, 0, 0);
                leftHand.destination.Y = position.Y - 32;
                leftHand.speed = 0.1f;
                return;
            }
            if (tick == 1)
            {
                rightHand.swipeSFX.Play(Global.sfxVolume, 0, 0);
                leftHand.Drop();
                rightHand.destination.Y = position.Y - 32;
                rightHand.speed = 0.1f;
                return;
            }
            if (tick == 2)
            {
                rightHand.Drop();
                return;
            }
            // Step 3 puts the hands back at their rest spots either side of the head, fades the
            // orbs in at a distance of 24 and shakes the head; step 23 sends the loop back here.
            if (tick == 3)
            {
                headShake.Play(Global.sfxVolume, 0, 0);
                isShaking = true;
                orb1.targetAlpha = 1f;
                orb2.targetAlpha = 1f;
                orb3.targetAlpha = 1f;
                orb1.targetDistance = 24;
                orb2.targetDistance = 24;
                orb3.targetDistance = 24;
                // The hand targets are copied from the positions just set, so the hands hold still
                // here instead of sliding toward an old target.
                leftHand.x = Main.gameWidth / 4 - 52 - 8 ;
                leftHand.y = Main.gameHeight / 4 + origin.Y - 40;
                rightHand.x = Main.gameWidth / 4 + 36;
                rightHand.y = Main.gameHeight / 4 + origin.Y - 40;
                leftHand.destination.X = leftHand.position.X;
                leftHand.destination.Y = leftHand.position.Y;
                rightHand.destination.X = rightHand.position.X;
                rightHand.destination.Y = rightHand.position.Y;
                rightHand.speed = 0.1f;
                leftHand.speed = 0.1f;
                leftHand.isDropping = true;
                rightHand.isDropping = true;
                // 1200 units equal one second of game time, since Heartbeat adds 1200 per elapsed
                // second.
                phaseOneTimerLength = 1200;
                return;
            }
            if (tick == 4)
            {
                isShaking = false;
                return;
            }
            // Steps 5 to 8 swipe each hand across the head: one hand is raised and dropped with
            // collision on while the other is moved sideways.
            if (tick == 5)
            {
                leftHand.swipeSFX.Play(Global.sfxVolume, 0, 0);
                leftHand.isDropping = false;
                rightHand.isDropping = false;
                rightHand.destination.Y = position.Y - 20;
                leftHand.destination.X = position.X + 52;
                leftHand.destination.Y = leftHand.position.Y;
                return;
            }
            if (tick == 6)
            {
                rightHand.isCollidable = true;
                rightHand.Drop();
                leftHand.destination.X = position.X - 28;
                return;
            }
            if (tick == 7)
            {
                leftHand.swipeSFX.Play(Global.sfxVolume, 0, 0);
                leftHand.isDropping = false;
                rightHand.isDropping = false;
                leftHand.destination.Y = position.Y - 32;
                leftHand.destination.X = leftHand.position.X;
                rightHand.destination.X = position.X - 20;
                rightHand.destination.Y = rightHand.position.Y;
                return;
            }
            if (tick == 8)
            {
                leftHand.isCollidable = true;
                leftHand.Drop();
                rightHand.destination.X = position.X + 68;
                return;
            }
            // Step 9 shakes the head and spins the orbs faster; steps 10 and 11 have no branch, so
            // they only wait another 1200 units.
            if (tick == 9)
            {
                headShake.Play(Global.sfxVolume, 0, 0);
                isShaking = true;
                orb1.rotateSpeed = 0.085f;
                orb2.rotateSpeed = 0.085f;
                orb3.rotateSpeed = 0.085f;
                return;
            }
            // Step 12 slows the orbs and picks an attack; the wait before step 13 is 450 units
            // (0.375 s) for attack 1, 600 (0.5 s) for attack 2 and 200 (about 0.17 s) for attack
            // 3, and step 13 only waits.
            if (tick == 12)
            {
                isShaking = false;
                orb1.rotateSpeed = 0.025f;
                orb2.rotateSpeed = 0.025f;
                orb3.rotateSpeed = 0.025f;
                phaseOneTimerLength = 450;
                attack = AC.ChooseInt(new int[] { 1, 2, 3 });
                if (attack == 2)
                {
                    destinationYOffset = -24;
                    phaseOneTimerLength = 600;
                    return;
                }
                if (attack == 3)
                {
                    destinationYOffset = -24;
                    phaseOneTimerLength = 200;
                    return;
                }
            }
            else if (tick == 14)
            {
                // Attack 1 sends both hands to 40 below the head at a faster 0.26, then switches
                // which hand is dropping on each step from 14 to 21.
                if (attack == 1)
                {
                    leftHand.isDropping = false;
                    rightHand.isDropping = true;
                    leftHand.destination.Y = position.Y + 40;
                    rightHand.destination.Y = position.Y + 40;
                    rightHand.speed = 0.26f;
                    leftHand.speed = 0.26f;
                    return;
                }
                if (attack == 2)
                {
                    // Attack 2 fires pairs from the two sides of the head (x+34 and x+14) whose
                    // third arguments add up to 180 here (15 and 165), and so on at later steps
                    // (80/100, 30/150, 100/80).
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x+34, (int)y + 30, 15f, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 165, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 15, 0.75f));
                    // Counted at step 14 only, so every pass through steps 14 to 21 counts as one
                    // volley.
                    cycle++;
                    return;
                }
            }
            else if (tick == 15)
            {
                if (attack == 1)
                {
                    rightHand.isDropping = false;
                    leftHand.isDropping = true;
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 80f, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 100, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 35, 0.75f));
                    return;
                }
            }
            else if (tick == 16)
            {
                if (attack == 1)
                {
                    leftHand.isDropping = false;
                    rightHand.isDropping = true;
                    // From step 16, attack 1 also drops one piece of debris per step at a random
                    // column.
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    // Snaps a random fraction of the play-area width down to a whole tile and then
                    // shifts it one tile left; with a width of 320, tiles of 16 and a random 0.53,
                    // floor(10.6) gives 10, so the X is 160 plus the area offset minus 16.
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    // Spawns the debris 32 pixels above the row one tile above the play area.
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 30, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 150, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 55, 0.75f));
                    return;
                }
            }
            else if (tick == 17)
            {
                if (attack == 1)
                {
                    rightHand.isDropping = false;
                    leftHand.isDropping = true;
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 100, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 80, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 75, 0.75f));
                    return;
                }
            }
            else if (tick == 18)
            {
                if (attack == 1)
                {
                    leftHand.isDropping = false;
                    rightHand.isDropping = true;
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 120, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 60, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 165, 0.75f));
                    return;
                }
            }
            else if (tick == 19)
            {
                if (attack == 1)
                {
                    rightHand.isDropping = false;
                    leftHand.isDropping = true;
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 15, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 165, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 145, 0.75f));
                    return;
                }
            }
            else if (tick == 20)
            {
                if (attack == 1)
                {
                    leftHand.isDropping = false;
                    rightHand.isDropping = true;
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 60, 0.55f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 120, 0.55f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 125, 0.75f));
                    return;
                }
            }
            else if (tick == 21)
            {
                if (attack == 1)
                {
                    rightHand.isDropping = false;
                    leftHand.isDropping = true;
                    double randomX = AC.RandomDouble();
                    CastleDebris debris = new CastleDebris(0, 0, 0);
                    debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    Main.level.addThing(debris);
                    return;
                }
                if (attack == 2)
                {
                    // Attack 2 ends with four shots at once, the two pairs from steps 14 and 15 at
                    // a slower speed argument.
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 15, 0.45f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 165, 0.45f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 34, (int)y + 30, 80, 0.45f));
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 100, 0.45f));
                    return;
                }
                if (attack == 3)
                {
                    Main.level.addThing(new SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss.BossShot((int)x + 14, (int)y + 30, 105, 0.75f));
                    // Attack 3 runs its eight shots twice: after the first pass cycle is 1, so
                    // tick becomes 13 and the next step is 14 again; after the second pass cycle
                    // is 2 and the code goes on to step 22.
                    if (cycle < 2)
                    {
                        tick = 13;
                        return;
                    }
                }
            }
            else
            {
                if (tick == 22)
                {
                    if (attack == 1)
                    {
                        // Attack 1 ends with both hands dropping, one last piece of debris and the
                        // hands back at their normal speed.
                        leftHand.isDropping = true;
                        rightHand.isDropping = true;
                        double randomX = AC.RandomDouble();
                        CastleDebris debris = new CastleDebris(0, 0, 0);
                        debris.position.X = (float)(Math.Floor(randomX * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        debris.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        Main.level.addThing(debris);
                        rightHand.speed = 0.1f;
                        leftHand.speed = 0.1f;
                    }
                    // Every attack resets the volley count and hover offset here and waits a full
                    // second before step 23.
                    cycle = 0;
                    destinationYOffset = 0;
                    phaseOneTimerLength = 1200;
                    return;
                }
                if (tick == 23)
                {
                    // Step 23 sets tick to 2 so the next call runs step 3, and the orb-and-swipe
                    // cycle repeats with a new attack.
                    tick = 2;
                    return;
                }
            }
        }
        /// <summary>
        /// Runs phase two as a six-step loop: on steps 0, 2 and 4 the head is placed left, right
        /// and at the centre at the exit height and falls for 6200 units (about 5.2 s); on steps 1,
        /// 3 and 5 it rises back for 1800 units (1.5 s).
        /// </summary>
        private void phaseTwo()
        {
            tick++;
            phaseTwoTimer = 0;
            if (tick == 0)
            {
                this.x = Main.gameWidth / 4 - spriteWidth / 2 - 40;
                this.y = destination.Y;
                isFalling = true;
                phaseTwoTimerLength = 6200;
                // Shows a different frame of the sheet from here on; no step of this method sets
                // it back.
                this.spriteIndex = 2;
            }
            if (tick == 1)
            {
                isFalling = false;
                phaseTwoTimerLength = 1800;
            }
            if (tick == 2)
            {
                this.x = Main.gameWidth / 4 + 8;
                this.y = destination.Y;
                isFalling = true;
                phaseTwoTimerLength = 6200;
            }
            if (tick == 3)
            {
                isFalling = false;
                phaseTwoTimerLength = 1800;
            }
            if (tick == 4)
            {
                this.x = Main.gameWidth / 4 - spriteWidth/2;
                this.y = destination.Y;
                isFalling = true;
                phaseTwoTimerLength = 6200;
            }
            if (tick == 5)
            {
                isFalling = false;
                phaseTwoTimerLength = 1800;
                // Step 5 sets tick to -1 so the next call runs step 0 again and the
                // left/right/centre drops repeat.
                tick = -1;
            }
        }

        /// <summary>
        /// Runs once per frame while the head falls in phase two: it moves the head down, lands it
        /// on a landed block under it, and takes damage from any bullet it touches.
        /// </summary>
        private void Falling() {

            if (isLanded == false)
            {
                this.position.Y += dropSpeed;
                // The fall only speeds up once the head is below the row one tile above the play
                // area minus its height; above that line the speed stays at speedInit.
                if (this.position.Y > (Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH) - this.height)
                {
                    dropSpeed += accel;
                }
                else
                {
                    dropSpeed = speedInit;
                }
            }
            else
            {
                // While landed the speed is held at maxSpeed, so the first frame after the head
                // lifts off moves it by 2 before the check above resets or raises it.
                dropSpeed = maxSpeed;
            }

            // Probes just below the bottom of the sprite (64 pixels down plus 0.1) for a block.
            cObject = this.checkBlocks(this.position.X, this.position.Y + (this.spriteHeight) + 0.1f);
            if (cObject != null)
            {
                // Lands only on a block that has itself landed, and only on the frame this head
                // changes from falling to landed.
                if (cObject.isLanded == true && isLanded == false)
                {
                    isLanded = true;
                    
                    // Each landing adds 4 to the screen shake unless the player is dead, the head
                    // is within 16 pixels of the top, or the shake is already 12 or more.
                    if (Global.PLAYERSTATE != "DEAD" && position.Y>16 && Global.SHAKEAMPLITUDE < 12)
                    {
                        Global.SHAKEAMPLITUDE += 4;
                    }
                    isLandedTimer = 20;

                    // Snaps the head to the block's top so the two overlap by 4 pixels.
                    position.Y = cObject.position.Y - this.spriteHeight + 4;
                }
            }
            else
            {
                // With nothing below, the head keeps counting as landed for 20 frames before it
                // can fall again.
                if (isLandedTimer <= 0)
                    isLanded = false;
                else
                    isLandedTimer--;
            }
            // Each bullet touching the head is removed and its power is taken from the shared
            // health.
            Bullet bullet = this.checkCollision("Bullet", x, y) as Bullet;
            if (bullet != null)
            {
                bullet.Kill();
                bossHealth -= bullet.power;
            }
            
        }

        /// <summary>
        /// Converts real elapsed time into timer units: at 60 frames per second each frame adds
        /// about 1200/60 = 20, so a length of 1200 fires after about 60 frames.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE == "PLAY")
            {
                if (phaseOneTimer >= 0)
                {
                    phaseOneTimer += ((float)gameTime.ElapsedGameTime.TotalSeconds) * 1200;
                }
                if (phaseTwoTimer >= 0)
                {
                    phaseTwoTimer += ((float)gameTime.ElapsedGameTime.TotalSeconds) * 1200;
                }
                // Both checks run on every heartbeat, and the phase method resets its timer to 0,
                // so a step can fire at most once per heartbeat for each timer.
                if (phaseOneTimer > phaseOneTimerLength)
                {
                    this.phaseOne();
                }
                if (phaseTwoTimer > phaseTwoTimerLength)
                {
                    this.phaseTwo();
                }
            }
        }

        /// <summary>
        /// Per-frame state machine for the head: it stops the phase timers while the player is not
        /// alive, removes orbs as health falls, runs the branch for the current state, and applies
        /// the shake.
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Stopping both timers freezes the scripted steps; this method does not restart them
            // when the player is alive again.
            if (SuperPuzzlePlatformerDeluxe.zaltazo.Level.player.playerState != "ALIVE")
            {
                phaseOneTimer = -1;
                phaseTwoTimer = -1;
            }
            if (Global.GAMESTATE == "PLAY")
            {
                counter++;
                timerCounter++;
                // Each quarter of the 100 health lost sets one orb's health to 0: below 75 the
                // first, 50 the second, 25 the third.
                if (bossHealth <= 75) orb1.health = 0;
                if (bossHealth <= 50) orb2.health = 0;
                if (bossHealth <= 25) orb3.health = 0;
                // Raises the head by 0.25 per frame to its hover height, then starts phase one
                // with a one-second wait before step 0.
                if (state == "START")
                {
                    if (this.y > destination.Y)
                    {
                        this.y -= 0.25f;
                    }
                    else
                    {
                        phaseOneTimerLength = 1200;
                        phaseOneTimer = 0;
                        state = "PHASEONE";
                    }
                }
                if (state == "PHASEONE")
                {
                
                    // Once all three orbs are at 0 health, phase one ends: its timer stops, tick
                    // goes back to -1 so phase two starts at step 0, and the head is sent 160
                    // pixels above a quarter of the screen.
                    if (orb1.health == 0 && orb2.health == 0 && orb3.health == 0)
                    {
                        state = "PHASEONEDYING";
                        phaseOneTimer = -1;
                        tick = -1;
                        destination.Y = Main.gameHeight / 4 - 160;
                    }
                    else {
                        this.destination.Y = Main.gameHeight / 4 - 48 + destinationYOffset;
                        // Moves 15% of the remaining gap per frame, so a 24-pixel change of hover
                        // height closes by 3.6 pixels on the first frame.
                        this.y = MathHelper.Lerp(this.y, destination.Y, 0.15f);
                    }
                }

                // Rises 0.25 per frame to the exit height, and every 7th frame adds flares at
                // random offsets around the head and both hands with a crash sound at a random
                // pitch.
                if (state == "PHASEONEDYING")
                {
                    if (this.y > destination.Y)
                    {
                        this.y -= 0.25f;
                        counter2 ++;
                        if (counter2 % 7 == 0 )
                        {
                            Main.level.addThing(new FlareEffect((int)x + AC.ChooseInt(new int[] { -18, 18, 6, -6, 24, -24, 2, -2, 10, 0 }) + 24, (int)y + AC.ChooseInt(new int[] { -18, 18, 6, -6, 24, -24, 2, -2, 10, 0 }) + 24));
                            Main.level.addThing(new FlareEffect((int)leftHand.x + AC.ChooseInt(new int[] { -8, 8, 6, -6, 4, -4, 2, -2, 0, 0 }), (int)leftHand.y + AC.ChooseInt(new int[] { -8, 8, 6, -6, 4, -4, 2, -2, 0, 0 })));
                            Main.level.addThing(new FlareEffect((int)rightHand.x + AC.ChooseInt(new int[] { -8, 8, 6, -6, 4, -4, 2, -2, 0, 0 }), (int)rightHand.y + AC.ChooseInt(new int[] { -8, 8, 6, -6, 4, -4, 2, -2, 0, 0 })));
                            destroyingSound.Play(Global.sfxVolume, AC.ChooseFloat(new float[] { -0.4f, -0.3f, -0.2f, -0.1f, 0f, 0.1f, 0.2f, 0.3f, 0.4f }), 0);
                        }
                    }
                    else
                    {
                        // At the exit height the hands are removed with an explosion each, and
                        // phase two starts with a one-second wait before its first drop.
                        phaseTwoTimerLength = 1200;
                        phaseTwoTimer = 0;
                        state = "PHASETWO";
                        leftHand.alive = false;
                        rightHand.alive = false;
                        Main.level.addThing(new RocketXplosion(leftHand.x - 8, leftHand.y - 8));
                        Main.level.addThing(new RocketXplosion(rightHand.x - 8, rightHand.y - 8));
                    }
                }

                if (state == "PHASETWO")
                {
                    // While not falling the head eases 2% per frame back up to the exit height and
                    // is not typed as a block; while falling it is typed as a Block, which may let
                    // other things stand on or collide with it.
                    if (isFalling == false) {
                        this.y = MathHelper.Lerp(this.y, destination.Y, 0.02f);
                        type = "notBlock";
                    }
                    else
                    {
                        type = "Block";
                        Falling();
                        counter3++;
                        // Every 37th frame while landed, fires shots from the side set by the
                        // current phase-two step: from x+24 at step 0, from x+42 at step 2, and
                        // from both at step 4.
                        if (isLanded && counter3 % 37 == 0) {
                            wave += 45;
                            // wave grows by 45 degrees per volley, so the added sway cycles
                            // through about 14.1, 20, 14.1, 0, -14.1, -20, -14.1 and 0 over eight
                            // volleys.
                            sinWave = (float)Math.Sin((wave * Math.PI) / 180) * 20;
                            if(tick == 0) Main.level.addThing(new BossShot((int)x + 24, (int)y + 32, 0 + sinWave, 0.75f));
                            if (tick == 2) Main.level.addThing(new BossShot((int)x + 42, (int)y + 32, 180 + sinWave, 0.75f));
                            if (tick == 4)
                            {
                                Main.level.addThing(new BossShot((int)x + 24, (int)y + 32, 0 + sinWave, 0.75f));
                                Main.level.addThing(new BossShot((int)x + 42, (int)y + 32, 180 + sinWave, 0.75f));
                            }
                        }
                    }
                    // Health is clamped at 0, and the head stops falling and starts sinking to 96
                    // below a quarter of the screen.
                    if (bossHealth <= 0)
                    {
                        bossHealth = 0;
                        state = "DYING";
                        destination.Y = Main.gameHeight / 4 + 96;
                        isFalling = false;
                    }
                }

                // Fades the head and both hands by 0.01 per frame (about 100 frames from full),
                // shakes the head, pulls the orbs in and fades them, and holds the phase-one timer
                // stopped while fading.
                if (state == "HIDE")
                {
                    if (spriteAlpha > 0)
                    {
                        spriteAlpha -= 0.01f;
                        leftHand.spriteAlpha -= 0.01f;
                        rightHand.spriteAlpha -= 0.01f; 
                        isShaking = true;
                        orb1.targetAlpha = 0f;
                        orb2.targetAlpha = 0f;
                        orb3.targetAlpha = 0f;
                        orb1.targetDistance = 1;
                        orb2.targetDistance = 1;
                        orb3.targetDistance = 1;
                        if (phaseOneTimer >= 0)
                        {
                            phaseOneTimer = -1;
                        }
                    }
                    else
                    {
                        isShaking = false;
                        // Once fully faded, this runs only on the first such frame, because
                        // setting the timer to 0 below stops it from matching -1 again.
                        if (phaseOneTimer == -1)
                        {
                            leftHand.x = Main.gameWidth / 4 - 52 - 8;
                            leftHand.y = Main.gameHeight / 4 + 48;
                            rightHand.x = Main.gameWidth / 4 + 36;
                            rightHand.y = Main.gameHeight / 4 + 48;
                            leftHand.destination.X = leftHand.position.X;
                            leftHand.destination.Y = leftHand.position.Y;
                            rightHand.destination.X = rightHand.position.X;
                            rightHand.destination.Y = rightHand.position.Y;
                            // Counts the orbs whose alive flag is set and adds a drill at 10% of
                            // the play-area width when two remain, at 90% when one remains, and
                            // none for other counts.
                            int aliveOrbs = 0;
                            if (orb1.alive) aliveOrbs++;
                            if (orb2.alive) aliveOrbs++;
                            if (orb3.alive) aliveOrbs++;
                            if (aliveOrbs == 2) {
                                Main.level.addThing(new Drill(0, 0) { position = new Vector2((float)(Math.Floor(0.1f * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH, Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32) });
                            }
                            else if (aliveOrbs == 1)
                            {
                                Main.level.addThing(new Drill(0, 0) { position = new Vector2((float)(Math.Floor(0.9f * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH, Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32) });
                            }
                            // Waits 3000 units (2.5 s) before the phaseOne call that sees HIDE and
                            // starts UNHIDE.
                            phaseOneTimerLength = 3000;
                            phaseOneTimer = 0f ;
                        }
                    }
                }

                // Fades the head and hands back in by 0.01 per frame while holding the hands 64
                // pixels above the head, then drops both hands with collision on and goes back to
                // phase one.
                if (state == "UNHIDE")
                {
                    if (spriteAlpha < 1)
                    {
                        leftHand.x = Main.gameWidth / 4 - 52 - 8;
                        leftHand.y = Main.gameHeight / 4 + origin.Y - 64;
                        rightHand.x = Main.gameWidth / 4 + 36;
                        rightHand.y = Main.gameHeight / 4 + origin.Y - 64;

                        spriteAlpha += 0.01f;
                        leftHand.spriteAlpha += 0.01f;
                        rightHand.spriteAlpha += 0.01f;
                        isShaking = true;
                    }
                    else
                    {
                        rightHand.isCollidable = true;
                        leftHand.isCollidable = true;
                        rightHand.Drop();
                        leftHand.Drop();
                        isShaking = false;
                        state = "PHASEONE";
                        // With tick at 1 the next call runs step 2, which drops the right hand,
                        // and then step 3; until step 3 runs, the wait left over from HIDE (3000)
                        // still applies.
                        tick = 1;
                        phaseOneTimer = 0;
                    }
                }

                // Sinks 0.4 per frame to the final height, adding a flare every 3rd frame and a
                // crash sound on those frames when counter2 is a multiple of 7.
                if (state == "DYING")
                {
                    if (y < destination.Y)
                    {
                        y += 0.4f;
                        counter3++;
                        if (counter3 % 3 == 0)
                        {
                            if (counter2 % 7 == 0)
                            {
                                destroyingSound.Play(Global.sfxVolume, AC.ChooseFloat(new float[] { -0.4f, -0.3f, -0.2f, -0.1f, 0f, 0.1f, 0.2f, 0.3f, 0.4f }), 0);
                            }
                            Main.level.addThing(new FlareEffect((int)x + AC.ChooseInt(new int[] { -18, 18, 6, -6, 24, -24, 2, -2, 10, 0 }) + 24, (int)y + AC.ChooseInt(new int[] { -18, 18, 6, -6, 24, -24, 2, -2, 10, 0 }) + 24));
                        }
                    }
                    else
                    {
                        state = "DEAD";
                    }
                }
                // The alive flag limits the reward to the first DEAD frame: character unlock slot
                // 7 is set and one CLEAR object is added to the level.
                if (state == "DEAD" && alive) {
                        alive = false;
                    Global.characterUnlocks[7] = true;
                        Main.level.addThing(new CLEAR(true));
                } 

                // While shaking, every even frame picks a new tilt of up to 6 degrees either way
                // and every odd frame sets it back to 0, which gives a jitter.
                if (isShaking && counter % 2 == 0)
                {
                    this.spriteRotation = MathHelper.ToRadians(AC.ChooseInt(new int[] { 0, -2, 2, 4, -4, 6, -6 }));
                }
                else
                {
                    this.spriteRotation = 0;
                }
            }
        }

        /// <summary>
        /// While faded below full alpha, the sprite is hidden on frames where the alpha in
        /// hundredths is a multiple of 7, giving a flicker during HIDE and UNHIDE.
        /// </summary>
        public override void Draw()
        {
            base.Draw();
            if (spriteAlpha < 1)
            {
                // For example, an alpha of 0.70 gives 70, which hides the sprite, while 0.71 gives
                // 71 and shows it; the change takes effect on the next draw, since base.Draw has
                // already run.
                if (Math.Floor(spriteAlpha * 100) % 7 == 0)
                {
                    visible = false;
                }
                else
                {
                    visible = true;
                }
            }
        }
    }
}
