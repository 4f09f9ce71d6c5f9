/*
 * The explosion effect for TNT: a 48-pixel flash shifted 4 pixels toward its direction and 2
 * pixels up. Init throws four particles, plays the blast sound and sends any overlapping player
 * into Dying. checkOtherTNT lets the blast set off a TNT block at its position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
	public class TNTxplostion : SPPSpriteEffect
	{
		private SoundEffect explode;
		private TNT tnt;
		
		public TNTxplostion(float _x, float _y, int _direction = 0, Animation _animation = SPPSpriteEffect.Animation.oneshot, AnimationCurve _animationCurve = SPPSpriteEffect.AnimationCurve.none, AnimationEffect _animationEffect = SPPSpriteEffect.AnimationEffect.none, Effects _effect = SPPSpriteEffect.Effects.none)
			: base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect) {
			type = "effect";
			
			sprite = Main.content.Load<Texture2D>("Effects/MeleeEffects");
		
			spriteWidth = 48;
			spriteHeight = 48;
			isAnimated = true;
			
			layer = 0.09f;
			
			spriteOrigin = new Vector2(0, 0);
			
			width = 48;
			height = 48;
			
			AddAnimation("Pwr1",40,new[]{7,6,7,5});
			currentAnim = "Pwr1";
			
			if (_direction == Global.LEFT) {
				position.X -= 4;
			} else position.X += 4;
			
			position.Y -= 2;
			
			explode = Main.content.Load<SoundEffect>("audio/tnt_explosion");
			
		}
		
		/// <summary>
		/// Only a block that is a TNT and tagged "TNT" is set off, which lets one explosion chain
		/// into another.
		/// </summary>
		public void checkOtherTNT() {
			tnt = checkBlocks(position.X, position.Y) as TNT;
			
			if (tnt != null && tnt.tag == "TNT") {
				tnt.Boom();
			}
		}
		
		public override void Init()
		{
			base.Init();
			
			// The four particles start from the sprite's center, using spriteWidth for both axes
			// because the sprite is 48 by 48. They head roughly toward 0, 90, 180 and 270 degrees,
			// each turned by up to 20 degrees either way.
			Main.level.addThing(new Particle(x + (spriteWidth /2), y + (spriteWidth / 2), AC.ChooseInt(new [] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
			Main.level.addThing(new Particle(x + (spriteWidth /2), y + (spriteWidth / 2), 90 + AC.ChooseInt(new [] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
			Main.level.addThing(new Particle(x + (spriteWidth /2), y + (spriteWidth / 2), 180 + AC.ChooseInt(new [] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
			Main.level.addThing(new Particle(x + (spriteWidth /2), y + (spriteWidth / 2), 270 + AC.ChooseInt(new [] { 0, 10, -10, 5, -5, 20, -20, 15, -15 }), 4, 0, true));
			
			explode.Play(Global.sfxVolume, 0, 0);
			
			// The player check sits 2 pixels above the effect's position.
			Player aPlayer = checkCollisionPlayer(position.X, position.Y-2);
			
			if (aPlayer != null) {
				aPlayer.Dying();
			}
			
		}
		
		
	}
}
