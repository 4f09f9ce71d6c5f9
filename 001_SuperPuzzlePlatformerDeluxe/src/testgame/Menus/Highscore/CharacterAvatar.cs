/*
 * Small character icon for highscore displays. The character name picks one of nine single-frame
 * animations from a shared sheet. Each Heartbeat, the icon copies its owner display's position
 * plus a fixed offset. The constructor chosen decides the owner kind: only the
 * LevelSelectHighscoreDisplay version removes itself when its owner's state is "OUT". In both
 * cases the icon is hidden while the menu camera's vertical scale is below 0.15.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
		class CharacterAvatar:Thing
		{
				HighscoreDisplay owner;
				LevelSelectHighscoreDisplay owner2;
				Vector2 offset;
				
				public CharacterAvatar(string type, int _x, int _y, HighscoreDisplay _owner):base()
				{
						sprite = Main.content.Load<Texture2D>("Menus/HighScore/HighscoreCharacterSheet");
						spriteHeight = 13;
						spriteWidth = 23;
						owner = _owner;
						
						// Each name maps to one frame index (0 to 8) with speed 0, so the icon
						// shows a still picture. The type argument must be one of these names.
						AddAnimation("cape", 0, new int[1]{0});
						AddAnimation("ninja", 0, new int[1]{1});
						AddAnimation("jetpack", 0, new int[1]{2});
						AddAnimation("fighter", 0, new int[1]{3});
						AddAnimation("rocket", 0, new int[1]{4});
						AddAnimation("duelwield", 0, new int[1]{5});
						AddAnimation("laser", 0, new int[1]{6});
						AddAnimation("red", 0, new int[1]{7});
						AddAnimation("astro", 0, new int[1]{8});
			
						currentAnim = type;
						layer = 0.01f;
						camera = Global.CAMERAMENU;
						offset = new Vector2(_x, _y);
				}

				public CharacterAvatar(string type, int _x, int _y, LevelSelectHighscoreDisplay _owner):base()
				{
						sprite = Main.content.Load<Texture2D>("Menus/HighScore/HighscoreCharacterSheet");
						spriteHeight = 13;
						spriteWidth = 23;
						owner2 = _owner;
						
						AddAnimation("cape", 0, new int[1]{0});
						AddAnimation("ninja", 0, new int[1]{1});
						AddAnimation("jetpack", 0, new int[1]{2});
						AddAnimation("fighter", 0, new int[1]{3});
						AddAnimation("rocket", 0, new int[1]{4});
						AddAnimation("duelwield", 0, new int[1]{5});
						AddAnimation("laser", 0, new int[1]{6});
						AddAnimation("red", 0, new int[1]{7});
						AddAnimation("astro", 0, new int[1]{8});

						currentAnim = type;
						layer = 0.01f;
						camera = Global.CAMERAMENU;
						offset = new Vector2(_x, _y);
						// Parks the icon far off to the left until the first Heartbeat copies the
						// owner's position plus the offset.
						x = -1999;
				}

				public override void Heartbeat(GameTime gameTime)
				{
						base.Heartbeat(gameTime);
						
						// Each constructor sets only one of the two owners, so just one branch
						// runs per icon.
						if(owner != null)
						{
								x = owner.x + offset.X;
								y = owner.y + offset.Y;
						}
						else if(owner2 != null)
						{
								x = owner2.x + offset.X;
								y = owner2.y + offset.Y;
								
								if(owner2.state == "OUT")
								{
										// Removal is requested here, but the method still carries
										// on to the visibility check on this tick.
										Main.level.removeThing(this);
								}
						}
						
						// Hides the icon while the menu camera is squashed vertically, for example
						// mid-transition.
						if(Main.cameraMenu.ScaleY < 0.15f)
						{
							visible = false;
							return;
						}
						
						visible = true;
				}
		}
}
