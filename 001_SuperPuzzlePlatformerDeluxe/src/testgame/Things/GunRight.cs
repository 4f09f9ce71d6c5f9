/*
 * Keeps a gun attached to one player and fires bullets on the Shoot input. In PLAY or READY, each
 * Heartbeat copies the combo multipliers into bullet power and takes the value for this player's
 * id, which also sets the frame. It then fires if allowed, runs the cooldown and re-places the
 * sprite. Shoot spawns the Bullet, plays a sound, kicks the sprite back and pushes the player, and
 * updatePosition eases that kick out.
 */
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using AC = zaltazo.AC;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// Right-hand gun of the DuelWield outfit, the mirror of GunLeft: it always faces right and
    /// fires on Shoot, while GunLeft fires left on AltShoot.
    /// </summary>
    class GunRight : Thing
    {

        protected int dir;
        protected Player player;
        protected float shootDelay;
        protected int power;
        /// <summary>
        /// Sprite kickback in pixels. Shoot sets it to 2 and updatePosition eases it back toward 0.
        /// </summary>
        float offset;

        protected bool canShoot = true;
        SoundEffect shoot;

        public GunRight(int id)
            : base()
        {
            type = "Gun";
            sprite = Main.content.Load<Texture2D>("Gun");
            width = 16; height = 16;
            spriteWidth = 16; spriteHeight = 16;
            AddAnimation("default", 0, 0, 1, 2, 3);

            switch (id)
            {
                case 0: this.player = Level.player; break;
                case 1: this.player = Level.playerOne; break;
                case 2: this.player = Level.playerTwo; break;
            }

            this.layer = 0.1f;
            this.dir = Global.RIGHT;
            this.shoot = Main.content.Load<SoundEffect>("audio/shoot_p3");
        }
        void updatePosition(GameTime gameTime)
        {
            position.X = player.position.X;
            position.Y = player.position.Y - 2;
            // At 60 fps the step is 13/60, about 0.22 of what is left, so a kick of 2 drops to
            // about 1.57 after one frame.
            offset = MathHelper.Lerp(offset, 0, 13 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            spriteEffect = SpriteEffects.None;
            // Ceiling keeps the draw offset on whole pixels: an offset of 2 gives -4, and 0.5
            // gives -2.
            spriteOffset.X = (float)Math.Ceiling(-2 - offset);
            spriteOffset.Y = -8;
        }
        protected void Shoot()
        {
            canShoot = false;
            // The player's id is passed to the bullet along with the gun's position and facing.
            Bullet b = new Bullet(position.X, position.Y, dir, player.id);
            offset = 2;

            // play sfx
            shoot.Play(Global.sfxVolume * 0.3f, AC.ChooseFloat(0, 0.2f, -0.2f), 0);

            b.position.X += 2;
            Main.level.addThing(b);
            // Recoil pushes left, against the shot; GunLeft's recoil pushes right, so firing both
            // together roughly cancels out.
            player.v.X -= 0.1f * (1 + power / 4f);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            if (player.onFire)
            {
                r = 55; g = 55; b = 55;
            }
            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY")
            {
                // These are refreshed on every heartbeat, so they follow the live combo
                // multipliers during PLAY and READY.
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

                // Power 1 selects frame index 0.
                animIndex = power - 1;
                if (
                        SPPInput.CheckDown(SPPKeys.Shoot, player.inputProfile)
                        && canShoot && player.playerState == "ALIVE"
                    )
                {
                    Shoot();
                }
                if (!canShoot)
                {
                    // The cooldown grows with Global.BULLET_POWER. At 3 it is 0.2 + 0.09 = 0.29 s
                    // between shots.
                    if (shootDelay < 0.2f + Global.BULLET_POWER * 0.03f)
                    {
                        shootDelay += (float)(1 * gameTime.ElapsedGameTime.TotalSeconds);
                    }
                    else
                    {
                        canShoot = true;
                        shootDelay = 0;
                    }
                }
                // The position is updated after any shot, so the kick set in Shoot starts easing
                // this frame.
                updatePosition(gameTime);
            }
        }

    }
}
