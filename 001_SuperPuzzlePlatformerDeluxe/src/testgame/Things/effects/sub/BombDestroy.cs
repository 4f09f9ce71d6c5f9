/*
 * A one-shot sprite effect for a bomb blast, whose frames depend on the global bullet power,
 * throws out four particles when initialised. The constructor picks the animation from
 * Global.BULLET_POWER. Init then scatters the particles in four roughly perpendicular directions
 * from the sprite's centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;


namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
	// ########################
	// BombDestroy
	// ########################
	public class BombDestroy : SPPSpriteEffect
	{		
		public BombDestroy(float _x, 
		                    float _y, 
		                    int _direction = 0, 
		                    Animation _animation = Animation.oneshot, 
		                    AnimationCurve _animationCurve = AnimationCurve.none, 
		                    AnimationEffect _animationEffect = AnimationEffect.none, 
		                    Effects _effect = Effects.none) : 
		base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
		{
			
			
			type = "effect";
			
			sprite = Main.content.Load<Texture2D>("Bullet");
			
			spriteWidth = 16;
			spriteHeight = 16;
			
			isAnimated = true;
			
			layer = 0.09f;
				
			// Power 1 plays a three-frame burst, while powers 2 to 4 share the same five-frame
			// sequence. A BULLET_POWER outside 1 to 4 leaves currentAnim unchanged by this
			// constructor.
			AddAnimation("Pwr1", 80, new []{25,24,25});
			AddAnimation("Pwr2", 80, new []{25,24,21,22,23});
			AddAnimation("Pwr3", 80, new []{25,24,21,22,23});
			AddAnimation("Pwr4", 80, new []{25,24,21,22,23});
			
			if(Global.BULLET_POWER == 1){
				currentAnim = "Pwr1";
			}else if(Global.BULLET_POWER == 2){
				currentAnim = "Pwr2";
			}else if(Global.BULLET_POWER == 3){
				currentAnim = "Pwr3";
			}else if(Global.BULLET_POWER == 4){
				currentAnim = "Pwr4";
			}
			
		}
		
		public override void Init()
		{
			
			base.Init();
			
			// Each particle starts at the sprite centre, using half of spriteWidth on both axes,
			// which matches because the sprite is 16 by 16. The third argument is 0, 90, 180 or
			// 270 plus a random jitter from −20 to 20 in steps of 5; for example, 90 + (−15) gives
			// 75.
			Main.level.addThing(new Particle(x+(spriteWidth/2), y+(spriteWidth/2), AC.ChooseInt(new []{0, 10, -10, 5, -5, 20, -20, 15, -15}), 4.0f, 0, true));
			Main.level.addThing(new Particle(x+(spriteWidth/2), y+(spriteWidth/2), 90 + AC.ChooseInt(new []{0, 10, -10, 5, -5, 20, -20, 15, -15}), 4.0f, 0, true));
			Main.level.addThing(new Particle(x+(spriteWidth/2), y+(spriteWidth/2), 180 + AC.ChooseInt(new []{0, 10, -10, 5, -5, 20, -20, 15, -15}), 4.0f, 0, true));
			Main.level.addThing(new Particle(x+(spriteWidth/2), y+(spriteWidth/2), 270 + AC.ChooseInt(new []{0, 10, -10, 5, -5, 20, -20, 15, -15}), 4.0f, 0, true));
			
		}


		
	}
}
