/*
 * An afterimage that copies a parent Thing's current sprite, frame, flip and offset at a given
 * point, then fades out. Heartbeat lowers killTime by killRate per second, but only during PLAY,
 * and only while the player is alive unless fadeOnDeath is set; otherwise the copy stays frozen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;

using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class fxBlur : Thing
    {
        private float killTime;
        private float initKillTime;
        private float killRate;
        private float alpha;
        private bool fadeOnDeath;

        public fxBlur(Thing _parent, float _killTime, float _x, float _y, float _killRate = 1f, float _alpha = 0.2f, bool isblue = false, bool _fadeOnDeath = true)
        {
            sprite = _parent.sprite;
            spriteWidth = _parent.spriteWidth;
            spriteHeight = _parent.spriteHeight;
            width = _parent.width;
            height = _parent.height;
            spriteOrigin.X = _parent.spriteOrigin.X;
            spriteOrigin.Y = _parent.spriteOrigin.Y;
            spriteIndex = _parent.spriteIndex;
            isAnimated = _parent.isAnimated;
            spriteEffect = _parent.spriteEffect;
            // Depth is nudged 0.0001 off the parent's so the copy and the parent do not share a
            // layer.
            layer = _parent.layer + 0.0001f;
            
            spriteOffset.X = _parent.spriteOffset.X;
            spriteOffset.Y = _parent.spriteOffset.Y;

            alpha = _alpha;
            killRate = _killRate;
            killTime = _killTime;
            initKillTime = killTime;

            position.X = _x;
            position.Y = _y;
            fadeOnDeath = _fadeOnDeath;

            // Zeroing red and green leaves only a blue tint.
            if (isblue)
            {
                g = 0;
                r = 0;
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE == "PLAY")
            {
                if (Global.PLAYERSTATE == "ALIVE" || fadeOnDeath)
                {
                    if (killTime > 0)
                    {
                        killTime -= (float)(killRate * gameTime.ElapsedGameTime.TotalSeconds);
                        // Alpha falls linearly from the starting alpha to 0. With killTime 0.5,
                        // rate 1 and alpha 0.2, alpha is 0.1 after 0.25 seconds.
                        spriteAlpha = alpha * (killTime / initKillTime);
                    }
                    else Kill();
                }
            }
        }
    }
}
