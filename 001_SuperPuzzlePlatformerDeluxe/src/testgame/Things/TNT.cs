/*
 * A block that falls, lands with sound, dust, squash and screen shake, and explodes through Boom
 * when a block rests on top of it while it is landed or when a downward-moving player comes onto
 * it. Boom destroys it and spawns the flash and explosion effects. It then hurts each non-TNT
 * block in the eight surrounding tiles and calls Boom on any TNT among them, so adjacent TNT
 * chain-react. The exploded flag, set before anything else in Boom, stops the chain from looping
 * back into a TNT that already went off. updateCollision consumes a touching bullet but does not
 * call Boom for it.
 */
using System.Collections.Generic;
using System.Linq;

using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SuperPuzzlePlatformerDeluxe.zaltazo;

using zaltazo = SuperPuzzlePlatformerDeluxe.zaltazo;
using self = SuperPuzzlePlatformerDeluxe.testgame.Things;

using multiplayer = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using effects = SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using effectsub = SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class TNT : Block
    {
        private float isLandedTimer = 0;
        private float isHitTimer = 0;
        private bool isTheOneThatWasHit = false;
        private int maxHP = 1;

        Vector2 moveVelocity;

        private int blinkDuration = 12;

        float newX;
        float newY;

        bool matched = false;

        /// <summary>
        /// Neighbour results for Boom, refilled on every call.
        /// </summary>
        Block left;
        Block right;
        Block up;
        Block down;

        Block upleft;
        Block upright;
        Block downleft;
        Block downright; 

        private bool exploded = false;

        public TNT(int x, int y, int _id = 0)
            : base(x, y, _id)
        {
            // The TNT tag is what Boom tests to chain into this block instead of calling Hurt on
            // it.
            type = "Block";
            tag = "TNT";

            sprite = Main.content.Load<Texture2D>("BlockSheet03");
            spriteWidth = 32;
            spriteHeight = 32;

            width = 16;
            height = 16;
            isAnimated = true;
            position.X = x;
            position.Y = y;
            this.layer = 0.201f;
            origin.X = 8;
            origin.Y = 8;

            spriteOffset.X = 0;
            spriteOffset.Y = 0;

            // Only these two animations remain, and Animate shows the first entry of the current
            // one.
            ClearAnimations();
            AddAnimation("all", 0, 4);
            AddAnimation("hit", 0, 5);
            spriteIndex = 0;
            currentAnim = "all";

            color = "all";

            // Starting fall speed, restored while the block is still above the play area.
            speedInit = speed;

            currentHP = maxHP;

            spriteIndex = 4;
        }

        public override void updateCollision(GameTime gameTime)
        {
            floor = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height + Global.floorYOffset;
            if (y >= floor)
            { //touching floor
                y = floor;
                isLandedTimer = 1;
                if (isLanded == false)
                {
                    isLanded = true;
                    // Sound and shake need a real impact. moveVelocity.Y holds the last per-frame
                    // drop, so 140 px/s at 60 fps gives about 2.3, well over 0.3.
                    if (moveVelocity.Y > 0.3f)
                    {
                        landSound.Play(Global.sfxVolume * 0.75f, global::zaltazo.AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                        if (Global.SHAKEAMPLITUDE < 12)
                            Global.SHAKEAMPLITUDE += 2;
                    }
                }
                // Layer grows by 0.00001 per pixel of Y, which orders blocks by height within the
                // block layer.
                layer = Global.BLOCK_LAYER + position.Y * 0.00001f;
            }
            else
            { //above floor
                if (!isLanded)
                {
                    // Free fall in pixels per second. Below the band just above the play area,
                    // speed gains accel × (0.75 + deltaAccel/4) per 1/60 s; above that band it
                    // stays at its starting value.
                    position.Y += speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    moveVelocity.Y = speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6)
                    {
                        speed += accel * (0.75f + deltaAccel / 4) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    }
                    else
                    {
                        speed = speedInit;
                    }
                }
                else
                {
                    // Resting on a block: the next fall will start at 140, and the squash eases
                    // out, with bounceSquish moving 20% of the way to 0 each frame at 60 fps.
                    speed = 140;
                    scaleXY.Y = 1 - bounceSquish;
                    bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
                }
            }

            Block bObject = checkBlocks(position.X, position.Y + 0.1f);
            if (bObject != null)
            {
                // On first contact: set bounceOffset to 3, squash the block below by 0.2, play the
                // landing sound with a pitch from AC.ChooseFloat over 0, 0.1 and -0.1, and add
                // dust. Shake goes to the shared amplitude while it is under 10, and to the
                // owner's multiplayer amplitude while that is under 12.
                if (isLanded == false)
                {
                    bounceOffset = 3;
                    bObject.bounceSquish = 0.2f;
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, global::zaltazo.AC.ChooseFloat(0, 0.1f, -0.1f), 0);

                    Main.level.addThing(new testgame.Things.effects.sub.DustEffect(position.X + 10, position.Y + 4));
                    Main.level.addThing(new testgame.Things.effects.sub.DustEffect(position.X - 10, position.Y + 4, 2));

                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16)
                    {
                        if (Global.SHAKEAMPLITUDE < 10)
                        {
                            Global.SHAKEAMPLITUDE += 2;
                        }

                        if (this.ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12)
                        {
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        }
                        else if (this.ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12)
                        {
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        }
                    }
                }
                else
                {
                    // Already resting: the block below gets 70% of this block's squash, so squash
                    // fades going down a stack.
                    if (bounceSquish > 0)
                        bObject.bounceSquish = bounceSquish * 0.7f;
                }
                isLandedTimer = 16;
                position.Y = bObject.position.Y - height;
            }
            else
            {
                // The grace count drains by one per 1/60 s, so 16 gives about 0.27 s before
                // isLanded clears.
                if (isLandedTimer <= 0)
                {
                    isLanded = false;
                }
                else
                {
                    isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }

            zaltazo.Thing cObject = checkCollision("Bullet", position.X, position.Y + 1);
            if (cObject != null)
            {
                // A touching bullet empties the shared and per-player hit lists and is destroyed;
                // this does not call Boom.
                Global.HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
                Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();

                cObject.Kill();
            }

            // A block resting on a landed TNT sets it off.
            if(checkBlocks(position.X, position.Y - 0.1f) != null &&
                this.isLanded == true)
            {
                this.Boom();
            }

            // A player sets it off when within 2 px above, overlapping the top inset 3 px per
            // side, moving down, and with y under the block's y + 8.
            zaltazo.Player pObject = checkCollisionPlayer(position.X, position.Y - 2);
            if(pObject != null)
                if (pObject.x + pObject.width / 2 > x + 3 && pObject.x - pObject.width / 2 < x + width - 3 &&
                  pObject.moveVelocity.Y > 0 && pObject.y < y + 8)
                this.Boom();
        }

        public void Boom()
        {
            if (!this.exploded)
            {
                this.exploded = true;

                // Adds +8 only while the amplitude is under 12, so it peaks at 19.
                if (Global.SHAKEAMPLITUDE < 12)
                    Global.SHAKEAMPLITUDE += 8;

                Main.level.addThing(new testgame.Things.effects.ScreenFlash());

                this.Kill();

                SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.TNTxplostion xplosion =
                    new SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub.TNTxplostion(
                        (int)(this.x) - 12, (int)(this.y) - 12);
                Main.level.addThing(xplosion);


                // Three flares from one point, with AC.ChooseInt over -30, 0 and 30 added to the
                // base values 150, 260 and 370.
                Main.level.addThing(new effectsub.FlareEffectBounce((int)x - 4, (int)y - 8, 150 + global::zaltazo.AC.ChooseInt(-30, 0, 30), 1.15f, 3.75f));
                Main.level.addThing(new effectsub.FlareEffectBounce((int)x - 4, (int)y - 8, 260 + global::zaltazo.AC.ChooseInt(-30, 0, 30), 1.15f, 3.75f));
                Main.level.addThing(new effectsub.FlareEffectBounce((int)x - 4, (int)y - 8, 370 + global::zaltazo.AC.ChooseInt(-30, 0, 30), 1.15f, 3.75f));

                // The explosion effect's own check for other TNT runs before the tile scan.
                xplosion.checkOtherTNT();

                // Eight neighbours one TILE_WIDTH away, straight and diagonal: a block takes one
                // Hurt, and a TNT explodes in turn. The chain is depth-first, so the first
                // neighbour's whole chain finishes before this call looks in the next direction.
                left = checkBlocks(this.x - Global.TILE_WIDTH, this.y);
                if (left != null)
                {
                    if (left.tag != "TNT")
                    {
                        left.Hurt();
                    }
                    else
                    {
                        (left as TNT).Boom();
                    }
                }
                right = checkBlocks(this.x + Global.TILE_WIDTH, this.y);
                if (right != null)
                {
                    if(right.tag != "TNT")
                    {
                        right.Hurt();
                    }
                    else
                    {
                        (right as TNT).Boom();
                    }
                }
                up = checkBlocks(this.x, this.y - Global.TILE_WIDTH);
                if (up != null)
                {
                    if(up.tag != "TNT")
                    {
                        up.Hurt();
                    }
                    else
                    {
                        (up as TNT).Boom();
                    }
                }
                down = checkBlocks(this.x, this.y + Global.TILE_WIDTH);
                if (down != null)
                {
                    if(down.tag != "TNT")
                    {
                        down.Hurt();
                    }
                    else
                    {
                        (down as TNT).Boom();
                    }
                }

                upleft = checkBlocks(this.x - Global.TILE_WIDTH, this.y - Global.TILE_WIDTH);
                if (upleft != null)
                {
                    if (upleft.tag != "TNT")
                    {
                        upleft.Hurt();
                    }
                    else
                    {
                        (upleft as TNT).Boom();
                    }
                }
                upright = checkBlocks(this.x + Global.TILE_WIDTH, this.y - Global.TILE_WIDTH);
                if (upright != null)
                {
                    if (upright.tag != "TNT")
                    {
                        upright.Hurt();
                    }
                    else
                    {
                        (upright as TNT).Boom();
                    }
                }
                downleft = checkBlocks(this.x - Global.TILE_WIDTH, this.y + Global.TILE_WIDTH);
                if (downleft != null)
                {
                    if (downleft.tag != "TNT")
                    {
                        downleft.Hurt();
                    }
                    else
                    {
                        (downleft as TNT).Boom();
                    }
                }
                downright = checkBlocks(this.x + Global.TILE_WIDTH, this.y + Global.TILE_WIDTH);
                if (downright != null)
                {
                    if (downright.tag != "TNT")
                    {
                        downright.Hurt();
                    }
                    else
                    {
                        (downright as TNT).Boom();
                    }
                }
            }
        }

        //This is manual animation
        public override void Animate(GameTime gameTime)
        {
            // Every frame, spriteIndex is pinned to the first entry of the current animation, so
            // neither animation advances.
            spriteIndex = Animations[currentAnim].ElementAt<int>(0);
        }
    }
}
