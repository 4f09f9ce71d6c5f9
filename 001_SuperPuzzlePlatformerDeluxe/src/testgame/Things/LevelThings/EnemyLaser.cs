using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// One 16 px cell of a LaserBlock's beam along its row. While the block charges the cell is a
    /// thin harmless line that lasts a single update (the block draws it again every frame); once
    /// firing it is a full red beam that kills a live player touching it and lasts until the
    /// block's next burst.
    /// </summary>
    class EnemyLaser : Thing
    {
        private LaserBlock owner;
        private int offset;
        private int yOffset;
        private bool firing;
        private bool follow;
        private float killTime;

        /// <summary>
        /// offset is measured from the block's x the way LaserBlock passes it: positive cells lie to
        /// the left and negative ones (from -24 on) to the right. With follow set the cell keeps its
        /// place on the block if the block moves.
        /// </summary>
        public EnemyLaser(LaserBlock _owner, int _offset, bool _firing, int _yOffset, bool _follow)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Laser");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 16;
            height = 6;

            // The box is centred on the block's middle row and the 16 px frame on the box.
            spriteOrigin.Y = height / 2;
            origin.Y = spriteHeight / 2 - spriteOrigin.Y;

            AddAnimation("beam", 60, 0, 1);
            currentAnim = "beam";

            owner = _owner;
            offset = _offset;
            yOffset = _yOffset;
            firing = _firing;
            follow = _follow;

            layer = 0.1f;
            r = 255;
            g = 60;
            b = 60;

            if (firing)
            {
                // LaserBlock fires a burst about every 0.057 s, so each cell lasts until the next.
                killTime = 0.06f;
            }
            else
            {
                scaleXY.Y = 0.25f;
                spriteAlpha = 0.5f;
            }

            updatePosition();
        }

        private void updatePosition()
        {
            x = owner.x - offset - 8;
            y = owner.y + 8 + yOffset;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            if (follow)
            {
                updatePosition();
            }

            if (firing)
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
    }
}
