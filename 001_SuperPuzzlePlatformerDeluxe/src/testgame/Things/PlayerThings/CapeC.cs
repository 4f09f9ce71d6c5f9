using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings
{
    /// <summary>
    /// The Cape outfit's cape: the Cape sprite hung from the owner's shoulders on the side away
    /// from the facing, swinging back with the owner's speed and spreading while the owner glides.
    /// </summary>
    class CapeC : Thing
    {
        private Player owner;

        /// <summary>
        /// Current swing in radians. A positive angle swings the bottom of the cape to the left.
        /// </summary>
        private float swing;

        public CapeC(int _x, int _y, Player _owner)
            : base(_x, _y, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Cape");

            // Just behind the player (layer 0.02), so the cape shows around the body.
            layer = 0.03f;

            // Hung from the middle of its top edge.
            spriteOrigin = new Vector2(sprite.Width / 2, 1);

            owner = _owner;
            visible = owner.visible;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // -1 when facing right: the cape hangs and swings to the left of the body.
            int back = (owner.direction == Global.RIGHT ? -1 : 1);

            x = owner.x + back * 2;
            y = owner.y - 4;
            spriteEffect = (owner.direction == Global.LEFT ? SpriteEffects.FlipHorizontally : SpriteEffects.None);

            if (Global.GAMESTATE != "PAUSED")
            {
                // Running pushes the cape back against the motion; falling lifts it behind the
                // body; gliding holds it spread out almost level.
                float target = owner.moveVelocity.X * 0.9f - back * Math.Min(Math.Abs(owner.moveVelocity.Y) * 0.25f, 0.8f);
                if (owner.isFloating)
                {
                    target = -back * 1.3f;
                }
                target = MathHelper.Clamp(target, -1.4f, 1.4f);

                swing = MathHelper.Lerp(swing, target, 10 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            spriteRotation = swing;
            visible = owner.visible;
        }
    }
}
