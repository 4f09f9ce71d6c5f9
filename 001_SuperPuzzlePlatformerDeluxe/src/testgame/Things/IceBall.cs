/*
 * An icicle that falls like a block, kills a living player it overlaps, and shatters on the floor
 * or on a landed block. updateCollision runs in this order: player check, floor or fall movement,
 * block contact with snow puffs and screen shake, bullet removal, then the shatter test. Boom
 * plays a break sound, scatters four debris pieces and kills the icicle.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Nuclex.Input;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class IceBall : Block
    {
        //core
        float isLandedTimer;
        float isHitTimer;
        bool isTheOneThatWasHit;
        Vector2 moveVelocity;
        float newX;
        float newY;
        bool matched;
        int maxHP = 1;
        int blinkDuration = 12;

        SoundEffect breakSound;

        public IceBall(int x, int y, int _id = 0)
            : base(x, y, _id)
        {
            type = "Block";
            this.sprite = Main.content.Load<Texture2D>("BlockSheet04");
            breakSound = Main.content.Load<SoundEffect>("audio/icicle_break");
            this.spriteWidth = 32;
            this.spriteHeight = 32;
            // The hitbox is 6 by 16 inside a 32 by 32 sprite frame. The icicle starts falling at
            // speed 22, with maxSpeed 300.
            this.width = 6;
            this.height = 16;
            this.isAnimated = true;
            position.X = (float)x;
            position.Y = (float)y;
            layer = 0.201f;

            origin.X = 5;
            origin.Y = 32 / 4;
            spriteOffset.X = -8;
            spriteOrigin.X = -6;
            spriteOffset.Y = 2;

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 4 });
            AddAnimation("hit", 0, new int[] { 4 });
            spriteIndex = 4;
            currentAnim = "all";
            this.color = "all";
            speed = 22;
            maxSpeed = 300;
            speedInit = speed;
            currentHP = maxHP;
        }

        public override void updateCollision(GameTime gameTime)
        {
            #region ICEICLE
            //PLAYER DETECT
            Player playerTest = checkCollisionPlayer(this.position.X, this.position.Y + 4);
            if (playerTest != null)
            {
                // The collision probe sits 4 pixels below the icicle. The player's horizontal
                // span, centred on playerTest.x, must also overlap the icicle's span shrunk by 4
                // pixels on each side. Only a player whose state is "ALIVE" is made to die.
                if (playerTest.x + (playerTest.width / 2) > this.x + 4 && playerTest.x - (playerTest.width / 2) < this.x + this.width - 4)
                {
                    if (playerTest.playerState == "ALIVE") playerTest.Dying();
                }
            }

            if (this.position.Y >= Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - this.height)
            {
                // Reaching the floor shatters the icicle rather than letting it rest.
                this.Boom();
            }
            else if (!isLanded)
            {
                this.position.Y += (float)(this.speed * gameTime.ElapsedGameTime.TotalSeconds);
                // Speed stays at speedInit until the icicle passes the line one tile plus its
                // height above the play area. After that, accel is added per 60 fps frame.
                if (this.position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - this.height + 6)
                {
                    this.speed += this.accel * (0.75f + (this.deltaAccel / 4)) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else
                {
                    this.speed = this.speedInit;
                }

            }
            else
            {
                this.speed = 140;

            }

            //BLOCK DETECT
            var other = checkBlocks(this.position.X, this.position.Y + 0.1f);
            if (other != null)
            {
                // On first contact with a block it makes snow puffs 10 pixels to each side and
                // adds screen shake, but plays no land sound and causes no squish.
                if (!isLanded)
                {
                    this.isLanded = true;

                    Main.level.addThing(new effects.sub.SnowPuffEffect(this.position.X + 10, this.position.Y + 4,
                                      0, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new effects.sub.SnowPuffEffect(this.position.X - 10, this.position.Y + 4,
                                      2, effects.SPPSpriteEffect.Animation.oneshot, effects.SPPSpriteEffect.AnimationCurve.none, effects.SPPSpriteEffect.AnimationEffect.none,
                                      effects.SPPSpriteEffect.Effects.none));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10) Global.SHAKEAMPLITUDE += 2;
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12) Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;

                    }
                }
                this.isLandedTimer = 16;
                this.position.Y = other.position.Y - this.height;
            }
            //NO TILE DETECT
            else if (isLandedTimer <= 0)
            {
                isLanded = false;
            }
            else
            {
                // 16 frames at 60 fps gives about 0.27 seconds of grace before the icicle falls
                // again once nothing is below it.
                this.isLandedTimer -= 1f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
            }



            //BULLET DETECT
            var otherBullet = checkCollision("Bullet", this.position.X, this.position.Y + 1);

            if (otherBullet != null)
            {
                // A touching bullet is killed and all three hit lists are reset to empty.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
                otherBullet.Kill();
            }

            //BOOM
            var otherBlock = checkBlocks(this.position.X, this.position.Y + 0.1f);
            // It shatters only on a block that is itself landed, and only once it is lower than 20
            // pixels above the play area's top. So it rides on a block that is still falling and
            // survives contacts made while it enters from above.
            if (otherBlock != null && otherBlock.isLanded && this.y > Global.PLAY_AREA_OFFSET_Y - 20)
            {
                this.Boom();
            }
            #endregion
        }

        private void Boom()
        {
            // The break sound's pitch is picked from four small offsets. The four Debris pieces
            // spawn 4 pixels right of x; their third argument steps by 90 and each has a different
            // fourth argument.
            breakSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(-0.1f, 0.1f, -0.15f, 0.15f), 0);
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 10f, 2, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 100f, 3, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 190f, 12, true));
            Main.level.addThing(new effects.Debris((int)x + 4, (int)y, 280f, 13, true));
            Kill();
        }

        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);

        }
    }
}
