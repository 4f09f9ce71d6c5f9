/*
 * A star animation that copies another object's position on every heartbeat, then removes itself
 * from the level when its killTime timer fires.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    // Dizzy stars that follow their owner for a while
    class Dizzy : Thing
    {
        Thing owner;
        ACTimer killTime = new ACTimer(1300);

        public Dizzy(float _x, float _y, Thing _owner)
            : base(0, 0, null, 0, 0)
        {
            // Sprite
            sprite = Main.content.Load<Texture2D>("Effects/StarsB");

            // Animation
            spriteWidth = 16;
            spriteHeight = 16;
            AddAnimation("dizzy", 30, new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });
            currentAnim = "dizzy";

            // Transform
            x = _x; y = _y;
            // Origin (8,13) is the frame's horizontal centre, 3 px above its bottom edge.
            origin = new Vector2(8, 13);

            owner = _owner;

            // Remove after some time
            killTime.Enabled = true;
            killTime.Elapsed += new TickEventHandler(Die);
            layer = .018f;
        }

        private void Die(Object sender, EventArgs e)
        {
            killTime.Stop();
            Main.level.removeThing(this);
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // owner must be non-null for every heartbeat. The copy runs after the base heartbeat,
            // so the stars take the owner's current position.
            x = owner.x;
            y = owner.y;
        }
    }
}
