using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    /// <summary>
    /// One 16 px cell of the LaserGun's beam. It keeps its place relative to the player who fired
    /// it (offset px behind the player's x, so a left shot passes positive offsets and a right shot
    /// negative ones) and fades out in a tenth of a second.
    /// </summary>
    class LaserEffect : Thing
    {
        private Player player;
        private int offset;
        private int dir;
        private float killTime = 0.1f;

        public LaserEffect(Player _player, int _offset)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Laser");
            spriteWidth = 16;
            spriteHeight = 16;
            spriteOrigin = new Vector2(8, 8);
            layer = 0.1f;

            player = _player;
            offset = _offset;
            dir = player.direction;

            // The beam cell uses the same frames as the Laser shot of the firing player's power.
            int power = 1;
            switch (player.id)
            {
                case 0: power = Global.BULLET_POWER; break;
                case 1: power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER; break;
                case 2: power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER; break;
            }
            // Power p uses the frame pair 4(p-1) and 4(p-1)+1, as Laser does.
            int first = 0;
            if (power == 2) first = 4;
            else if (power == 3) first = 8;
            else if (power >= 4) first = 12;
            AddAnimation("beam", 60, first, first + 1);

            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
            updatePosition();
        }

        private void updatePosition()
        {
            // Lines the cells up with the 16 px cells the LaserGun probes for blocks.
            x = player.x - offset + (dir == Global.LEFT ? -4 : 10);
            y = player.y - 2;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            updatePosition();

            killTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            spriteAlpha = killTime / 0.1f;
            if (killTime <= 0)
            {
                Main.level.removeThing(this);
            }
        }
    }
}
