/*
 * Draws player one's combo meter on the HUD camera and keeps the shared combo multiplier in step
 * with the combo count held in Multiplayer. Each Heartbeat in the PLAY state maps PLAYER_ONE_COMBO
 * to a multiplier from 1 to 4 using the pwrLvl thresholds, spawns a LevelUp or LevelDown effect
 * when the multiplier changes, and derives a target bar width that the drawn width eases toward.
 * The static Remove knocks the combo back to the lower edge of its band and scatters coin effects,
 * or kills player one when the combo is exactly 1. Init adds the number display beside the meter,
 * and the meter slides up during READY and back down in PLAY.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;

    using System;

    using SuperPuzzlePlatformerDeluxe.zaltazo;
    using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
    using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

    class ComboMeterPlayerOne : Thing
    {

        /// <summary>
        /// Target bar width in pixels, computed from the combo; meterWidthTween trails it, so
        /// changes animate instead of jumping.
        /// </summary>
        private float meterWidth;
        private float meterWidthTween;

        /// <summary>
        /// Band edges. A combo up to 32 gives multiplier 1, up to 80 gives 2, up to 125 gives 3,
        /// and above 125 gives 4; at 160 or more the width stops being recalculated.
        /// </summary>
        private int pwrLvl1 = 32;
        private int pwrLvl2 = 80;
        private int pwrLvl3 = 125;
        private int pwrLvl4 = 160;

        /// <summary>
        /// Resting position; the vertical easing in Heartbeat and the settled check in Draw both
        /// measure against it.
        /// </summary>
        private Vector2 startPos;

        /// <summary>
        /// Frame image drawn around the bar in every Draw call, loaded per instance when the object
        /// is created.
        /// </summary>
        private Texture2D p1Hud = Main.content.Load<Texture2D>("HUDs/P1combo");
        public ComboMeterPlayerOne(int _x, int _y)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("ComboMeter");

            position.X = _x;
            position.Y = _y;

            spriteWidth = 32;
            spriteHeight = 8;

            AddAnimation("shine", 24, 0, 1, 2, 3);
            AddAnimation("normal", 0, 0);

            isAnimated = true;
            currentAnim = "normal";
            layer = 0.0001f;

            camera = Global.CAMERAHUD;

            // Captured after the position is set, so it holds the constructor's coordinates.
            startPos = new Vector2(x, y);

        }

        public override void Init()
        {
            base.Init();

            // The number display is placed 9 pixels left of and 4 pixels above the meter.
            Main.level.addThing(new ComboNumberPlayerOne((int)x - 9, (int)y - 4));
        }

        /// <summary>
        /// Only changes the shared combo and adds effects; the meter picks up the new value on its
        /// next Heartbeat.
        /// </summary>
        public static void Remove()
        {
            // A combo of exactly 1 kills player one. The value -1 then matches none of the bands
            // below, and a later Heartbeat in PLAY raises it back to 1.
            if (Multiplayer.PLAYER_ONE_COMBO == 1) {
                Level.playerOne.Dying();
                Multiplayer.PLAYER_ONE_COMBO = -1;
            }

            // Each band drops the combo to its lower edge and spawns about half the lost amount as
            // coins, staggered by 130 per coin through the third argument. A combo of 10 gives 10
            // / 2 - 1 = 4 coins, and a combo of 2 or 3 gives none.
            if (Multiplayer.PLAYER_ONE_COMBO > 0 && Multiplayer.PLAYER_ONE_COMBO <= 32) {
                for (var i = 0; i < Multiplayer.PLAYER_ONE_COMBO / 2 - 1; i++) {
                    Main.level.addThing(new HitCoinEffect(
                                                Level.playerOne.x,
                                                Level.playerOne.y,
                                                i * 130,
                                                0,
                                                SPPSpriteEffect.Animation.oneshot,
                                                SPPSpriteEffect.AnimationCurve.none,
                                                SPPSpriteEffect.AnimationEffect.none,
                                                SPPSpriteEffect.Effects.none));
                }

                Multiplayer.PLAYER_ONE_COMBO = 0;
            } else if (Multiplayer.PLAYER_ONE_COMBO > 32 && Multiplayer.PLAYER_ONE_COMBO <= 80) {
                // For a combo of 50 this loop runs (50 - 32) / 2 - 1 = 8 times, and the combo then
                // becomes 32.
                for (var i = 0; i < (Multiplayer.PLAYER_ONE_COMBO - 32) / 2 - 1; i++) {
                    Main.level.addThing(new HitCoinEffect(
                                                Level.playerOne.x,
                                                Level.playerOne.y,
                                                i * 130,
                                                0,
                                                SPPSpriteEffect.Animation.oneshot,
                                                SPPSpriteEffect.AnimationCurve.none,
                                                SPPSpriteEffect.AnimationEffect.none,
                                                SPPSpriteEffect.Effects.none));
                }

                Multiplayer.PLAYER_ONE_COMBO = 32;
            } else if (Multiplayer.PLAYER_ONE_COMBO > 80 && Multiplayer.PLAYER_ONE_COMBO <= 125) {
                for (var i = 0; i < (Multiplayer.PLAYER_ONE_COMBO - 80) / 2 - 1; i++) {
                    Main.level.addThing(new HitCoinEffect(
                                                Level.playerOne.x,
                                                Level.playerOne.y,
                                                i * 130,
                                                0,
                                                SPPSpriteEffect.Animation.oneshot,
                                                SPPSpriteEffect.AnimationCurve.none,
                                                SPPSpriteEffect.AnimationEffect.none,
                                                SPPSpriteEffect.Effects.none));
                }

                Multiplayer.PLAYER_ONE_COMBO = 80;
            } else if (Multiplayer.PLAYER_ONE_COMBO > 125) {

                // This band counts from 124, so a combo of 160 yields (160 - 124) / 2 - 1 = 17
                // coins before dropping to 125.
                for (var i = 0; i < (Multiplayer.PLAYER_ONE_COMBO - 124) / 2 - 1; i++)
                {
                    Main.level.addThing(new HitCoinEffect(
                                                Level.playerOne.x,
                                                Level.playerOne.y,
                                                i * 130,
                                                0,
                                                SPPSpriteEffect.Animation.oneshot,
                                                SPPSpriteEffect.AnimationCurve.none,
                                                SPPSpriteEffect.AnimationEffect.none,
                                                SPPSpriteEffect.Effects.none));
                }

                Multiplayer.PLAYER_ONE_COMBO = 125;

            }
        }
        /// <summary>
        /// Copies of the width and position, refreshed every PLAY frame, so code without a
        /// reference to the meter can read them.
        /// </summary>
        public static float staticMeterWidth;
        public static Vector2 staticPosition;
        public override void Heartbeat(GameTime gameTime)
        {
            
            if (Global.GAMESTATE == "PLAY")
            {
                staticMeterWidth = meterWidth;
                staticPosition = position;
                // The first matching band wins. Comparing the stored multiplier with the band's
                // value decides between an up and a down indicator, so one appears only on the
                // frame the band changes.
                if (Multiplayer.PLAYER_ONE_COMBO <= pwrLvl1)
                {
                    if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER > 1)
                    {
                        // The indicator is centred on player one's play area, shifted left by one
                        // tile, a quarter of the way down the screen.
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    }
                    Multiplayer.PLAYER_ONE_COMBOMULTIPLIER = 1;
                    currentAnim = "normal";
                } else if (Multiplayer.PLAYER_ONE_COMBO <= pwrLvl2) {
                    if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER < 2) {
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    } else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER > 2) {
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    }

                    Multiplayer.PLAYER_ONE_COMBOMULTIPLIER = 2;
                    currentAnim = "normal";
                } else if (Multiplayer.PLAYER_ONE_COMBO <= pwrLvl3) {

                    if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER < 3) {
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    } else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER > 3) {
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    }

                    Multiplayer.PLAYER_ONE_COMBOMULTIPLIER = 3;
                    currentAnim = "normal";
                } else if (Multiplayer.PLAYER_ONE_COMBO > pwrLvl3) {
                    if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER < 4)
                    {
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    }
                    else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER > 4)
                    {
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_1_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_1_WIDTH / 2, Main.gameHeight / 4, Level.playerOne));
                    }

                    Multiplayer.PLAYER_ONE_COMBOMULTIPLIER = 4;
                    currentAnim = "shine";
                }

                // A combo below 1, such as the 0 or -1 left by Remove, is lifted to 1, and the
                // width keeps its previous value for this frame.
                if (Multiplayer.PLAYER_ONE_COMBO < 1)
                {
                    Multiplayer.PLAYER_ONE_COMBO = 1;
                }
                else if (Multiplayer.PLAYER_ONE_COMBO < pwrLvl4)
                {
                    // Width restarts from the band's lower edge. Combo 32 at multiplier 1 gives 32
                    // * 4 - 2 = 126. Combo 80 at multiplier 2 gives 48 * 2.62 = 125.76, truncated
                    // to 125. Combo 125 at multiplier 3 gives 45 * 2.82 = 126.9, truncated to 126.
                    if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 1)
                    {
                        meterWidth = (int) Math.Floor((double) Multiplayer.PLAYER_ONE_COMBO) * 4 - 2;
                    } else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 2) {
                        meterWidth = (int)(Math.Floor((double)(Multiplayer.PLAYER_ONE_COMBO - pwrLvl1)) * 2.62f);
                    } else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 3) {
                        meterWidth = (int)(Math.Floor((double)(Multiplayer.PLAYER_ONE_COMBO - pwrLvl2)) * 2.82f);
                    } else if (Multiplayer.PLAYER_ONE_COMBOMULTIPLIER == 4) {
                        // Multiplier 4 still measures from pwrLvl2, so combo 150 gives 70 * 2.82 =
                        // 197.4, cut to 197 and later limited to the texture width.
                        meterWidth = (int)(Math.Floor((double)(Multiplayer.PLAYER_ONE_COMBO - pwrLvl2)) * 2.82f);
                        spriteWidth = 160;
                        spriteHeight = 8;
                    }
                } else {
                    // At 160 or more, meterWidth keeps its last value and the bar only shines.
                    spriteWidth = 160;
                    spriteHeight = 8;
                    currentAnim = "shine";
                }
            }

            // Runs in every state. Each frame closes a 2 * elapsed-seconds share of the gap, about
            // one thirtieth at 60 frames per second.
            meterWidthTween = MathHelper.Lerp(meterWidthTween, meterWidth, 2f * (float) gameTime.ElapsedGameTime.TotalSeconds);

            // Replaces any spriteWidth set above, so the drawn width always follows the eased
            // value.
            spriteWidth = (int)meterWidthTween;

            // The drawn width is held between 1 and the ComboMeter texture's width.
            if (spriteWidth == 0)
            {
                spriteWidth = 1;
            }

            if (spriteWidth > sprite.Width )
            {
                spriteWidth = sprite.Width;
            }

            // During READY the meter eases toward a point 128 pixels above its resting spot; in
            // PLAY it returns at a faster rate.
            if (Global.GAMESTATE == "READY")
            {
                y = MathHelper.Lerp(y, startPos.Y - 128, 3f * (float) gameTime.ElapsedGameTime.TotalSeconds);
            }
            else if (Global.GAMESTATE == "PLAY")
            {
                y = MathHelper.Lerp(y, startPos.Y, 5.5f * (float) gameTime.ElapsedGameTime.TotalSeconds);
               
            }

            base.Heartbeat(gameTime);

        }

        public override void Draw()
        {
            // The bar is drawn only once the meter is within 2 pixels of its resting height, so it
            // stays hidden while sliding; the frame below is drawn regardless.
            if (Math.Abs(y - startPos.Y) < 2)
            {
                base.Draw();
            }

            // The frame is drawn 7 pixels left of and 4 pixels above the meter, on a layer 0.001
            // above the bar's.
            DrawSprite(
               p1Hud,
               (int) x - 7, 
               (int) y - 4,
               spriteAlpha,
               spriteRotation,
               scale,
               layer + 0.001f, 1f, 1f, 1f);
      
        }

    }
}
