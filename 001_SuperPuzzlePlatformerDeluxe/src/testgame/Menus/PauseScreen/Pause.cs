/*
 * Dims the screen behind the pause menu with a translucent HUD overlay and reacts to entering and
 * leaving the PAUSED game state. The constructor adds the PauseMenu to the level. Each Heartbeat
 * compares Global.GAMESTATE with the overlay's own visible flag, so the pause or resume sound and
 * the music volume change fire once per transition rather than every tick.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Levels;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PauseScreen
{
    class Pause : Thing
    {
        public Pause() : base( 0, 0 )
        {
            sprite = Main.content.Load<Texture2D>("Menus/PauseMenu/BackgroundOverlay");
            camera = Global.CAMERAHUD;

            scale = 1f;

            Main.level.addThing(new PauseMenu());

            spriteAlpha = 0.64f;

            // Starting hidden means the first Heartbeat outside PAUSED sees no change, so no
            // resume sound plays when the level starts.
            visible = false;

            SFXpause = Main.content.Load<SoundEffect>("audio/pause");
            SFXunpause = Main.content.Load<SoundEffect>("audio/resume");
        }

        public override void Init()
        {
            base.Init();

            layer = 0f;
        }
        
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
        }

        SoundEffect SFXpause;
        SoundEffect SFXunpause;

        int counter;

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if(Global.GAMESTATE == "PAUSED")
            {
                // Still hidden here means the game entered PAUSED on this tick, which is the only
                // time the pause sound plays and the music modifier drops to 0.4.
                if (!visible)
                {
                    SFXpause.Play(Global.sfxVolume * 0.65f, 0, 0);
                    Main.musicManager.AdjustVolumeMod( 0.4f );
                }
                visible = true;
            }
            else
            {
                // Mirror of the pause branch: still visible means the game left PAUSED on this
                // tick, so the resume sound plays and the music modifier returns to 1 just once.
                if ( visible )
                {
                    SFXunpause.Play(Global.sfxVolume * 0.65f, 0, 0);
                    Main.musicManager.AdjustVolumeMod( 1f );
                }
                visible = false;
            }
        }

        public override void Draw()
        {
            base.Draw();

            if ( visible )
            {
                // Three more copies of the overlay are drawn one texture width to the right, one
                // height down and diagonally, so the dimming covers a two-by-two block of tiles
                // starting at x, y.
                DrawSprite(sprite, (int)x + sprite.Width, (int)y, spriteAlpha, spriteRotation, scale, layer, (float)r, (float)g, (float)b);
                DrawSprite(sprite, (int)x, (int)y + sprite.Height, spriteAlpha, spriteRotation, scale, layer, (float)r, (float)g, (float)b);
                DrawSprite(sprite, (int)x + sprite.Width, (int)y + sprite.Height, spriteAlpha, spriteRotation, scale, layer, (float)r, (float)g, (float)b);
            }
        }
    }
}
