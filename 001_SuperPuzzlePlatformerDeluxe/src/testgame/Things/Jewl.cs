/*
 * Jewel collectable that, once collected, follows a point above the player while growing toward
 * double scale, then removes itself when killTime runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;

using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using System.Timers;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using Nuclex.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    class Jewl : Collectable
    {

        public Jewl(float _x, float _y)
            : base(_x, _y)
        {       
            sprite = Main.content.Load<Texture2D>("Jewl");
            width = 16;
            height = 16;
            spriteWidth = width;
            spriteHeight = height;
            weight = 0.1f;
            // Counted down in seconds of game time in Heartbeat, so 12 means 12 seconds after
            // collection.
            killTime = 12;

            bounceAmount = 0.85f;

            speed = 3;
            layer = 0.192f;
        }

        public override void Init()
        {
            base.Init();
            isjewl = true;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            // Outside play, or while the player is not alive, both the countdown and the growth
            // pause.
            if (Global.GAMESTATE == "PLAY" && Global.PLAYERSTATE == "ALIVE")
            {
                if (collected)
                {
                    // Recomputed every update so it tracks the player: 16 px left of and 40 px
                    // above the player's position.
                    destination = new Vector2((int)(player.x - 16), (int)(player.y - 32 - 8));
                    
                    // At 60 fps, each update closes a sixth of the gap to scale 2.
                    scale = MathHelper.Lerp(scale,2 ,10 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    killTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (killTime <= 0)
                    {
                        Kill();
                    }
                }                                 
            }
            
            base.Heartbeat(gameTime);
        }

        public override void Kill()
        {
            base.Kill();      
        }

      
    }
}
