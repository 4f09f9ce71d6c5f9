using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// Beam of an UpLaserBlock, shot straight up from the block's top to above the play area. It
    /// narrows away over half a second. UpLaserBlock fires two at once: a wide lethal red beam that
    /// kills a live player inside it, and a narrower harmless white core drawn in front.
    /// </summary>
    class EnemyLaserUp : Thing
    {
        private UpLaserBlock owner;
        private int xOffset;
        private bool lethal;
        private int beamWidth;

        private float lifeTime = 0.5f;
        private float killTime;

        public EnemyLaserUp(UpLaserBlock _owner, int _xOffset, bool _lethal, int _width)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/White");

            owner = _owner;
            xOffset = _xOffset;
            lethal = _lethal;
            beamWidth = _width;
            killTime = lifeTime;

            if (lethal)
            {
                layer = 0.1f;
                g = 60;
                b = 60;
                spriteAlpha = 0.8f;
            }
            else
            {
                layer = 0.099f;
            }

            updatePosition();
        }

        private void updatePosition()
        {
            // The block is 32 px wide with x at its left edge; the beam is centred on it and runs
            // from 64 px above the play area down to the block's top.
            width = beamWidth;
            height = (int)(owner.y - (Global.PLAY_AREA_OFFSET_Y - 64));
            x = owner.x + 16 + xOffset - width / 2;
            y = Global.PLAY_AREA_OFFSET_Y - 64;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            updatePosition();

            if (lethal)
            {
                Player p = checkCollisionPlayer(position.X, position.Y);
                if (p != null && p.playerState == "ALIVE")
                {
                    p.Dying();
                }
            }

            killTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (killTime <= 0)
            {
                Main.level.removeThing(this);
            }
        }

        public override void Draw()
        {
            // Drawn narrowing about the beam's centre as its time runs out.
            int drawWidth = (int)(width * killTime / lifeTime);
            SPPGraphics.Draw(sprite, new Rectangle((int)x + (width - drawWidth) / 2, (int)y, drawWidth, height), null,
                             new Color(r, g, b) * spriteAlpha, 0, Vector2.Zero, SpriteEffects.None, layer);
        }
    }
}
