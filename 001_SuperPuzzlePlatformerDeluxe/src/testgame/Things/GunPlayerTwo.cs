/*
 * A Gun whose constructor runs Gun's setup for the given id and then rebinds player to
 * Level.playerTwo, whatever the id was.
 */
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
	class GunPlayerTwo : Gun {
		public GunPlayerTwo(int id) : base(id) {
			
			this.type = "Gun";
			
			this.sprite = Main.content.Load<Texture2D>("Gun");
			this.player = Level.playerTwo;
			
			this.layer = 0.1f;
		}
	}
}
