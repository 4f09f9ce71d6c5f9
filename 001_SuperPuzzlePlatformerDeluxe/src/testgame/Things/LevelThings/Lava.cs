/*
 * A lava strip along the bottom of the play area that eases its surface toward a target height,
 * emits fire particles and draws as a row of sine-warped slices. Heartbeat picks the target.
 * During wave 5, or while upTimer is positive, the lava rises, shakes the screen, turns this
 * owner's blocks beneath its surface into ash blocks and kills the player with fire. Otherwise it
 * sits lower with a calmer wave. Draw reads wave and amplitude, which Heartbeat updates each
 * frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using System;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Lava:Thing
    {
        /// <summary>
        /// Width in 16 px tiles; 9 tiles give the 144 px strip that Draw fills and that particles
        /// are scattered across.
        /// </summary>
        int lavaWidth = 9;

        float amplitude;
        /// <summary>
        /// Phase in degrees for the surface sine waves; Heartbeat lowers it by one per 1/60 s.
        /// </summary>
        float wave = 90;
        /// <summary>
        /// Draw stretches the solid fill down to this y, so the fill's height is bottom minus the
        /// surface y.
        /// </summary>
        int bottom = 250;

        /// <summary>
        /// Target surface height; Heartbeat overwrites it on every update with the raised or
        /// resting level.
        /// </summary>
        public int lavaLevel = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 21;

        public int yOffset = 0;

        /// <summary>
        /// Seconds of forced rising, counted down in real seconds rather than the 1/60 s units used
        /// for wave.
        /// </summary>
        public float upTimer;

        /// <summary>
        /// Matched against each block's ownerID, so a lava only burns blocks with the same owner.
        /// </summary>
        int id;

        public Lava(int xOffset = 0, int _yOffset = 0, int _id = 0)
            : base(0, 0, null, 0, 0)
        {
            type = "Lava";
            id = _id;

            sprite = Main.content.Load<Texture2D>("Lava");
            layer = 0.199f;
            spriteWidth = 16;
            spriteHeight = 32;
            width = 16;
            height = 32;

            yOffset = _yOffset;
            // Starts one and a half tiles left of the play area, shifted by xOffset.
            position.X = Global.PLAY_AREA_OFFSET_X - (Global.TILE_WIDTH * 1.5f) + xOffset;
            position.Y = lavaLevel;
            AddAnimation("Pwr1", 10, new int[] { 0, 1, 2 });
        }
        public override void Heartbeat(GameTime gameTime) {
            wave -= 1.0f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
            

            base.Heartbeat(gameTime);
        
            // Moves toward lavaLevel at 0.05 px per 1/60 s, which is 3 px/s.
            position.Y = (y + 0.5f < lavaLevel) ? y + 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f : y - 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;

            // Raised state: the target goes from 18 to 37 px above the play area bottom (plus
            // yOffset). That 19 px climb takes the 3 px/s easing about 6.3 s.
            if (Global.CURRENT_WAVE == 5 || upTimer > 0)
            {
                if (upTimer > 0)
                    upTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                lavaLevel = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 37+yOffset;
                amplitude = 2.5f;

                // Adds 0.4 per update only while under 1.5, so the shake settles between 1.5 and
                // 1.9.
                if (Global.SHAKEAMPLITUDE < 1.5f)
                    Global.SHAKEAMPLITUDE += 0.4f;
   

                foreach (Thing block in Main.level.Things["Block"])
                {
                    // Converts blocks more than 18 px below the lava's y that carry this lava's
                    // id; the ash block keeps the block's position and owner.
                    if (block.type == "Block" && tag != "AshBlock" && block.y > y + 18 && ((Block)block).ownerID == id)
                    {
                        float blockX = block.x;
                        float blockY = block.y;
                        Main.level.removeThing(block);
                        Main.level.addThing(new AshBlock((int)blockX, (int)blockY, id));
                    }
                }

                // The player counts as submerged once more than 10 px below the lava's y; only a
                // living player is set on fire and killed.
                if (Level.player.y > y + 10 && Level.player.playerState == "ALIVE")
                {
                    Level.player.onFire = true;
                    Level.player.Dying();
                }
            }
                
            else
            {
                lavaLevel = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - 18+yOffset;
                amplitude = 1.2f;

            }

        }
        public override void FixedUpdate(GameTime gameTime)
        {
            
            base.FixedUpdate(gameTime);

            // Random horizontal offset across the 144 px strip, from AC.RandomInt(spriteWidth *
            // lavaWidth).
            int particleOffsetX = AC.RandomInt(spriteWidth*lavaWidth);

            // One fire particle per fixed update, 24 px below the surface.
            Main.level.addThing(new FireParticle(x + particleOffsetX, y + 24, 180f, 4, 0, 1.5f,0.2f));
        }
        public override void Draw()
        {
            if (visible)
            {
                // 72 slices placed 2 px apart; each 16 px frame is scaled to 1/8 width, so
                // together they cover 144 px.
                for (int i = 0; i < lavaWidth * 8; i++)
                {
                    // .0174532925 converts degrees to radians. Each slice shifts the slow wave by
                    // 28 degrees, giving a swell of up to 1 px.
                    float sinCy = (float)Math.Sin((double)(wave + (i + 1) * 28) * .0174532925);
                    // A second wave with double phase speed and 10 degrees per slice, scaled by
                    // amplitude (1.2 resting, 2.5 raised).
                    float sinPy = (float)(Math.Sin((double)(wave * 2 + (i + 1) * 10) * .0174532925) * amplitude);

                    // Frame comes from spriteIndex offset by width (16), wrapped into three
                    // frames; spriteIndex 0 gives frame 1.
                    int frameIndex = (spriteIndex + width) % 3;

                    // Row and column of that frame, from how many frames fit across the sheet.
                    int sheetColumns = sprite.Width / spriteWidth;
                    int spriteRow = frameIndex / sheetColumns;
                    int spriteColumn =  frameIndex - spriteRow * sheetColumns;

                    spriteBox = new Rectangle(spriteColumn * spriteWidth, spriteRow * spriteHeight, spriteWidth, spriteHeight);

                    SPPGraphics.Draw(sprite, new Vector2((int)position.X + (int)spriteOffset.X + i * 2, (int)position.Y +(int)spriteOffset.Y + sinCy+sinPy), new Rectangle?(spriteBox), new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale/8, scaleXY.Y * scale), spriteEffect, layer);
                }

                // A single texel at (0, 32), stretched 144 px wide and down to bottom, forms the
                // solid body under the surface slices.
                Rectangle lavaBack = new Rectangle(0, 32, 1, 1);
                // Layer is 0.00001 above the slices so the two never share a depth value.
                SPPGraphics.Draw(sprite, new Vector2((int)position.X + (int)spriteOffset.X*16, (int)position.Y + (int)spriteOffset.Y + 20), new Rectangle?(lavaBack), new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale * lavaWidth * 16, scaleXY.Y * scale*(bottom-position.Y)), spriteEffect, layer+0.00001f);
            }
        }
    }
}
