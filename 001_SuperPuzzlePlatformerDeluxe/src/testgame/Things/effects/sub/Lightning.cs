/*
 * A lightning bolt drawn on the background plays a random thunder sound and flashes the screen
 * once its animation finishes. The constructor picks one of three thunder clips up front.
 * animationComplete then plays it and adds a ScreenFlash, so the sound and flash come at the end
 * of the single-frame animation rather than when the bolt appears.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
	// ########################
	// Lightning
	// ########################
	public class Lightning : SPPSpriteEffect
	{
		private SoundEffect sound;
		
		public Lightning(float _x, 
		                 float _y, 
		                 int _direction = 0, 
		                 Animation _animation = Animation.oneshot, 
		                 AnimationCurve _animationCurve = AnimationCurve.none, 
		                 AnimationEffect _animationEffect = AnimationEffect.none, 
		                 Effects _effect = Effects.none) : 
		base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
		{
			
			
			type = "effect";
			
			sprite = Main.content.Load<Texture2D>("Effects/Lightning");
			
			isAnimated = true;
			
			layer = 0.062f;
			
			spriteWidth = 64;
			spriteHeight = 128;

            // Drawn with the background camera instead of the default one.
            camera = Global.CAMERABACKGROUND;

			AddAnimation("Pwr1", 30, new []{0});
			
			currentAnim = "Pwr1";
			
			// # Sound
			int strikeSound = AC.ChooseInt(new []{1, 2, 3});
			// AC.ChooseInt picks one of 1, 2 and 3, so exactly one branch assigns sound; loading
			// it here lets animationComplete play it without a load.
			if(strikeSound == 1){
				sound = Main.content.Load<SoundEffect>("audio/thunder_strike01");
			}else if(strikeSound == 2){
				sound = Main.content.Load<SoundEffect>("audio/thunder_strike02");
			}else if(strikeSound == 3){
				sound = Main.content.Load<SoundEffect>("audio/thunder_strike03");
			}
			
		}
		
		public override void Init()
		{
			
			base.Init();
			
		}

		/// <summary>
		/// Calls the base first, then plays the chosen thunder at full sfx volume with no pitch or
		/// pan change and adds a ScreenFlash.
		/// </summary>
		protected override void animationComplete()
		{
			
			base.animationComplete();
			
			sound.Play(Global.sfxVolume, 0f, 0f);
			Main.level.addThing(new ScreenFlash());
			
		}
		
	}
}
