/*
 * Dust puff effect that plays frames 0 to 4 of a 16×16 puff texture and loads the SnowPuff texture
 * instead when Global.currentLevel is 5. Its vertical position is snapped to an 8-pixel grid.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub {
	public class DustEffect : SPPSpriteEffect {
		public DustEffect(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
		: base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {
			type = "effect";
			
			sprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/Puff");
			
			spriteWidth = 16;
			spriteHeight = 16;
			
			isAnimated = true;
			layer = 0.1f;
			
			AddAnimation("animation", 60, new int[] {0, 1, 2, 3, 4});
			currentAnim = "animation";
			
			if (Global.currentLevel == 5) {
				sprite = SuperPuzzlePlatformerDeluxe.Main.content.Load<Texture2D>("Effects/SnowPuff");
			}
			
			// Snaps to the 8-pixel row containing _y + 2, then adds 1: _y = 13 gives floor(15 / 8)
			// * 8 + 1 = 9, while _y = 14 gives floor(16 / 8) * 8 + 1 = 17.
			position.Y = (float)(Math.Floor((_y + 2) / 8) * 8) + 1;
		}
	}
}
