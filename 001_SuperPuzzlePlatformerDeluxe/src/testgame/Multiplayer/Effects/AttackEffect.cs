/*
 * A spinning block sprite that eases from its spawn point toward a destination, leaving a blur
 * trail, and removes itself once it is close enough. Each update moves it by a fixed fraction of
 * the remaining distance, not scaled by elapsed time, so how long the flight takes depends on the
 * update rate.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

// Namespace
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Effects
{
	class AttackEffect : Thing
	{		
		private Vector2 destination;
		
		public AttackEffect(int _x, int _y, Vector2 _destination) : base(0, 0)
		{
			sprite = Main.content.Load<Texture2D>("BlockSheet01b");
				
			spriteWidth = 16;
			spriteHeight = 16;
				
			width = 16;
			height = 16;
				
			position.X = _x;
			position.Y = _y;
			layer = 0.05f;

			destination = _destination;
			
			origin.X = 8;
            origin.Y = 8;

            spriteOffset.X = 8;
			spriteOffset.Y = 8;
			
			AddAnimation("normal", 0, new[] { 8 });
			currentAnim = "normal";
		}
		
		public override void Heartbeat(GameTime gameTime)
		{
			base.Heartbeat(gameTime);
            // A new blur is added on every update, so the density of the trail follows the update
            // rate.
            Main.level.addThing(new fxBlur(this, 0.19f, position.X - origin.X, position.Y - origin.Y, 0.5f, 0.2f, false, true));
			
			// Each update covers 5% of the remaining gap. Starting 100 pixels away, the gap falls
			// under 4 pixels after about 63 updates.
			position.X = MathHelper.Lerp(position.X, destination.X, 0.05f);
			position.Y = MathHelper.Lerp(position.Y, destination.Y, 0.05f);
			
			spriteRotation += 0.07f;
			
			// Removal uses a 4-pixel box because the easing never lands exactly on the
			// destination.
			if (Math.Abs(x - destination.X) < 4 && Math.Abs(y - destination.Y) < 4)
			{				
				Main.level.removeThing(this);
			}
		}
	}
}
