/*
 * Shows player two's combo meter on the HUD, mirrored horizontally. While the game is in PLAY,
 * Heartbeat reads the shared Multiplayer.PLAYER_TWO_COMBO and turns it into a multiplier tier from
 * 1 to 4, spawning LevelUp or LevelDown when the tier changes. It then works out a target bar
 * width and copies the width and position into static fields. On every frame the shown width eases
 * toward that target and the meter slides in or out by game state. The static Remove drops the
 * combo back to the lower edge of its tier, spawning coin effects, or kills player two when the
 * combo is exactly 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    internal class ComboMeterPlayerTwo : Thing
    {
        private Texture2D p2Hud = Main.content.Load<Texture2D>("HUDs/P2combo");

        /// <summary>
        /// meterWidth is the target bar width in pixels. meterWidthTween is the eased width that is
        /// actually drawn.
        /// </summary>
        private float meterWidth;
        private float meterWidthTween;
        /// <summary>
        /// Tier edges: a combo up to 32 gives ×1, up to 80 gives ×2, up to 125 gives ×3, and above
        /// that ×4. Once the combo reaches pwrLvl4 the target width is no longer recalculated.
        /// </summary>
        private int pwrLvl1 = 32;
        private int pwrLvl2 = 80;
        private int pwrLvl3 = 125;
        private int pwrLvl4 = 160;
        private Vector2 startPos;

        /// <summary>
        /// These are copied from the instance on each PLAY frame so other objects can read the
        /// meter without holding a reference to it.
        /// </summary>
        public static float staticMeterWidth;
        public static Vector2 staticPosition;

        public ComboMeterPlayerTwo(int _x, int _y)
        {
            sprite = Main.content.Load<Texture2D>("ComboMeter");
            position.X = _x;
            position.Y = _y;
            spriteWidth = 32;
            spriteHeight = 8;
            AddAnimation("normal", 0, new[] { 0 });
            AddAnimation("shine", 24, new[] { 0, 1, 2, 3 });
            isAnimated = true;
            currentAnim = "normal";
            layer = 0.0001f;
            camera = Global.CAMERAHUD;
            // This is the resting spot. The vertical slide and the draw check both measure against
            // it.
            startPos = new Vector2(x, y);

            scaleXY.X = -1;
        }

        public override void Init()
        {
            base.Init();
            // The combo number sits 7 px left of the meter and 4 px above it.
            Main.level.addThing(new ComboNumberPlayerTwo((int) x - 7, (int) y - 4));
        }

        public static void Remove()
        {
            // A combo of exactly 1 kills player two and sets the combo to -1, which matches none
            // of the later branches. The next PLAY Heartbeat clamps it back to 1.
            if (Multiplayer.PLAYER_TWO_COMBO == 1)
            {
                Level.playerTwo.Dying();
                Multiplayer.PLAYER_TWO_COMBO = -1;
            }
            // Example: a combo of 20 spawns 20/2-1 = 9 coin effects and resets the combo to 0. A
            // combo of 2 or 3 spawns none.
            if (Multiplayer.PLAYER_TWO_COMBO > 0 && Multiplayer.PLAYER_TWO_COMBO <= 32)
            {
                for (int i = 0; i < Multiplayer.PLAYER_TWO_COMBO / 2 - 1; i++)
                {
                    Main.level.addThing(
                        new HitCoinEffect(Level.playerTwo.x, Level.playerTwo.y, i*130, 0, SPPSpriteEffect.Animation.oneshot,
                                          SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none,
                                          SPPSpriteEffect.Effects.none));
                }
                Multiplayer.PLAYER_TWO_COMBO = 0;
            }
            // This is a plain if, but once the branch above has run the combo is 0 and fails this
            // test. Example: a combo of 60 spawns (60-32)/2-1 = 13 coins and drops to 32.
            if (Multiplayer.PLAYER_TWO_COMBO > 32 && Multiplayer.PLAYER_TWO_COMBO <= 80)
            {
                for (int i = 0; i < (Multiplayer.PLAYER_TWO_COMBO - 32) / 2 - 1; i++)
                {
                    Main.level.addThing(
                        new HitCoinEffect(Level.playerTwo.x, Level.playerTwo.y, i*130, 0, SPPSpriteEffect.Animation.oneshot,
                                          SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none,
                                          SPPSpriteEffect.Effects.none));
                }
                Multiplayer.PLAYER_TWO_COMBO = 32;
            }
            else if (Multiplayer.PLAYER_TWO_COMBO > 80 && Multiplayer.PLAYER_TWO_COMBO <= 125)
            {
                // Example: a combo of 100 spawns (100-80)/2-1 = 9 coins and drops to 80.
                for (int i = 0; i < (Multiplayer.PLAYER_TWO_COMBO - 80) / 2 - 1; i++)
                {
                    Main.level.addThing(
                        new HitCoinEffect(Level.playerTwo.x, Level.playerTwo.y, i*130, 0, SPPSpriteEffect.Animation.oneshot,
                                          SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none,
                                          SPPSpriteEffect.Effects.none));
                }
                Multiplayer.PLAYER_TWO_COMBO = 80;
            }
            else if (Multiplayer.PLAYER_TWO_COMBO > 125)
            {
                // Example: a combo of 140 spawns (140-124)/2-1 = 7 coins and drops to 125.
                for (int i = 0; i < (Multiplayer.PLAYER_TWO_COMBO - 124) / 2 - 1; i++)
                {
                    Main.level.addThing(
                        new HitCoinEffect(Level.playerTwo.x, Level.playerTwo.y, i*130, 0, SPPSpriteEffect.Animation.oneshot,
                                          SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none,
                                          SPPSpriteEffect.Effects.none));
                }
                Multiplayer.PLAYER_TWO_COMBO = 125;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            // Tier and width logic runs only in PLAY. The width easing and the slide below run in
            // every state.
            if (Global.GAMESTATE == "PLAY")
            {
                staticMeterWidth = meterWidth;
                staticPosition = position;

                //Check for power ups and downs
                if (Multiplayer.PLAYER_TWO_COMBO <= pwrLvl1)
                {
                    // LevelDown appears only if the multiplier was higher. It is centred over play
                    // area 2, a quarter of the way down the screen.
                    if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER > 1)
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH/2, Main.gameHeight/4, Level.playerTwo));
                    Multiplayer.PLAYER_TWO_COMBOMULTIPLIER = 1;
                    currentAnim = "normal";
                }
                else if (Multiplayer.PLAYER_TWO_COMBO <= pwrLvl2)
                {
                    // The tier banner only appears on an actual change: LevelUp when coming from
                    // below, LevelDown when coming from above.
                    if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER < 2)
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER > 2)
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    Multiplayer.PLAYER_TWO_COMBOMULTIPLIER = 2;
                    currentAnim = "normal";
                }
                else if (Multiplayer.PLAYER_TWO_COMBO <= pwrLvl3)
                {
                    if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER < 3)
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER > 3)
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    Multiplayer.PLAYER_TWO_COMBOMULTIPLIER = 3;
                    currentAnim = "normal";
                }
                else if (Multiplayer.PLAYER_TWO_COMBO > pwrLvl3)
                {
                    if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER < 4)
                        Main.level.addThing(new LevelUp(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER > 4)
                        Main.level.addThing(new LevelDown(Multiplayer.PLAY_AREA_2_OFFSET_X - Global.TILE_WIDTH + Multiplayer.PLAY_AREA_2_WIDTH / 2, Main.gameHeight / 4, Level.playerTwo));
                    Multiplayer.PLAYER_TWO_COMBOMULTIPLIER = 4;
                    // Only the top tier plays the looping shine animation.
                    currentAnim = "shine";
                }

                // A combo below 1 is clamped to 1, and that frame keeps the previous target width.
                if (Multiplayer.PLAYER_TWO_COMBO < 1)
                    Multiplayer.PLAYER_TWO_COMBO = 1;
                else if (Multiplayer.PLAYER_TWO_COMBO < pwrLvl4)
                {
                    if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 1)
                        meterWidth = (int)(Math.Floor(Multiplayer.PLAYER_TWO_COMBO) * 4 - 2);
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 2)
                        meterWidth = (int)(Math.Floor(Multiplayer.PLAYER_TWO_COMBO - pwrLvl1) * 2.62f);
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 3)
                        meterWidth = (int)(Math.Floor(Multiplayer.PLAYER_TWO_COMBO - pwrLvl2) * 2.82f);
                    else if (Multiplayer.PLAYER_TWO_COMBOMULTIPLIER == 4)
                    {
                        // Tier 4 uses the tier 3 formula, still measured from pwrLvl2. A combo of
                        // 150 gives 70*2.82 ≈ 197 px, and the clamp below limits it to the texture
                        // width.
                        meterWidth = (int)(Math.Floor(Multiplayer.PLAYER_TWO_COMBO - pwrLvl2) * 2.82f);
                        spriteWidth = 160;
                        spriteHeight = 8;
                    }
                }
                else
                    spriteWidth = 160;
            }

            //Interpolate meters
            meterWidthTween = MathHelper.Lerp(meterWidthTween, meterWidth, 2f*(float) gameTime.ElapsedGameTime.TotalSeconds);
            spriteWidth = (int)meterWidthTween;

            // This keeps spriteWidth between 1 and the texture width, whatever the target is.
            if (spriteWidth == 0)
                spriteWidth = 1;
            if (spriteWidth > sprite.Width)
                spriteWidth = sprite.Width;

            //Position tweening
            if (Global.GAMESTATE == "READY")
                y = MathHelper.Lerp(y, startPos.Y - 128, 3f*(float) gameTime.ElapsedGameTime.TotalSeconds);
            else if (Global.GAMESTATE == "PLAY")
                y = MathHelper.Lerp(y, startPos.Y, 5.5f*(float) gameTime.ElapsedGameTime.TotalSeconds);


            // The base update runs after the width and position have been set for this frame.
            base.Heartbeat(gameTime);
        }

        public override void Draw()
        {
            if (spriteWidth < 1)
                spriteWidth = 1;

            // The bar is drawn only when it is within 2 px of its resting spot. The P2 frame below
            // is drawn every time.
            if (Math.Abs(y - startPos.Y) < 2)
                base.Draw();

            // The P2 frame is drawn at x+7-140, that is 133 px left of the meter, one small layer
            // step above it.
            DrawSprite((int)x + 7 - 140, (int)y - 4, p2Hud, 1, 0, -1, 1, layer + 0.001f, 1, 1, 1);
        }
    }
}
