/*
 * Draws a rotating ornament that follows another Thing on the menu camera, and shows it only while
 * Global.GlitchLevelUnlocked is true. Heartbeat advances two angle accumulators in degrees from
 * elapsed time and refreshes visibility. Draw re-anchors the object to the followed Thing every
 * frame and stamps the same sprite eight times around a full turn, in four rings that each have
 * their own tint, opacity, spin rate, scale and depth.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SPPDMonoWindows.testgame.Menus.LevelSelect
{
    class GlitchLevelSelect : Thing
    {
        /// <summary>
        /// Angle in degrees that grows by 90 per second; Draw multiplies it per ring (0.9, 1.4,
        /// 1.7), so a ring using 1.4 turns 126 degrees per second.
        /// </summary>
        float wave;
        float wave2;
        /// <summary>
        /// Sines of wave and wave2 converted to radians and scaled to the range -4..4, recomputed
        /// on every Heartbeat.
        /// </summary>
        float sin, sin2;

        Color mainColor = new Color(25, 24, 38);
        Color mainColor2 = new Color(15, 6, 17);

        Color centerColor = new Color(160, 44, 226);
        Color centerColor2 = new Color(226, 44, 224);

        Texture2D sprite2;

        /// <summary>
        /// The Thing whose x and y anchor this ornament each time it is drawn.
        /// </summary>
        Thing levelSelect;

        /// <summary>
        /// Fixed distance from the anchor (38 right, 30 down) where the ring centre sits.
        /// </summary>
        Vector2 offset;

        public GlitchLevelSelect(Thing _levelSelect)
        {
            levelSelect = _levelSelect;

            sprite = Main.content.Load<Texture2D>("Menus/LevelSelect/PortalBit");
            sprite2 = Main.content.Load<Texture2D>("Effects/TransitionSquare");

            offset.X = 38;
            offset.Y = 30;

            camera = Global.CAMERAMENU;

            layer = 0.4f;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Scaling by elapsed seconds keeps the spin independent of frame rate; at 60 fps each
            // tick adds 1.5 degrees to wave and about 2.67 to wave2.
            wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 90;
            wave2 += (float)gameTime.ElapsedGameTime.TotalSeconds * 160;

            // The constant is pi/180, turning degrees into radians before Math.Sin.
            sin = (float)(Math.Sin(wave * 0.01745329251994329500) * 4);
            sin2 = (float)(Math.Sin(wave2 * 0.01745329251994329500) * 4);

            // Re-read on every tick so the ornament appears as soon as the flag is set, without
            // rebuilding the menu.
            visible = Global.GlitchLevelUnlocked;
        }

        public override void Draw()
        {
            if (visible)
            {
                // Following the anchor at draw time keeps the ornament attached while the level
                // select slides in and out.
                x = levelSelect.x + offset.X;
                y = levelSelect.y + offset.Y;
                
                // Eight copies at i*45 degrees cover the full 360; because each copy adds the same
                // wave term, a whole ring rotates as one.
                for (int i = 0; i < 8; i++)
                {
                    // Each ring uses its own depth (layer -0.015, 0, -0.01, +0.01) so their
                    // stacking does not depend on call order, and all rotate about pixel (24, 24)
                    // of the sprite.
                    SPPGraphics.Draw(sprite,
                                      position + new Vector2(0, 0),
                                      new Rectangle(0, 0, sprite.Width, sprite.Height),
                                      mainColor2 * 0.4f, MathHelper.ToRadians((i * 45) + wave * 1.4f), new Vector2(24, 24), 0.6f,
                                      SpriteEffects.None, layer - 0.015f);

                    SPPGraphics.Draw(sprite,
                                      position + new Vector2(0, 0),
                                      new Rectangle(0, 0, sprite.Width, sprite.Height),
                                      mainColor * 0.7f, MathHelper.ToRadians((i * 45) + wave * 0.9f), new Vector2(24, 24), 1,
                                      SpriteEffects.None, layer);

                    // The 22 and 30 degree start offsets stagger these two rings against the first
                    // two, so their copies fall between the others.
                    SPPGraphics.Draw(sprite,
                                      position + new Vector2(0, 0),
                                      new Rectangle(0, 0, sprite.Width, sprite.Height),
                                      centerColor * 0.6f, MathHelper.ToRadians(22 + (i * 45) + wave * 0.9f), new Vector2(24, 24), 1,
                                      SpriteEffects.None, layer - 0.01f);

                    SPPGraphics.Draw(sprite,
                                      position + new Vector2(0, 0),
                                      new Rectangle(0, 0, sprite.Width, sprite.Height),
                                      centerColor2 * 0.5f, MathHelper.ToRadians(30 + (i * 45) + wave * 1.7f), new Vector2(24, 24), 1.2f,
                                      SpriteEffects.None, layer + 0.01f);
                }
            }
        }
    }
}
