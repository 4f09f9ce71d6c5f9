using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// A fireball of a FireSpinner's arm, circling its owner at a fixed distance while the owner
    /// has landed (dir 1 or -1 sets the way, 0 holds it still). It sets the player on fire.
    /// </summary>
    class FireLink : Thing
    {
        private FireSpinner owner;
        private int distance;
        private float dir;
        private float rotation;

        public FireLink(FireSpinner _owner, int _distance, int _dir = 1) : base()
        {
            owner = _owner;
            distance = _distance;
            dir = _dir;

            sprite = Main.content.Load<Texture2D>("Fireball");
            spriteWidth = 16;
            spriteHeight = 16;
            AddAnimation("burn", 30, new int[] { 0, 1 });

            // An 8 px hitbox in the middle of the 16 px tile drawn from position.
            width = 8;
            height = 8;
            spriteOrigin = new Vector2(-4, -4);
            spriteOffset = new Vector2(-4, -4);

            position = owner.position + new Vector2(0, distance);
            layer = 0.189f;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);
            if (Global.GAMESTATE == "PLAY" && Level.player.playerState == "ALIVE")
            {
                if (owner.isLanded)
                {
                    rotation += 0.025f;
                }
                position = owner.position + Vector2.Transform(new Vector2(0, distance), Matrix.CreateRotationZ(rotation * dir));

                Player p = checkCollisionPlayer(position.X, position.Y);
                if (p != null && p.playerState == "ALIVE")
                {
                    p.onFire = true;
                    p.Dying();
                }
            }
        }
    }
}
