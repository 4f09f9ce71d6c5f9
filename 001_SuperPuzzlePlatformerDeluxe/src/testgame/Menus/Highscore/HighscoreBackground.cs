/*
 * Animated backdrop for the high-score menu. Two rows of skull sprites drift right at different
 * speeds and wrap back to x = 0, with a sine bob on each. A full-width tinted square pulses in
 * colour from the same two sine waves, scan-line tiles overlay the scene, and top and bottom
 * border strips scroll in opposite directions. Heartbeat advances all time-based state using
 * elapsed seconds, and Draw only reads that state, so each frame shows what the latest Heartbeat
 * computed. The border texture is picked once, in the constructor, from Global.currentLevel.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    class HighscoreBackground : SuperPuzzlePlatformerDeluxe.zaltazo.Thing
    {
        private Texture2D bg;
        private float wave;
        private float wave2;
        private float sinWave, sinWave2;
        private Texture2D scanLines;
        private Texture2D boarders;
        /// <summary>
        /// Target y that Heartbeat slides toward; with a gameHeight of 720 this is 180 - 120 = 60.
        /// </summary>
        private int destination = ((Main.gameHeight / 4) - 120);
        /// <summary>
        /// Base tint of the background square; Draw offsets each channel by the sine values.
        /// </summary>
        private float R = 0.0745f;
        private float G = 0.0627f;
        private float B = 0.1176f;
        /// <summary>
        /// Each start is pushed 500 px left of its quarter-width anchor; with a gameWidth of 1280
        /// the first skull starts at x = 320 + 32 - 500 = -148.
        /// </summary>
        private Vector2 skull1 = new Vector2((Main.gameWidth / 4) + 32 - 500, (Main.gameHeight / 4) - 48);
        private Vector2 skull2 = new Vector2((Main.gameWidth / 4) + 220 - 500, (Main.gameHeight / 4) + 40);
        private Vector2 skull3 = new Vector2((Main.gameWidth / 4) - 220 - 500, (Main.gameHeight / 4) - 88);
        private Vector2 skull4 = new Vector2((Main.gameWidth / 4) - 110 - 500, (Main.gameHeight / 4) + 24);
        private Vector2 skull5 = new Vector2((Main.gameWidth / 4) - 400 - 500, (Main.gameHeight / 4) - 64);

        /// <summary>
        /// Second skull row, drawn at half scale and lower alpha, moving at 29 px/s instead of 44.
        /// </summary>
        private Vector2 skull1b = new Vector2((Main.gameWidth / 4) + 96 - 500, (Main.gameHeight / 4) - 60);
        private Vector2 skull2b = new Vector2((Main.gameWidth / 4) + 180 - 500, (Main.gameHeight / 4) + 16);
        private Vector2 skull3b = new Vector2((Main.gameWidth / 4) - 130 - 500, (Main.gameHeight / 4) - 72);
        private Vector2 skull4b = new Vector2((Main.gameWidth / 4) - 200 - 500, (Main.gameHeight / 4) + 48);
        private Vector2 skull5b = new Vector2((Main.gameWidth / 4) - 300 - 500, (Main.gameHeight / 4) - 32);

        /// <summary>
        /// Horizontal scroll of the border strips, a sawtooth from 0 to just over 32.
        /// </summary>
        private float boarderOffset;
        /// <summary>
        /// Vertical shift of the border strips, derived each frame from the menu camera's vertical
        /// scale.
        /// </summary>
        private float boarderOffsetY;

        private Vector3 color;

        public HighscoreBackground(): base()
        {
            this.camera = Global.CAMERABACKGROUND;
            this.sprite = Main.content.Load<Texture2D>("Menus/HighScore/BigSkull");
            this.bg = Main.content.Load<Texture2D>("Effects/WhiteSquare");
            this.scanLines = Main.content.Load<Texture2D>("Menus/PauseMenu/BackgroundOverlay");
            this.position.X = (Main.gameWidth / 4) - 118;
            this.position.Y = -200;
            this.scale = 4;
            this.layer = 0.5f;
            // Levels 1 and 7, and any other value, use the same Purple2 strip.
            switch (Global.currentLevel)
            {
                case 1:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/Purple2");
                    break;
                case 2:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/PurpleForest");
                    break;
                case 3:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/PurpleRuthless");
                    break;
                case 4:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/PurpleCookin");
                    break;
                case 5:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/PurpleIce");
                    break;
                case 6:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/PurpleMania");
                    break;
                case 7:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/Purple2");
                    break;
                default:
                    this.boarders = Main.content.Load<Texture2D>("Menus/PreLevel/Purple2");
                    break;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Rises at 16 px per 1/60 s, i.e. 960 px/s, until reaching destination.
            this.y = this.y < destination ? this.y + (16 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60) : this.y;
            // Clamps the overshoot from the last step so y settles exactly on destination.
            if (this.y > destination)
            {
                this.y = destination;
            }
            // Scrolls at 20 px/s and resets once past 32, so one cycle takes about 1.6 s.
            this.boarderOffset = this.boarderOffset + (((float)gameTime.ElapsedGameTime.TotalSeconds) * 20);
            if (this.boarderOffset > 32)
            {
                this.boarderOffset = 0;
            }
            // The sine uses the phase from before this frame's increment, and wave is treated as
            // degrees, giving a ±0.1 output with a 3.6 s period (wave2: 7.2 s); wave and wave2
            // grow without bound.
            this.sinWave = ((float)System.Math.Sin(this.wave * System.Math.PI / 180)) / 10;
            this.sinWave2 = ((float)System.Math.Sin(this.wave2 * System.Math.PI / 180)) / 10;
            this.wave += (float)gameTime.ElapsedGameTime.TotalSeconds * 100;
            this.wave2 += (float)gameTime.ElapsedGameTime.TotalSeconds * 50;

            // A skull past gameWidth - 32 snaps to x = 0 rather than back to its start, so after
            // its first wrap it re-enters from the left edge.
            this.skull1.X = this.skull1.X > Main.gameWidth - 32 ? 0 :this.skull1.X + (44 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull2.X = this.skull2.X > Main.gameWidth - 32 ? 0 :this.skull2.X + (44 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull3.X = this.skull3.X > Main.gameWidth - 32 ? 0 :this.skull3.X + (44 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull4.X = this.skull4.X > Main.gameWidth - 32 ? 0 :this.skull4.X + (44 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull5.X = this.skull5.X > Main.gameWidth - 32 ? 0 :this.skull5.X + (44 * ((float)gameTime.ElapsedGameTime.TotalSeconds));

            this.skull1b.X = this.skull1b.X > Main.gameWidth - 32 ? 0 : this.skull1b.X + (29 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull2b.X = this.skull2b.X > Main.gameWidth - 32 ? 0 : this.skull2b.X + (29 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull3b.X = this.skull3b.X > Main.gameWidth - 32 ? 0 : this.skull3b.X + (29 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull4b.X = this.skull4b.X > Main.gameWidth - 32 ? 0 : this.skull4b.X + (29 * ((float)gameTime.ElapsedGameTime.TotalSeconds));
            this.skull5b.X = this.skull5b.X > Main.gameWidth - 32 ? 0 : this.skull5b.X + (29 * ((float)gameTime.ElapsedGameTime.TotalSeconds));

            // At ScaleY 1.1 this gives -14 and spriteAlpha = 1 + 0.2 = 1.2; at ScaleY 1 the offset
            // is 0 and alpha is 1.
            this.boarderOffsetY = -(140 * (Main.cameraMenu.ScaleY - 1));
            this.spriteAlpha = 1 + (2f * (Main.cameraMenu.ScaleY - 1));
        }

        public override void Draw()
        {
            this.color = new Vector3(R, G, B);
            // Big skulls use alpha 0.8 × spriteAlpha and scale 1; the bob is sinWave × 72 = ±7.2,
            // truncated to ±7 px.
            this.DrawSprite(this.sprite, ((int)this.skull1.X - 60), ((int)this.skull1.Y) + ((int)(sinWave * 72)), 0.8f * this.spriteAlpha, 0, 1, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull2.X - 60), ((int)this.skull2.Y) - ((int)(sinWave2 * 80)), 0.8f * this.spriteAlpha, 0, 1, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull3.X - 60), ((int)this.skull3.Y) + ((int)(sinWave2 * 72)), 0.8f * this.spriteAlpha, 0, 1, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull4.X - 60), ((int)this.skull4.Y) - ((int)(sinWave * 82)), 0.8f * this.spriteAlpha, 0, 1, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull5.X - 60), ((int)this.skull5.Y) - ((int)(sinWave2 * 96)), 0.8f * this.spriteAlpha, 0, 1, this.layer);

            // Scan-line tiles are laid out in a 2×2 grid at a fixed 0.6 alpha and layer 0,
            // unaffected by spriteAlpha.
            this.DrawSprite(this.scanLines, 0, 0, 0.6f, 0, 1, 0, 1, 1, 1);
            this.DrawSprite(this.scanLines, this.scanLines.Width, 0, 0.6f, 0, 1, 0, 1, 1, 1);
            this.DrawSprite(this.scanLines, 0, this.scanLines.Height, 0.6f, 0, 1, 0, 1, 1, 1);
            this.DrawSprite(this.scanLines, this.scanLines.Width, this.scanLines.Height, 0.6f, 0, 1, 0, 1, 1, 1);

            // Small skulls pair each row position with the opposite wave from the big row, so the
            // two rows bob out of step.
            this.DrawSprite(this.sprite, ((int)this.skull1b.X - 60), ((int)this.skull1b.Y) + ((int)(sinWave2 * 72)), 0.4f * this.spriteAlpha, 0, 0.5f, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull2b.X - 60), ((int)this.skull2b.Y) - ((int)(sinWave * 80)), 0.4f * this.spriteAlpha, 0, 0.5f, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull3b.X - 60), ((int)this.skull3b.Y) + ((int)(sinWave * 72)), 0.4f * this.spriteAlpha, 0, 0.5f, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull4b.X - 60), ((int)this.skull4b.Y) - ((int)(sinWave2 * 82)), 0.4f * this.spriteAlpha, 0, 0.5f, this.layer);
            this.DrawSprite(this.sprite, ((int)this.skull5b.X - 60), ((int)this.skull5b.Y) - ((int)(sinWave2 * 96)), 0.4f * this.spriteAlpha, 0, 0.5f, this.layer);

            // The white square is scaled by gameWidth to span the screen; R and B each swing by
            // ±0.1 and G by ∓0.05 against R.
            this.DrawSprite(this.bg, 0, 0, 0.5f, 0, Main.gameWidth, this.layer + 0.001f, R + sinWave, G - (sinWave / 2), B + sinWave2);

            // At scale 0.5, half the texture width equals one drawn width, so the second copy
            // abuts the first; together they scroll left with boarderOffset.
            this.DrawSprite(this.boarders, -(int)this.boarderOffset, -3 - (int)this.boarderOffsetY, 0.8f * this.spriteAlpha, 0, 0.5f, this.layer - 0.0001f);
            this.DrawSprite(this.boarders, this.boarders.Width / 2 - (int)this.boarderOffset, -3 - (int)this.boarderOffsetY, 0.8f * this.spriteAlpha, 0, 0.5f, this.layer - 0.0001f);
            // The bottom pair starts 64 px left and scrolls right. Its y adds boarderOffsetY while
            // the top pair subtracts it, so at ScaleY 1.1 both strips move 14 px toward the
            // centre.
            this.DrawSprite(this.boarders, (int)this.boarderOffset - 64, Main.gameHeight / 2 - boarders.Height / 2 + 4 + (int)this.boarderOffsetY, 0.8f * this.spriteAlpha, 0, 0.5f, this.layer - 0.0001f);
            this.DrawSprite(this.boarders, this.boarders.Width / 2 - 64 + (int)this.boarderOffset, Main.gameHeight / 2 - boarders.Height / 2 + 4 + (int)this.boarderOffsetY, 0.8f * this.spriteAlpha, 0, 0.5f, this.layer - 0.0001f);

        }
    }
}
