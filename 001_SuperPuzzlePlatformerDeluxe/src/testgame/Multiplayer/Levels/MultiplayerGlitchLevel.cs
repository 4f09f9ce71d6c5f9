/*
 * Turns a player's combo in the multiplayer glitch level into a hazard, picked by combo size and
 * by the sending player's current environment. levelSetup adds the scenery and one chandelier and
 * one laser per play area. The chandelier and laser objects stay in fields, so Attack can trigger
 * them later by changing their state instead of spawning something new. Attack reads the static
 * currentEnvironmentPlayer1 or currentEnvironmentPlayer2 to choose a hazard type, then calls
 * addThing with the new object. The position and, for some types, the direction are set on the
 * object before addThing is called. Nothing here writes the environment fields, so other code must
 * set them before combos arrive.
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.BackgroundThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
 
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    /// <summary>
    /// The level is built from the inherited addThing and levelSetup hooks, and it overrides Attack
    /// to decide what a combo sends.
    /// </summary>
    class MultiplayerGlitchLevel : MultiplayerLevel
    {
        /// <summary>
        /// This is static, so every instance of this level and any other code share one value.
        /// Attack treats it as an index from 0 to 6 for player 1's hazard set. Any other value
        /// matches no branch, so player 1's combos spawn nothing.
        /// </summary>
        public static int currentEnvironmentPlayer1;
        /// <summary>
        /// This does the same job as currentEnvironmentPlayer1, but for every call where _id is not
        /// 1. It is also static and shared, and it is also only matched against 0 to 6.
        /// </summary>
        public static int currentEnvironmentPlayer2;

        Mode7b background = new Mode7b("Env/bg/IceBG2", 200, 0.3f, 32, 0.045f);
        Mode7b background2 = new Mode7b("Env/bg/IceBG2b", 200, 0.3f, 32, 0.045f);
        /// <summary>
        /// These are built with X 0, and levelSetup moves them to their play area's center. Their Y
        /// is PLAY_AREA_2_OFFSET_Y minus 160 (128 + 32) for both, and the last argument, 1 or 2,
        /// matches the _id that Attack uses to pick which chandelier to trigger. Keeping them as
        /// fields lets Attack reach the same instances that were added to the level.
        /// </summary>
        Chandelier chandelier1 = new Chandelier(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 1);
        Chandelier chandelier2 = new Chandelier(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 2);
        /// <summary>
        /// These are placed at the same starting Y as the chandeliers and hold area numbers 1 and
        /// 2. levelSetup sets their X, and Attack only ever changes their multiplayerForceDown
        /// flag.
        /// </summary>
        MoonLevelLaser lazer1 = new MoonLevelLaser(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 1);
        MoonLevelLaser lazer2 = new MoonLevelLaser(0, Multiplayer.PLAY_AREA_2_OFFSET_Y - 128 - 32, 2);

        /// <summary>
        /// This runs the level's one-time placement. Each chandelier and laser gets its X before
        /// addThing is called, so each one is added already at its final horizontal spot.
        /// </summary>
        protected override void levelSetup()
        {
            addThing(new Wormhole(-32, 0.01f, 96, 32, 0.00000001f));
            // One environment object is added per play area. The second argument, 1 or 2, matches
            // the area numbering used by the chandeliers, the lasers and Attack.
            addThing(new GlitchLevelEnv(-100, 1));
            addThing(new GlitchLevelEnv(100, 2));
            // The X is the area's left offset plus half the shared play area width, which is the
            // horizontal center. For example, with an offset of 0 and a width of 320, the
            // chandelier sits at X 160.
            chandelier1.position.X = Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2;
            addThing(chandelier1);
            chandelier2.position.X = Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2;
            addThing(chandelier2);
            // The laser is put 80 pixels left of the same center. With an offset of 0 and a width
            // of 320, that gives X 80.
            lazer1.position.X = Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 80;
            addThing(lazer1);
            lazer2.position.X = Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 80;
            addThing(lazer2);
        }

        /// <summary>
        /// This picks a tier from _comboSize using the first threshold it meets, highest first: 12
        /// or more, 9 to 11, 6 to 8, 3 to 5. A combo below 3 does nothing. Inside a tier, _id 1
        /// selects by currentEnvironmentPlayer1, and any other _id selects by
        /// currentEnvironmentPlayer2. Spawned objects take X from _pos. Their Y is measured up from
        /// PLAY_AREA_2_OFFSET_Y for both ids, except FireballSpawner, which uses the bottom of the
        /// shared play area.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            // This is the top tier, for combos of 12 or more. For example, a combo of 12 lands
            // here and a combo of 11 falls through to the next tier.
            if (_comboSize >= 12)
            {
                // The environment ifs below are separate ifs, not an else chain. Only one can
                // match, because each one checks a different value of the same field.
                if (_id == 1)
                {
                    // The Drill is raised 44 above the tile line (PLAY_AREA_2_OFFSET_Y -
                    // TILE_WIDTH), while most hazards here use 32. Its constructor takes no _id.
                    if (currentEnvironmentPlayer1 == 0)
                    {
                        Drill drill = new Drill(0, 0);
                        drill.position.X = _pos;
                        drill.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 44;
                        addThing(drill);
                    }
                    if (currentEnvironmentPlayer1 == 1)
                    {
                        // WoodSaw, like Drill, is built without an _id and placed 32 above the
                        // tile line.
                        WoodSaw woodsaw = new WoodSaw(0, 0);
                        woodsaw.position.X = _pos;
                        woodsaw.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(woodsaw);
                    }
                    if (currentEnvironmentPlayer1 == 2)
                    {
                        // MorningStarBlock sits 48 above the tile line, the highest offset in this
                        // method. It gets the sender's _id and a constant 1.
                        MorningStarBlock morningstarblock = new MorningStarBlock(0, 0, _id, 1);
                        morningstarblock.position.X = _pos;
                        morningstarblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        addThing(morningstarblock);
                    }
                    if (currentEnvironmentPlayer1 == 3)
                    {
                        // FireSpinner uses dir -1 or 1. The threshold is 32 left of the matching
                        // area's center: a spinner to the right of it gets -1, and one at or left
                        // of it gets 1. If _id is neither 1 nor 2, direction stays 0.
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        // For example, with area 1 at offset 0 and a width of 320, the threshold
                        // is 0 + 160 - 32 = 128. A _pos of 200 gives -1, and a _pos of 128 or less
                        // gives 1.
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                        // At this tier, environment 3 adds a FireballSpawner on top of the
                        // spinner, at the same X.
                        FireballSpawner fireballspawner = new FireballSpawner(0, 0, 0,
                                                                              SPPSpriteEffect.Animation.oneshot,
                                                                              SPPSpriteEffect.AnimationCurve.none,
                                                                              SPPSpriteEffect.AnimationEffect.none,
                                                                              SPPSpriteEffect.Effects.none);
                        fireballspawner.position.X = _pos;
                        // This Y comes from the shared play area's offset and height, not from
                        // PLAY_AREA_2_OFFSET_Y. It is placed 36 (21 + 15) above the bottom edge.
                        fireballspawner.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 21 - 15;
                        addThing(fireballspawner);
                    }
                    if (currentEnvironmentPlayer1 == 4)
                    {
                        RocketLauncherBlock rocketlauncherblock = new RocketLauncherBlock(0, 0, _id);
                        rocketlauncherblock.position.X = _pos;
                        rocketlauncherblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(rocketlauncherblock);
                    }
                    if (currentEnvironmentPlayer1 == 5)
                    {
                        // Environment 5 spawns nothing new. It sets fallTimer to 8 on the
                        // chandelier whose area number equals the sender's _id. With any _id other
                        // than 1 or 2, this branch does nothing.
                        if (_id == 2) chandelier2.fallTimer = 8;
                        if (_id == 1) chandelier1.fallTimer = 8;
                    }
                    if (currentEnvironmentPlayer1 == 6)
                    {
                        // Environment 6 also spawns nothing. It sets multiplayerForceDown on the
                        // laser with the sender's _id. Nothing here clears the flag, so a later
                        // trigger only sets it to true again.
                        if (_id == 2) lazer2.multiplayerForceDown = true;
                        if (_id == 1) lazer1.multiplayerForceDown = true;
                    }
                }
                else
                {
                    // This is the same environment table as the _id 1 branch, indexed by
                    // currentEnvironmentPlayer2. It is reached for _id 2 and for any other id that
                    // is not 1.
                    if (currentEnvironmentPlayer2 == 0)
                    {
                        Drill drill = new Drill(0, 0);
                        drill.position.X = _pos;
                        drill.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 44;
                        addThing(drill);
                    }
                    if (currentEnvironmentPlayer2 == 1)
                    {
                        WoodSaw woodsaw = new WoodSaw(0, 0);
                        woodsaw.position.X = _pos;
                        woodsaw.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(woodsaw);
                    }
                    if (currentEnvironmentPlayer2 == 2)
                    {
                        // This is the same MorningStarBlock placement as player 1's, 48 above the
                        // tile line, with the sender's _id.
                        MorningStarBlock morningstarblock = new MorningStarBlock(0, 0, _id, 1);
                        morningstarblock.position.X = _pos;
                        morningstarblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        addThing(morningstarblock);
                    }
                    if (currentEnvironmentPlayer2 == 3)
                    {
                        // In this branch _id is not 1. So direction is either the area 2 result or
                        // stays 0 when _id is not 2.
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                        FireballSpawner fireballspawner = new FireballSpawner(0, 0, 0,
                                                                              SPPSpriteEffect.Animation.oneshot,
                                                                              SPPSpriteEffect.AnimationCurve.none,
                                                                              SPPSpriteEffect.AnimationEffect.none,
                                                                              SPPSpriteEffect.Effects.none);
                        fireballspawner.position.X = _pos;
                        // As on player 1's side, the spawner's Y comes from the shared play area's
                        // bottom edge, not from the second area's offset.
                        fireballspawner.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 21 - 15;
                        addThing(fireballspawner);
                    }
                    if (currentEnvironmentPlayer2 == 4)
                    {
                        RocketLauncherBlock rocketlauncherblock = new RocketLauncherBlock(0, 0, _id);
                        rocketlauncherblock.position.X = _pos;
                        rocketlauncherblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(rocketlauncherblock);
                    }
                    if (currentEnvironmentPlayer2 == 5)
                    {
                        // For _id 2 this triggers the area 2 chandelier. The _id 1 check cannot
                        // match in this branch.
                        if (_id == 2) chandelier2.fallTimer = 8;
                        if (_id == 1) chandelier1.fallTimer = 8;
                    }
                    if (currentEnvironmentPlayer2 == 6)
                    {
                        // For _id 2 this forces the area 2 laser. Any other non-1 id changes
                        // neither laser.
                        if (_id == 2) lazer2.multiplayerForceDown = true;
                        if (_id == 1) lazer1.multiplayerForceDown = true;
                    }
                }
            }
            else if (_comboSize >= 9)
            {
                // This tier handles combos of 9 to 11. Environments 3 and 4 reuse types from the
                // top tier, while 5 and 6 spawn new objects instead of triggering the chandelier
                // or laser.
                if (_id == 1)
                {
                    if (currentEnvironmentPlayer1 == 0)
                    {
                        // TNT is the environment 0 choice at this tier. The 3-to-5 tier uses it
                        // for environment 2.
                        TNT tnt = new TNT(0, 0, _id);
                        tnt.position.X = _pos;
                        tnt.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(tnt);
                    }
                    if (currentEnvironmentPlayer1 == 1)
                    {
                        SawBlock sawblock = new SawBlock(0, 0, _id);
                        sawblock.position.X = _pos;
                        sawblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(sawblock);
                    }
                    if (currentEnvironmentPlayer1 == 2)
                    {
                        // TikiLaserBlock uses dir 0 or 1, not -1 or 1. Right of the threshold
                        // (area center minus 32) gives 0, and otherwise it gives 1.
                        TikiLaserBlock tikilaserblock = new TikiLaserBlock(0, 0, _id, 1, 0);
                        tikilaserblock.position.X = _pos;
                        tikilaserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        int direction = 0;
                        // For example, with offset 0 and width 320, the threshold is 128. A _pos
                        // of 140 gives dir 0, and a _pos of 100 gives 1.
                        if (_id == 1) direction = tikilaserblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = tikilaserblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        tikilaserblock.dir = direction;
                        addThing(tikilaserblock);
                    }
                    // Unlike the top tier, environment 3 here adds only the FireSpinner and no
                    // FireballSpawner.
                    if (currentEnvironmentPlayer1 == 3)
                    {
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                    }
                    if (currentEnvironmentPlayer1 == 4)
                    {
                        // RocketLauncherBlock is the environment 4 hazard in both the 12+ tier and
                        // this tier.
                        RocketLauncherBlock rocketlauncherblock = new RocketLauncherBlock(0, 0, _id);
                        rocketlauncherblock.position.X = _pos;
                        rocketlauncherblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(rocketlauncherblock);
                    }
                    if (currentEnvironmentPlayer1 == 5)
                    {
                        // At this tier, environment 5 gets a MorningStarBlock 48 above the tile
                        // line instead of the chandelier trigger.
                        MorningStarBlock morningstarblock = new MorningStarBlock(0, 0, _id, 1);
                        morningstarblock.position.X = _pos;
                        morningstarblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        addThing(morningstarblock);
                    }
                    if (currentEnvironmentPlayer1 == 6)
                    {
                        // At this tier, environment 6 spawns an UpLaserBlock instead of forcing
                        // the laser down. It passes the sender's _id, a constant 1 and 0f.
                        UpLaserBlock uplaserblock = new UpLaserBlock(0, 0, _id, 1, 0f);
                        uplaserblock.position.X = _pos;
                        uplaserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(uplaserblock);
                    }
                }
                else
                {
                    // This is player 2's copy of the 9-to-11 table, indexed by
                    // currentEnvironmentPlayer2.
                    if (currentEnvironmentPlayer2 == 0)
                    {
                        TNT tnt = new TNT(0, 0, _id);
                        tnt.position.X = _pos;
                        tnt.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(tnt);
                    }
                    if (currentEnvironmentPlayer2 == 1)
                    {
                        SawBlock sawblock = new SawBlock(0, 0, _id);
                        sawblock.position.X = _pos;
                        sawblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(sawblock);
                    }
                    if (currentEnvironmentPlayer2 == 2)
                    {
                        // This is built and placed the same way as player 1's TikiLaserBlock, with
                        // dir 0 or 1 from the area threshold.
                        TikiLaserBlock tikilaserblock = new TikiLaserBlock(0, 0, _id, 1, 0);
                        tikilaserblock.position.X = _pos;
                        tikilaserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        int direction = 0;
                        if (_id == 1) direction = tikilaserblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = tikilaserblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        tikilaserblock.dir = direction;
                        addThing(tikilaserblock);
                    }
                    if (currentEnvironmentPlayer2 == 3)
                    {
                        // In this branch only the _id 2 direction line can apply, which aims the
                        // spinner relative to the second area's center.
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                    }
                    if (currentEnvironmentPlayer2 == 4)
                    {
                        RocketLauncherBlock rocketlauncherblock = new RocketLauncherBlock(0, 0, _id);
                        rocketlauncherblock.position.X = _pos;
                        rocketlauncherblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(rocketlauncherblock);
                    }
                    if (currentEnvironmentPlayer2 == 5)
                    {
                        MorningStarBlock morningstarblock = new MorningStarBlock(0, 0, _id, 1);
                        morningstarblock.position.X = _pos;
                        morningstarblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 48;
                        addThing(morningstarblock);
                    }
                    if (currentEnvironmentPlayer2 == 6)
                    {
                        // This is the same UpLaserBlock as player 1's environment 6 at this tier.
                        UpLaserBlock uplaserblock = new UpLaserBlock(0, 0, _id, 1, 0f);
                        uplaserblock.position.X = _pos;
                        uplaserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(uplaserblock);
                    }
                }
            }
            else if (_comboSize >= 6)
            {
                // This tier handles combos of 6 to 8. Only environment 3 repeats a type from the
                // higher tiers, the FireSpinner; the other six spawn shooting, grave or robot
                // objects.
                if (_id == 1)
                {
                    if (currentEnvironmentPlayer1 == 0)
                    {
                        // ShootBlock is built with the sender's _id and the constants 0, 0 and 3.
                        // Its dir is 0 or 1, decided after the X has been set from _pos.
                        ShootBlock shootblock = new ShootBlock(0, 0, _id, 0, 0, 3);
                        shootblock.position.X = _pos;
                        shootblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        // The comparison reads position.X, which was just set to _pos. Moving this
                        // line above the X assignment would compare against the constructor's X of
                        // 0.
                        if (_id == 1) direction = shootblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = shootblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        shootblock.dir = direction;
                        addThing(shootblock);
                    }
                    if (currentEnvironmentPlayer1 == 1)
                    {
                        // CanonBlock gets the sender's _id and a constant 3, and it has no
                        // direction set here.
                        CanonBlock canonblock = new CanonBlock(0, 0, _id, 3);
                        canonblock.position.X = _pos;
                        canonblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(canonblock);
                    }
                    if (currentEnvironmentPlayer1 == 2)
                    {
                        TurretBlock turretblock = new TurretBlock(0, 0, _id);
                        turretblock.position.X = _pos;
                        turretblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(turretblock);
                    }
                    if (currentEnvironmentPlayer1 == 3)
                    {
                        // This FireSpinner is the same as in the higher tiers and still uses -1 or
                        // 1 for dir.
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                    }
                    if (currentEnvironmentPlayer1 == 4)
                    {
                        // LaserBlock uses the same 0-or-1 direction rule as ShootBlock and
                        // TikiLaserBlock.
                        LaserBlock laserblock = new LaserBlock(0, 0, _id, 1, 0);
                        laserblock.position.X = _pos;
                        laserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        if (_id == 1) direction = laserblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = laserblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        laserblock.dir = direction;
                        addThing(laserblock);
                    }
                    if (currentEnvironmentPlayer1 == 5)
                    {
                        // GhostGraveBlock is the environment 5 hazard at this tier. The 3-to-5
                        // tier uses GraveBlock instead.
                        GhostGraveBlock ghostgraveblock = new GhostGraveBlock(0, 0, _id);
                        ghostgraveblock.position.X = _pos;
                        ghostgraveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(ghostgraveblock);
                    }
                    if (currentEnvironmentPlayer1 == 6)
                    {
                        // Robot's constructor takes no _id, so nothing here ties it to the sender.
                        Robot robot = new Robot(0, 0);
                        robot.position.X = _pos;
                        robot.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(robot);
                    }
                }
                else
                {
                    // This is player 2's copy of the 6-to-8 table.
                    if (currentEnvironmentPlayer2 == 0)
                    {
                    // This is the same ShootBlock construction as player 1's, with the direction
                    // taken from the area 2 center when _id is 2.
                    ShootBlock shootblock = new ShootBlock(0, 0, _id, 0, 0, 3); 
                        shootblock.position.X = _pos;
                        shootblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        if (_id == 1) direction = shootblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = shootblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        shootblock.dir = direction;
                        addThing(shootblock);
                    }
                    if (currentEnvironmentPlayer2 == 1)
                    {
                        // This CanonBlock matches player 1's, with the same constant 3.
                        CanonBlock canonblock = new CanonBlock(0, 0, _id, 3);
                        canonblock.position.X = _pos;
                        canonblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(canonblock);
                    }
                    if (currentEnvironmentPlayer2 == 2)
                    {
                        TurretBlock turretblock = new TurretBlock(0, 0, _id);
                        turretblock.position.X = _pos;
                        turretblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(turretblock);
                    }
                    if (currentEnvironmentPlayer2 == 3)
                    {
                        FireSpinner firespinner = new FireSpinner(0, 0, _id);
                        int direction = 0;
                        firespinner.position.X = _pos;
                        firespinner.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        if (_id == 1) direction = firespinner.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        if (_id == 2) direction = firespinner.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? -1 : 1;
                        firespinner.dir = direction;
                        addThing(firespinner);
                    }
                    if (currentEnvironmentPlayer2 == 4)
                    {
                        // This LaserBlock matches player 1's. Its direction is 0 to the right of
                        // the second area's threshold and 1 otherwise.
                        LaserBlock laserblock = new LaserBlock(0, 0, _id, 1, 0);
                        laserblock.position.X = _pos;
                        laserblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        if (_id == 1) direction = laserblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = laserblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        laserblock.dir = direction;
                        addThing(laserblock);
                    }
                    if (currentEnvironmentPlayer2 == 5)
                    {
                        GhostGraveBlock ghostgraveblock = new GhostGraveBlock(0, 0, _id);
                        ghostgraveblock.position.X = _pos;
                        ghostgraveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(ghostgraveblock);
                    }
                    if (currentEnvironmentPlayer2 == 6)
                    {
                        // This Robot is also built without an id and placed 32 above the tile
                        // line.
                        Robot robot = new Robot(0, 0);
                        robot.position.X = _pos;
                        robot.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(robot);
                    }
                }
            }
            else if (_comboSize >= 3)
            {
                // This lowest tier handles combos of 3 to 5. For example, a combo of 5 lands here
                // and a combo of 2 reaches no branch, so Attack returns having added nothing.
                if (_id == 1)
                {
                    if (currentEnvironmentPlayer1 == 0)
                    {
                        // SpikeBlock is the environment 0 hazard for the smallest combos.
                        SpikeBlock spikeblock = new SpikeBlock(0, 0, _id);
                        spikeblock.position.X = _pos;
                        spikeblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(spikeblock);
                    }
                    if (currentEnvironmentPlayer1 == 1)
                    {
                        // ChainSawBlock takes its constant 1 before _id, the reverse of the
                        // MorningStarBlock argument order.
                        ChainSawBlock chainsawblock = new ChainSawBlock(0, 0, 1, _id);
                        chainsawblock.position.X = _pos;
                        chainsawblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(chainsawblock);
                    }
                    if (currentEnvironmentPlayer1 == 2)
                    {
                        TNT tnt = new TNT(0, 0, _id);
                        tnt.position.X = _pos;
                        tnt.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(tnt);
                    }
                    if (currentEnvironmentPlayer1 == 3)
                    {
                        // For environment 3, this tier adds only a FireballSpawner at the
                        // bottom-based Y, without a FireSpinner.
                        FireballSpawner fireballspawner = new FireballSpawner(0, 0, 0,
                                                                              SPPSpriteEffect.Animation.oneshot,
                                                                              SPPSpriteEffect.AnimationCurve.none,
                                                                              SPPSpriteEffect.AnimationEffect.none,
                                                                              SPPSpriteEffect.Effects.none);
                        fireballspawner.position.X = _pos;
                        fireballspawner.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 21 - 15;
                        addThing(fireballspawner);
                    }
                    if (currentEnvironmentPlayer1 == 4)
                    {
                        // IceBall is environment 4's small-combo hazard and gets the sender's _id.
                        IceBall iceball = new IceBall(0, 0, _id);
                        iceball.position.X = _pos;
                        iceball.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(iceball);
                    }
                    if (currentEnvironmentPlayer1 == 5)
                    {
                        GraveBlock graveblock = new GraveBlock(0, 0, _id);
                        graveblock.position.X = _pos;
                        graveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(graveblock);
                    }
                    if (currentEnvironmentPlayer1 == 6)
                    {
                        // SinShootBlock takes the same constructor arguments as ShootBlock (id, 0,
                        // 0, 3) and the same 0-or-1 direction rule.
                        SinShootBlock sinshootblock = new SinShootBlock(0, 0, _id, 0, 0, 3);
                        sinshootblock.position.X = _pos;
                        sinshootblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        if (_id == 1) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        sinshootblock.dir = direction;
                        addThing(sinshootblock);
                    }
                }
                else
                {
                    // This is player 2's copy of the 3-to-5 table, indexed by
                    // currentEnvironmentPlayer2.
                    if (currentEnvironmentPlayer2 == 0)
                    {
                        SpikeBlock spikeblock = new SpikeBlock(0, 0, _id);
                        spikeblock.position.X = _pos;
                        spikeblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(spikeblock);
                    }
                    if (currentEnvironmentPlayer2 == 1)
                    {
                        ChainSawBlock chainsawblock = new ChainSawBlock(0, 0, 1, _id);
                        chainsawblock.position.X = _pos;
                        chainsawblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(chainsawblock);
                    }
                    if (currentEnvironmentPlayer2 == 2)
                    {
                        TNT tnt = new TNT(0, 0, _id);
                        tnt.position.X = _pos;
                        tnt.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(tnt);
                    }
                    if (currentEnvironmentPlayer2 == 3)
                    {
                        // This matches player 1's environment 3 at this tier: only a
                        // FireballSpawner, 36 above the shared play area's bottom.
                        FireballSpawner fireballspawner = new FireballSpawner(0, 0, 0,
                                                                              SPPSpriteEffect.Animation.oneshot,
                                                                              SPPSpriteEffect.AnimationCurve.none,
                                                                              SPPSpriteEffect.AnimationEffect.none,
                                                                              SPPSpriteEffect.Effects.none);
                        fireballspawner.position.X = _pos;
                        fireballspawner.position.Y = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 21 - 15;
                        addThing(fireballspawner);
                    }
                    if (currentEnvironmentPlayer2 == 4)
                    {
                        IceBall iceball = new IceBall(0, 0, _id);
                        iceball.position.X = _pos;
                        iceball.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(iceball);
                    }
                    if (currentEnvironmentPlayer2 == 5)
                    {
                        GraveBlock graveblock = new GraveBlock(0, 0, _id);
                        graveblock.position.X = _pos;
                        graveblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(graveblock);
                    }
                    if (currentEnvironmentPlayer2 == 6)
                    {
                        // This is the last branch of the table. For _id 2 its direction comes from
                        // the second area's center, and for any other non-1 id it stays 0.
                        SinShootBlock sinshootblock = new SinShootBlock(0, 0, _id, 0, 0, 3);
                        sinshootblock.position.X = _pos;
                        sinshootblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                        int direction = 0;
                        if (_id == 1) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        if (_id == 2) direction = sinshootblock.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                        sinshootblock.dir = direction;
                        addThing(sinshootblock);
                    }
                }
            }
        }
    }
}
