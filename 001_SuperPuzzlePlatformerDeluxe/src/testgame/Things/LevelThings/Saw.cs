using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// The spinning blade standing half out of the top of a SawBlock. It rides with the block and
    /// kills a player who touches it; the block kills it when it goes.
    /// </summary>
    class Saw : Thing
    {
        private SawBlock owner;

        public Saw(SawBlock _owner) : base(0, 0, null, 0, 0)
        {
            owner = _owner;
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 16;
            spriteHeight = 16;
            spriteIndex = 54;
            // The hitbox is the 12 x 8 part of the blade above the block; the blade turns about
            // its centre, drawn on the tile at position.
            width = 12;
            height = 8;
            spriteOrigin = new Vector2(-2, 0);
            origin = new Vector2(10, 8);
            spriteOffset = new Vector2(8, 8);
            layer = 0.2031f;
            position = owner.position - new Vector2(0, 8);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE == "PLAY" && Level.player.playerState == "ALIVE")
            {
                spriteRotation += 12f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                position = owner.position - new Vector2(0, 8);

                Player p = checkCollisionPlayer(position.X, position.Y);
                if (p != null && p.playerState == "ALIVE")
                {
                    p.Dying();
                }
            }
        }

        public override void Kill()
        {
            base.Kill();
            Main.level.addThing(new FlareEffect((int)x, (int)y, 0, 0, 2.5f));
        }
    }
}
