using System.Linq;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A bare play area: a floor row of blocks across the bottom, one target block on it to the
    /// player's right and the player of the chosen outfit beside that block, in PLAY.
    /// </summary>
    class WeaponRange : Level
    {
        public new Player player;
        public Block target;

        public override void Init()
        {
            base.Init();
            Global.resetGlobals();
            Global.currentLevel = 1;
            Global.GAMESTATE = "PLAY";
            Global.PLAYERSTATE = "ALIVE";
            int floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 16;
            for (int i = 0; i < 8; i++)
                addThing(new Block(Global.PLAY_AREA_OFFSET_X + 16 * i, floor));
            target = addThing(new Block(Global.PLAY_AREA_OFFSET_X + 64, floor - 16)) as Block;
            player = new Player();
            player.x = Global.PLAY_AREA_OFFSET_X + 56;
            player.y = floor - 6;
            addThing(player);
        }
    }

    public class WeaponTests : GameTest, System.IDisposable
    {
        /// <summary>
        /// Leaves the shared game state as other tests expect it: no player left dying (its
        /// timer would kill the next test's player), no key held, Global's default outfit, combo x1.
        /// </summary>
        public void Dispose()
        {
            GameHost.Run(() =>
            {
                StopLeftoverDeath();
                Global.PLAYERSTATE = "ALIVE";
                SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
                Global.currentPlayerType = Player.playerTypes.Astro;
                Global.COMBO = 0;
                Global.COMBOMULTIPLIER = 1;
            });
        }

        /// <summary>
        /// A player left dying by an earlier test would still die on its game-time timer, in the
        /// middle of the next one: let it die now.
        /// </summary>
        static void StopLeftoverDeath()
        {
            if (Level.player != null && Global.PLAYERSTATE == "DYING")
                Level.player.Die(null, null);
        }

        static WeaponRange Start(Player.playerTypes outfit)
        {
            StopLeftoverDeath();
            Global.currentPlayerType = outfit;
            SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
            WeaponRange level = new WeaponRange();
            Main.level = level;
            GameHost.Tick(20);
            return level;
        }

        static void Hold(params Keys[] keys)
        {
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState(keys);
        }

        // In the single-player level, as the program builds it, every outfit's gear (added
        // by Player.Init) strikes a block beside the player while the fire key is held. The
        // Bomber's bomb goes off after its fuse of about three seconds.
        [Theory]
        [InlineData(Player.playerTypes.Cape)]
        [InlineData(Player.playerTypes.Ninja)]
        [InlineData(Player.playerTypes.Fighter)]
        [InlineData(Player.playerTypes.Jumpjet)]
        [InlineData(Player.playerTypes.Bomber)]
        [InlineData(Player.playerTypes.DuelWield)]
        [InlineData(Player.playerTypes.Laser)]
        [InlineData(Player.playerTypes.Rocket)]
        [InlineData(Player.playerTypes.Red)]
        [InlineData(Player.playerTypes.Astro)]
        public void EachOutfitsGearHitsTheBlockBesideIt(Player.playerTypes outfit)
        {
            GameHost.Run(() =>
            {
                StopLeftoverDeath();
                Global.firstTime = false;
                Global.currentLevel = 1;
                Global.currentPlayerType = outfit;
                SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
                Main.level = Global.loadCurrentLevel();
                // The first update runs Init, which puts the level in READY.
                GameHost.Tick(1);
                for (int i = 0; i < 600 && Global.GAMESTATE != "PLAY"; i++)
                    GameHost.Tick(1);
                Assert.Equal("PLAY", Global.GAMESTATE);

                // Once the player stands on the level's floor rows, a block goes just to its right.
                Level.player.x = 168;
                for (int i = 0; i < 60 && !Level.player.onGround; i++)
                    GameHost.Tick(1);
                Block target = new Block(176, (int)Level.player.y + 6 - 16);
                Main.level.addThing(target);
                Hold(Keys.LeftControl);
                for (int i = 0; i < 300 && target.currentHP == 4; i++)
                    GameHost.Tick(1);
                Assert.True(target.currentHP < 4, outfit + " never hit the block");
            });
        }

        // The DuelWield's two guns answer different keys and face opposite ways.
        [Fact]
        public void DuelWieldShootsRightOnShootAndLeftOnAltShoot()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.DuelWield);
                Hold(Keys.LeftControl);
                GameHost.Tick(1);
                Bullet[] shots = level.Things["Bullet"].Cast<Bullet>().ToArray();
                Assert.NotEmpty(shots);
                Assert.All(shots, b => Assert.Equal(Global.RIGHT, b.dir));

                level = Start(Player.playerTypes.DuelWield);
                Hold(Keys.LeftAlt);
                GameHost.Tick(1);
                shots = level.Things["Bullet"].Cast<Bullet>().ToArray();
                Assert.NotEmpty(shots);
                Assert.All(shots, b => Assert.Equal(Global.LEFT, b.dir));
            });
        }

        // Weapons copy the combo multiplier into the bullet power, and the power is the damage:
        // at x3 one punch takes a fresh block from 4 hit points to 1.
        [Fact]
        public void ComboMultiplierSetsTheDamage()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Fighter);
                Global.COMBOMULTIPLIER = 3;
                Hold(Keys.LeftControl);
                GameHost.Tick(3);
                Assert.Equal(3, Global.BULLET_POWER);
                Assert.Equal(1, level.target.currentHP);
            });
        }

        // A held fire key fires once per cooldown, not once a frame.
        [Fact]
        public void HoldingFireRespectsTheCooldown()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Rocket);
                Hold(Keys.LeftControl);
                int fired = 0;
                for (int i = 0; i < 30; i++)
                {
                    int before = level.Things["Bullet"].Count();
                    GameHost.Tick(1);
                    if (level.Things["Bullet"].Count() > before) fired++;
                }
                // 0.43 s between rockets at power 1: two in half a second.
                Assert.Equal(2, fired);
            });
        }

        // The Blaster fires its charged shot on release, with the charge as its damage.
        [Fact]
        public void BlasterReleaseFiresAChargedShot()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Astro);
                Hold(Keys.LeftControl);
                GameHost.Tick(120);
                Hold();
                GameHost.Tick(1);
                BlasterBullet shot = level.Things["Bullet"].OfType<BlasterBullet>().Single();
                Assert.Equal(4, shot.power);
            });
        }

        // Nothing fires for a dead player or outside play.
        [Fact]
        public void NoFireWhileDyingOrPaused()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Cape);
                Global.GAMESTATE = "PAUSED";
                Hold(Keys.LeftControl);
                GameHost.Tick(5);
                Assert.Empty(level.Things["Bullet"]);

                // The player's own state follows the global one on its next update.
                Global.GAMESTATE = "PLAY";
                Hold();
                level.player.Dying();
                GameHost.Tick(1);
                Hold(Keys.LeftControl);
                GameHost.Tick(5);
                Assert.Empty(level.Things["Bullet"]);
            });
        }

        // The combo meter shows LevelUp when the multiplier steps up and LevelDown when it
        // falls back, and the HUD's combo number follows the multiplier.
        [Fact]
        public void ComboMeterShowsLevelUpAndLevelDown()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Cape);
                level.addThing(new Hud());
                GameHost.Tick(1);
                Global.COMBO = 40;
                GameHost.Tick(1);
                Assert.Equal(2, Global.COMBOMULTIPLIER);
                Assert.Single(level.Things[""].OfType<LevelUp>());
                Assert.Equal(1, level.Things[""].OfType<ComboNumber>().Single().spriteIndex);

                Global.COMBO = 10;
                GameHost.Tick(1);
                Assert.Equal(1, Global.COMBOMULTIPLIER);
                Assert.Single(level.Things[""].OfType<LevelDown>());

                GameHost.Tick(60);
                Assert.Empty(level.Things[""].OfType<LevelUp>());
                Assert.Empty(level.Things[""].OfType<LevelDown>());
            });
        }

        // Enemy shots kill the player they touch.
        [Fact]
        public void EnemyShotsKillTheirTarget()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Cape);
                level.addThing(new CanonBall((int)level.player.x - 20, (int)level.player.y, Global.RIGHT));
                for (int i = 0; i < 120 && Global.PLAYERSTATE == "ALIVE"; i++)
                    GameHost.Tick(1);
                Assert.True(Global.PLAYERSTATE == "DYING", "canon " + Global.PLAYERSTATE + " " + level.player.x + "," + level.player.y + " " + string.Join(";", level.Things[""].Select(t => t.GetType().Name + "@" + t.x + "," + t.y)));

                level = Start(Player.playerTypes.Cape);
                level.addThing(new HomingRocket((int)level.player.x - 40, (int)level.player.y - 10, 270, 0));
                for (int i = 0; i < 240 && Global.PLAYERSTATE == "ALIVE"; i++)
                    GameHost.Tick(1);
                Assert.Equal("DYING", Global.PLAYERSTATE);
            });
        }

        // A LaserBlock's charge line is harmless, its firing beam kills, and it stops at the
        // first block in its row.
        [Fact]
        public void LaserBlockBeamKillsOnlyWhenFiring()
        {
            GameHost.Run(() =>
            {
                WeaponRange level = Start(Player.playerTypes.Cape);
                int row = (int)level.target.y;
                LaserBlock laser = level.addThing(new LaserBlock(Global.PLAY_AREA_OFFSET_X + 16, row)) as LaserBlock;
                laser.dir = 1;
                // Charging (2.5-3.25 s into its cycle) for a second: the line reaches the player.
                for (int i = 0; i < 60; i++)
                    GameHost.Tick(1);
                Assert.Equal("ALIVE", Global.PLAYERSTATE);
                for (int i = 0; i < 90 && Global.PLAYERSTATE == "ALIVE"; i++)
                    GameHost.Tick(1);
                Assert.Equal("DYING", Global.PLAYERSTATE);
            });
        }
    }
}
