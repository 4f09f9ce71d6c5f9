#define two

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using SuperPuzzlePlatformerDeluxe.testgame.Menus;
#if android
using Microsoft.Xna.Framework.Input.Touch;
#endif
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class WIN : Thing
    {
        float timer = 1.5f;
        bool once;
        SoundEffect sfx; 
        float amplitude = 4;
        float shake = 50;

        public WIN (int player) : base()
        {
            sprite = Main.content.Load<Texture2D>("Effects/WIN");
            camera = Global.CAMERAHUD;
            spriteWidth = 86; spriteHeight = 48;
            width = 86; height = 48;
            AddAnimation("READY", 45, 0, 1, 2, 1, 2, 3, 2, 3);
            AddAnimation("DISSAPEAR", 30, 3, 1, 0, 1, 0);
            position.X = Main.gameWidth/4;
            position.Y = Main.gameHeight / 4;
            origin.X = (sprite.Width / 2);
            origin.Y = (spriteHeight / 2) + 10;
            currentAnim = "READY";
            scaleXY.Y = 0.01f;
            scaleXY.X = 100f;
            isAnimated = false;
            if (player == 1)
            {
                position.X -= (Global.PLAY_AREA_WIDTH / 2 + 34) - 18;
                Multiplayer.Multiplayer.player1Wins++;
                Multiplayer.Multiplayer.winner = 1;
            }
            else if (player == 2)
            {
                position.X += (Global.PLAY_AREA_WIDTH / 2 + 38) - 22;
                Multiplayer.Multiplayer.player2Wins++;
                Multiplayer.Multiplayer.winner = 2;
            }
            else
            {
                position.X -= 1000;
                Multiplayer.Multiplayer.winner = -1;
            }
            sfx = Main.content.Load<SoundEffect>("audio/win");
        }
        protected override void animationComplete()
        {
            base.animationComplete();
            isAnimated = false;
            animIndex = 7;
        }
        public override void Init()
        {
            base.Init();
            sfx.Play(Global.sfxVolume, 0, 0);
            Main.musicManager.stopMusic();

        }
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PAUSED")
            {
                timer -= 1.5f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1, 4 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                scaleXY.X = MathHelper.Lerp(scaleXY.X, 1, 16 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                if (Global.GAMESTATE != "OVER")
                {
                    Global.GAMESTATE = "OVER";
                }
                if (timer <= 1.2)
                {
                    position.Y = MathHelper.Lerp(position.Y, Main.gameHeight / 4, 12 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    visible = true;
                    isAnimated = true;
                }
                else
                {
                    visible = false;
                    isAnimated = false;
                }

                if (timer <= -1.7)
                {
                    Main.level.addThing(new Transition(Global.loadLevel<MultiplayerEndScreen>(), Transition.TransitionType.boxesFromTop));
                    Main.level.removeThing(this);
                }

                if (timer <= -1.1f)
                {
                    if (!once)
                    {
                        once = true;
                        isAnimated = true;
                    }
                    currentAnim = "DISSAPEAR";
                }
            }
        }
        public void squashAndStretch(GameTime gameTime)
        {
            if (Global.SHAKEAMPLITUDE > 0)
            {
                float sin = (float)Math.Sin(shake * Math.PI / 180);

                shake += 50 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                Global.SHAKEAMPLITUDE -= 18 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                scaleXY.Y = 1 + (sin * Global.SHAKEAMPLITUDE) * -91.4f;
                scaleXY.X = 1 + (sin * Global.SHAKEAMPLITUDE) * -91.4f;
            }
        }
    }
}
