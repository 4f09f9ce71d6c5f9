/*
 * A breakable vase tile that falls through the play area, lands on the floor or on other blocks,
 * and shatters into debris and collectables. Each updateCollision call first moves or settles the
 * block, then resolves contact with the block below, then checks for bullet and melee hits, and
 * finally checks for a non-vase block resting on top. Any of the last three ends in Boom. Landing
 * writes to shared static state: the global and per-player screen-shake amplitudes. A hit replaces
 * the three shared hit lists.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
	class VaseBlock : Block {
		float isLandedTimer = 0;
		float isHitTimer = 0;
        int maxHP = 1;
		int blinkDuration = 12;
		bool isTheOneThatWasHit;
		Vector2 moveVelocity;
		float newX;
		float newY;
		bool matched = false;
		Thing cBullet;
		Thing cMelee;
		
		/// <summary>
		/// Both animations hold the single frame 9, and Animate copies that frame into spriteIndex,
		/// so the 0 set below is replaced once Animate runs.
		/// </summary>
		public VaseBlock(int x, int y, int _id = 0) : base(x, y, _id) {
			type = "Block";
			tag = "Vase";
			sprite = Main.content.Load<Texture2D>("BlocksOther");
			spriteWidth = 16;
			spriteHeight = 16;
			width = 16;
			height = 16;
			isAnimated = true;
			position.X = x;
			position.Y = y;
			layer = 0.201f;
			origin.X = 8;
			origin.Y = 8;
			spriteOffset.X = 8;
			spriteOffset.Y = 8;
            ClearAnimations();
            AddAnimation("default", 0, new int[]{ 9 });
            AddAnimation("hit", 0, new int[]{ 9 });
			spriteIndex = 0; /* lvl1 */
            currentAnim = "default";
			color = "default";
			// speedInit keeps the starting fall speed so that a block still above the play area
			// can be held at it while falling.
			speedInit = speed;
			currentHP = maxHP;
		}
		
		public override void updateCollision(GameTime gameTime) {
            // Lowest allowed top edge: the play area's bottom minus the block height.
            float PlayAreaBottom = Global.PLAY_AREA_OFFSET_Y + Global.PLAY_AREA_HEIGHT - height;

            if (position.Y >= PlayAreaBottom) {
                position.Y = PlayAreaBottom;
                isLandedTimer = 16;
                // The sound plays only on the change into the landed state, not on every frame
                // spent resting on the floor.
                if (isLanded == false) {
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                }
            } else {
                if (isLanded == false) {
                    position.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
                    // increase speed of falling over time...
                    if (position.Y > Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - height + 6) {
                        // Acceleration starts only once the block is below a line just above the
                        // play area's top (the offset minus one tile and the block height, plus
                        // 6); above that line speed is held at speedInit. The factor 60 turns a
                        // per-frame rate into one per elapsed second.
                        speed += accel * (0.75f + deltaAccel / 4) * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                    } else {
                        speed = speedInit;
                    }
                } else {
                    // While landed, the speed is preset to 140 for the next fall, and the squash
                    // eases toward 0 by about dt*12 per update, e.g. 0.2 becomes 0.16 in one 1/60
                    // s step.
                    speed = 140;
                    scaleXY.Y = 1.0f - bounceSquish;
                    bounceSquish = MathHelper.Lerp(bounceSquish, 0, (float)gameTime.ElapsedGameTime.TotalSeconds * 12);
                }
            }

            // Probes 0.1 below the top edge for a supporting block. First contact triggers the
            // bounce, dust and shake; later frames only pass a shrinking squish to the block
            // below.
            Block blockBelow = checkBlocks(position.X, position.Y + 0.1f);
            if (blockBelow != null) {
                if (isLanded == false) {
                    bounceOffset = 3;
                    blockBelow.bounceSquish = 0.2f;
                    isLanded = true;
                    landSound.Play(Global.sfxVolume * 0.75f, AC.ChooseFloat(0, 0.1f, -0.1f), 0);
                    Main.level.addThing(new DustEffect(position.X + 10, position.Y + 4, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    Main.level.addThing(new DustEffect(position.X - 10, position.Y + 4, 2, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                    if (Global.PLAYERSTATE != "DEAD" && position.Y > 16) {
                        // Global shake rises by 1 per landing up to 10. Each owner's shake rises
                        // by 2 while under 12, so from 0 it stops at 12.
                        if (Global.SHAKEAMPLITUDE < 10) {
                            Global.SHAKEAMPLITUDE++;
                        }
                        if (ownerID == 1 && Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE < 12) {
                            Multiplayer.Multiplayer.PLAYER_ONE_SHAKE_AMPLITUDE += 2;
                        } else if (ownerID == 2 && Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE < 12) {
                            Multiplayer.Multiplayer.PLAYER_TWO_SHAKE_AMPLITUDE += 2;
                        }
                    }
                } else {
                    if (bounceSquish > 0) {
                        // Passes 70% of this block's squish down, e.g. 0.2 gives the lower block
                        // 0.14.
                        blockBelow.bounceSquish = bounceSquish * 0.7f;
                    }
                }

                // Refreshing the 16-frame grace timer while supported keeps isLanded from flipping
                // off if support vanishes for a single update.
                isLandedTimer = 16;
                position.Y = blockBelow.position.Y - height;
            } else {
                if (isLandedTimer <= 0) {
                    isLanded = false;
                } else {
                    // Counts down at 60 per second, so isLanded clears about 16/60 s after support
                    // is lost.
                    isLandedTimer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
            }

            cBullet = checkCollision("Bullet", position.X, position.Y + 1);
			if(cBullet != null) {
				// Replaces the three shared hit lists with empty ones before destruction. The
				// bullet is removed; a melee hit below is left in place.
				Global.HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
				cBullet.Kill();
				Boom();
			}
			cMelee = checkCollision("Melee", position.X, position.Y + 1);
			if(cMelee != null) {
				Global.HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_ONE_HIT_ARRAY = new List<Block>();
				Multiplayer.Multiplayer.PLAYER_TWO_HIT_ARRAY = new List<Block>();
				Boom();
			}

            Block blockAbove = checkBlocks(position.X, position.Y - 0.1f);
            // A vase under any other kind of block is crushed, but vases may stack on each other.
            if (blockAbove != null && blockAbove.tag != "Vase") {
                Boom();
            }
		}
		
		/// <summary>
		/// Spawns four debris pieces and a random number of collectables, then calls
		/// Destroyed(false).
		/// </summary>
		void Boom() {
			Main.level.addThing(new Debris((int)x + 4, (int)y, 10, 0, true));
			Main.level.addThing(new Debris((int)x + 4, (int)y, 100, 1, true));
			Main.level.addThing(new Debris((int)x + 4, (int)y, 190, 10, true));
			Main.level.addThing(new Debris((int)x + 4, (int)y, 280, 11, true));

			int howMany = AC.RandomInt(4);
			for (int i = 0; i < howMany; i++) {
				// The horizontal spread is the difference of two AC.RandomInt(5) results added to
				// position.X + 5, so equal draws drop the item at exactly +5.
				Main.level.addThing(new Collectable(position.X + 5 + AC.RandomInt(5) - AC.RandomInt(5), position.Y + 5));
			}
			
			Destroyed(false);
		}
		
		public override void Animate(GameTime gameTime) {
            // Shows only the first frame of the current animation, so both states draw frame 9.
            spriteIndex = Animations[currentAnim].ElementAt(0);
		}
	}
}
