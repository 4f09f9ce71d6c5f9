/*
 * A two-frame dizzy effect that sticks to another Thing. Each heartbeat copies the owner's x and y
 * and sets the layer 0.02 above the owner's, so the effect stays on top as the owner moves. The
 * constructor's position only holds until the first heartbeat. With a null owner it removes itself
 * from the level.
 */
using System;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects
{
    class Sunburst : Thing
    {
        Thing owner;
        public Sunburst(float _x, float _y, Thing _owner)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("Effects/Sunburst");
            spriteWidth = 32;
            spriteHeight = 32;
            AddAnimation("dizzy", 30, new int[] {0, 1 });
            currentAnim = "dizzy";

            x = _x;
            y = _y;


            // Pivot at (8, 8) within the 32 px frames.
            origin = new Vector2(8, 8);

            owner = _owner;

        }
        void Die(object sender, EventArgs e)
        {
            Main.level.removeThing(this);
        }
        public override void Heartbeat(GameTime gameTime)
        {

            base.Heartbeat(gameTime);

            if (owner != null)
            {
                x = owner.x;
                y = owner.y;
                layer = owner.layer + 0.02f;
            }
            else {
                Main.level.removeThing(this);
            }
        }
    }
}
