/*
 * Drives the HUD combo bar from the shared combo count in zaltazo.Global. Each Heartbeat first
 * records challenge unlocks from the multiplier and decays the coin-combo timer. It then maps
 * COMBO onto a multiplier tier from 1 to 4, spawning a LevelUp or LevelDown effect when the tier
 * changes. Finally it derives a target bar width and eases both the bar width and its vertical
 * position toward their targets. Draw paints the fill, a tip at the eased end and a back strip,
 * while the static Remove is the penalty path that drops COMBO to the bottom of its tier, pays the
 * loss out as coin effects, or kills the player when almost nothing is left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;


namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class ComboMeter :zaltazo.Thing
    {
        Texture2D numbers;
        /// <summary>
        /// Tip drawn at the moving end of the bar; the small version is used while the bar is
        /// narrower than 34 pixels.
        /// </summary>
        private Texture2D tip = Main.content.Load<Texture2D>("HUDs/ComboMeterTip");
        private Texture2D tipSmall = Main.content.Load<Texture2D>("HUDs/ComboMeterTipSmall");
        private Texture2D meterBack;

        private Vector2 startPos;
        /// <summary>
        /// Target width in pixels for the current tier, recomputed each Heartbeat only while COMBO
        /// is below pwrLvl4; the back strip is cut to this width directly.
        /// </summary>
        public float meterWidth;
        /// <summary>
        /// Eased copy of meterWidth; spriteWidth and the tip position follow it, so the fill slides
        /// toward its target instead of jumping.
        /// </summary>
        public float meterWidthTween;

        //power levels
        private int pwrLvl1 = 32;
        /// <summary>
        /// pwrLvl1 to pwrLvl3 are the inclusive upper COMBO bounds of tiers 1, 2 and 3; anything
        /// above pwrLvl3 is tier 4.
        /// </summary>
        private int pwrLvl2 = 80;
        private int pwrLvl3 = 125;
        /// <summary>
        /// pwrLvl4 only bounds the width formulas: at or above it no per-tier width is computed.
        /// </summary>
        private int pwrLvl4 = 160;


        /// <summary>
        /// The base constructor gets zeros and the position is set afterwards; x and y are also
        /// kept in startPos as the resting point the bar slides back to during PLAY.
        /// </summary>
        public ComboMeter(int x, int y)
            : base(0, 0, null, 0, 0)
        {

            sprite = Main.content.Load<Texture2D>("ComboMeter");
            meterBack = Main.content.Load<Texture2D>("HUDs/ComboMeterBack");

            position.X = x;
            position.Y = y;

            // Frames are 32x8; "shine" cycles four of them and is selected only in tier 4.
            spriteWidth = 32;
            spriteHeight = 8;

            AddAnimation("normal", 0, new int[] { 0 });
            AddAnimation("shine", 40, new int[] { 0, 1, 2, 3 });
            isAnimated = true;
            currentAnim = "normal";

            layer = .0001f;

            this.camera = zaltazo.Global.CAMERAHUD;
            startPos = new Vector2((float)x, (float)y);
        }

        /// <summary>
        /// Static, so it works only through global state. When COMBO is 1 or less the player dies
        /// and COMBO becomes -1, which matches none of the payout ranges below; Heartbeat later
        /// clamps it back to 1. Otherwise COMBO falls to the floor of its tier and (COMBO - floor)
        /// / 2 - 1 coin effects are spawned at the player's position.
        /// </summary>
        public static void Remove()
        {
            if (zaltazo.Global.COMBO <= 1)
            {
                zaltazo.Level.player.Dying();
                zaltazo.Global.COMBO = -1;
            }

            //distribute bonus points by actually making points :)
            if (zaltazo.Global.COMBO > 0 && zaltazo.Global.COMBO <= 32)
            {
                // Example: COMBO 10 spawns 10 / 2 - 1 = 4 coins and falls to 0; COMBO 2 spawns
                // none. Coin i gets i * 130 as its third argument, so consecutive coins differ by
                // 130 there.
                for (int i = 0; i < (zaltazo.Global.COMBO / 2) - 1; i++)
                {
                    Main.level.addThing(new HitCoinEffect(zaltazo.Level.player.x, zaltazo.Level.player.y, (i * 130), 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }
                // 0 is below the bar's floor; the next Heartbeat raises it to 1.
                zaltazo.Global.COMBO = 0;
            }
            else if (zaltazo.Global.COMBO > 32 && zaltazo.Global.COMBO <= 80)
            {
                // Example: COMBO 60 spawns (60 - 32) / 2 - 1 = 13 coins and drops to 32, the top
                // of tier 1.
                for (int i = 0; i < ((zaltazo.Global.COMBO - 32) / 2) - 1; i++)
                {
                    Main.level.addThing(new HitCoinEffect(zaltazo.Level.player.x, zaltazo.Level.player.y, (i * 130), 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }
                zaltazo.Global.COMBO = 32;
            }
            else if (zaltazo.Global.COMBO > 80 && zaltazo.Global.COMBO <= 125)
            {
                for (int i = 0; i < ((zaltazo.Global.COMBO - 80) / 2) - 1; i++)
                {
                    Main.level.addThing(new HitCoinEffect(zaltazo.Level.player.x, zaltazo.Level.player.y, (i * 130), 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }
                zaltazo.Global.COMBO = 80;
            }
            else if (zaltazo.Global.COMBO > 125)
            {
                for (int i = 0; i < ((zaltazo.Global.COMBO - 124) / 2) - 1; i++)
                {
                    Main.level.addThing(new HitCoinEffect(zaltazo.Level.player.x, zaltazo.Level.player.y, (i * 130), 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }
                zaltazo.Global.COMBO = 125;
            }
        }

        /// <summary>
        /// Runs first in every Heartbeat, so it sees the multiplier left by the previous frame.
        /// Levels 1 to 6 each own three consecutive challenge slots, index 3 * (level - 1) plus 0,
        /// 1 or 2, for multipliers 2, 3 and 4; reaching multiplier 4 also sets that level's
        /// achievement. The !unlocked checks let a slot and its achievement call fire only while
        /// the slot is still false. The checks use equality, so a slot is set only on a frame where
        /// the multiplier is exactly its value.
        /// </summary>
        private void updateUnlocks()
        {
            #region challenge unlocks

            if(zaltazo.Global.currentLevel == 1) //tech
            {
                if(zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[0])
                {
                    Challenges.challengesUnlocks[0] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[1])
                {
                    Challenges.challengesUnlocks[1] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[2])
                {
                    Challenges.challengesUnlocks[2] = true;
                    SteamAPICLI.SetAchievement("techLevelComplete");
                }
            }
            else if(zaltazo.Global.currentLevel == 2) //forest
            {
                if (zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[3])
                {
                    Challenges.challengesUnlocks[3] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[4])
                {
                    Challenges.challengesUnlocks[4] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[5])
                {
                    Challenges.challengesUnlocks[5] = true;
                    SteamAPICLI.SetAchievement("forestLevelComplete");
                }
            }
            else if(zaltazo.Global.currentLevel == 3) //RUINS
            {
                if (zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[6])
                {
                    Challenges.challengesUnlocks[6] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[7])
                {
                    Challenges.challengesUnlocks[7] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[8])
                {
                    Challenges.challengesUnlocks[8] = true;
                    SteamAPICLI.SetAchievement("ruinsLevelComplete");
                }
            }
            else if (zaltazo.Global.currentLevel == 4) //CAVES
            {
                if (zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[9])
                {
                    Challenges.challengesUnlocks[9] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[10])
                {
                    Challenges.challengesUnlocks[10] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[11])
                {
                    Challenges.challengesUnlocks[11] = true;
                    SteamAPICLI.SetAchievement("cavesLevelComplete");
                }
            }
            else if (zaltazo.Global.currentLevel == 5) //ice
            {
                if (zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[12])
                {
                    Challenges.challengesUnlocks[12] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[13])
                {
                    Challenges.challengesUnlocks[13] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[14])
                {
                    Challenges.challengesUnlocks[14] = true;
                    SteamAPICLI.SetAchievement("iceLevelComplete");

                }
            }
            else if (zaltazo.Global.currentLevel == 6) //mansion
            {
                if (zaltazo.Global.COMBOMULTIPLIER == 2 && !Challenges.challengesUnlocks[15])
                {
                    Challenges.challengesUnlocks[15] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 3 && !Challenges.challengesUnlocks[16])
                {
                    Challenges.challengesUnlocks[16] = true;
                }
                if (zaltazo.Global.COMBOMULTIPLIER == 4 && !Challenges.challengesUnlocks[17])
                {
                    Challenges.challengesUnlocks[17] = true;
                    SteamAPICLI.SetAchievement("mansionLevelComplete");
                }
            }
	else if (zaltazo.Global.currentLevel == 7) //astro unlock
            {
	     // Level 7 has no challenge slots here; only multiplier 4 matters, and the flag is set
	     // again on every frame it holds.
	     if (zaltazo.Global.COMBOMULTIPLIER == 4)
                {
                    zaltazo.Global.AstroCharUnlocked = true;
                }
            }

             #endregion
        }

        public override void Heartbeat(GameTime gameTime)
        {
            updateUnlocks();

            // The coin-combo window shrinks by 7 units per second of game time; while it is at or
            // below zero the coin combo is reset to 0 on every frame.
            if (zaltazo.Global.coinComboTimer > 0)
            {
                zaltazo.Global.coinComboTimer -= 7f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                zaltazo.Global.coinCombo = 0;
            }

            //update combo level
            if (zaltazo.Global.COMBO <= pwrLvl1) //multiply by 1
            {
                //Edit - this horse bit of code stops the animations from being too over the top
                if (zaltazo.Global.COMBOMULTIPLIER > 1)
                {
                    // Spawned only when dropping into tier 1, because the stored multiplier is
                    // compared before being overwritten below. The effect sits at the play area's
                    // centre shifted left by one tile, a quarter of the way down the screen.
                    Main.level.addThing(new LevelDown((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                zaltazo.Global.COMBOMULTIPLIER = 1;
                currentAnim = "normal";
            }
            else if (zaltazo.Global.COMBO <= pwrLvl2) //multiply by 2
            {
                if (zaltazo.Global.COMBOMULTIPLIER < 2)
                {
                    // Tiers 2 and 3 can be entered from either side, so they pick LevelUp or
                    // LevelDown by comparing with the old multiplier; staying in the same tier
                    // spawns nothing.
                    Main.level.addThing(new LevelUp((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                else if(zaltazo.Global.COMBOMULTIPLIER > 2)
                {
                    Main.level.addThing(new LevelDown((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                zaltazo.Global.COMBOMULTIPLIER = 2;
                currentAnim = "normal";
            }
            else if (zaltazo.Global.COMBO <= pwrLvl3)
            {
                if (zaltazo.Global.COMBOMULTIPLIER < 3)
                {
                    Main.level.addThing(new LevelUp((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                else if (zaltazo.Global.COMBOMULTIPLIER > 3)
                {
                    Main.level.addThing(new LevelDown((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                zaltazo.Global.COMBOMULTIPLIER = 3;
                currentAnim = "normal";
            }
            else if (zaltazo.Global.COMBO > pwrLvl3)
            {
                if (zaltazo.Global.COMBOMULTIPLIER < 4)
                {
                    Main.level.addThing(new LevelUp((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                else if (zaltazo.Global.COMBOMULTIPLIER > 4)
                {
                    Main.level.addThing(new LevelDown((zaltazo.Global.PLAY_AREA_OFFSET_X - zaltazo.Global.TILE_WIDTH) + (zaltazo.Global.PLAY_AREA_WIDTH / 2), Main.gameHeight / 4, zaltazo.Level.player));
                }
                zaltazo.Global.COMBOMULTIPLIER = 4;
                // Only tier 4 plays the shine animation; every lower tier sets it back to normal.
                currentAnim = "shine";
            }


            #region meter width
            //width of meter
            if (zaltazo.Global.COMBO < 1)
            {
                // The clamp runs after the tier is chosen, so a COMBO of 0 or -1 left by Remove
                // still counts as tier 1 this frame and reads as 1 from the next; meterWidth is
                // not recomputed on this frame.
                zaltazo.Global.COMBO = 1;
            }
            else if (zaltazo.Global.COMBO < pwrLvl4)
            {
                // Each tier maps its own COMBO range onto about 126 pixels. Tier 1: COMBO 10 gives
                // 10 * 4 - 2 = 38, and COMBO 32 gives 126.
                if (zaltazo.Global.COMBOMULTIPLIER == 1)
                {
                    meterWidth = (int)((Math.Floor(zaltazo.Global.COMBO) * 4)-2);
                }
                else if (zaltazo.Global.COMBOMULTIPLIER == 2)
                {
                    // Tier 2 counts from pwrLvl1: COMBO 80 gives (80 - 32) * 2.62 = 125.76,
                    // truncated to 125.
                    meterWidth = (int)((Math.Floor(zaltazo.Global.COMBO - pwrLvl1)) * 2.62f);
                }
                else if (zaltazo.Global.COMBOMULTIPLIER == 3)
                {
                    // Tier 3 counts from pwrLvl2: COMBO 125 gives 45 * 2.82 = 126.9, truncated to
                    // 126. Tier 4 has no case here, so meterWidth keeps its last value.
                    meterWidth = (int)((Math.Floor(zaltazo.Global.COMBO - pwrLvl2)) * 2.82f);
                }
            }
            else
            {
                spriteWidth = 160;
            }
            #endregion

            #region meter animation
            // In TREASURE, READY and TUTORIAL the bar slides toward 128 pixels above its resting
            // y; in PLAY it returns at twice that rate. Other states leave y where it is.
            if(zaltazo.Global.GAMESTATE == "TREASURE")
            {
                // A lerp factor of rate times frame time is an exponential ease: each frame covers
                // that fraction of the remaining distance, e.g. 3 * 1/60 = 5% at 60 frames per
                // second.
                y = MathHelper.Lerp(y, startPos.Y - 128f, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            if (zaltazo.Global.GAMESTATE == "READY" || zaltazo.Global.GAMESTATE == "TUTORIAL")
            {
                y = MathHelper.Lerp(y, startPos.Y - 128f, 3f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            else if (zaltazo.Global.GAMESTATE == "PLAY")
            {
                y = MathHelper.Lerp(y, startPos.Y, 6f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            

            // The eased width approaches meterWidth at a rate of 2 per second, and spriteWidth is
            // truncated from it.
            meterWidthTween = MathHelper.Lerp(meterWidthTween, meterWidth, 2f * (float)gameTime.ElapsedGameTime.TotalSeconds);
            spriteWidth = (int)meterWidthTween;

            // Truncation yields 0 while the eased width is below 1; it is raised to 1.
            if (spriteWidth == 0)
            {
                spriteWidth = 1;
            }
            #endregion

            base.Heartbeat(gameTime);
        }

        /// <summary>
        /// Nothing is drawn during READY, though Heartbeat keeps moving the bar. Otherwise the fill
        /// comes from base.Draw, then the tip, then the back strip; the strip is cut to meterWidth
        /// rather than the eased width, so it jumps to the target while the fill catches up, at a
        /// layer one hundred-thousandth above the bar's.
        /// </summary>
        public override void Draw()
        {
            if (zaltazo.Global.GAMESTATE != "READY")
            {
                base.Draw();

                // The tip is placed at the eased width so it stays on the end of the fill, at a
                // layer one millionth below the bar's.
                if (spriteWidth < 34)
                {
                    DrawSprite(tipSmall, (int)x + (int)meterWidthTween, (int)y,
                                         1f, 0.0f, 1f, layer - 0.000001f,
                                         1f, 1f, 1f);
                }
                else
                {
                    DrawSprite(tip, (int)x + (int)meterWidthTween, (int)y,
                                         1f, 0.0f, 1f, layer - 0.000001f,
                                         1f, 1f, 1f);
                }

                //back
                zaltazo.SPPGraphics.Draw(meterBack, new Vector2((float)((int)position.X + (int)spriteOffset.X), (float)((int)position.Y + (int)spriteOffset.Y)), new Rectangle?(new Rectangle((int)SpriteBoxOffset.X, (int)SpriteBoxOffset.Y, (int)meterWidth, meterBack.Height)), new Color(this.r, this.g, this.b), this.spriteRotation, new Vector2(this.origin.X + this.spriteOrigin.X, this.origin.Y + this.spriteOrigin.Y), new Vector2(this.scaleXY.X * this.scale, this.scaleXY.Y * this.scale), this.spriteEffect, this.layer + 0.00001f);
            }
        }
    }
}
