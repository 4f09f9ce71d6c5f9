/*
 * Animated 32 by 32 character-select cursor for player one, drawn with the menu camera. It loops a
 * 28-frame idle animation until select() switches it to a four-frame loop and a different layer.
 * unSelect() puts the animation, flag and layer back.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.CharacterSelect
{
		class CharacterSelector:Thing
		{
				/// <summary>
				/// Kept in step with the animation by select() and unSelect(); nothing else here
				/// sets it.
				/// </summary>
				public bool isSelected;

				public CharacterSelector(int x, int y)
						: base()
				{
						type = "CharacterSelector";

						sprite = Main.content.Load<Texture2D>("Menus/players/CharacterSelect1");

						spriteWidth = 32;
						spriteHeight = 32;
						width = 32;
						height = 32;

						isAnimated = true;

						position.X = x;
						position.Y = y;

						layer = 0.102f;

						// Shifts the sprite by half its 32-pixel size on each axis.
						spriteOffset.X = -16;
						spriteOffset.Y = -16;

						spriteOrigin = new Vector2(1, 1);

						camera = Global.CAMERAMENU;

						AddAnimation("selected", 60, new int[4] { 28, 29, 30, 31 });
						AddAnimation("default", 240, new int[28] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27});
				}

				public void select()
				{
						currentAnim = "selected";
						isSelected = true;
						// The selected cursor uses layer 0.103 instead of 0.102, so it sorts apart
						// from unselected cursors; unSelect() restores 0.102.
						layer = 0.103f;
				}

				public void unSelect()
				{
						currentAnim = "default";
						isSelected = false;
						layer = 0.102f;
				}
		}
}
