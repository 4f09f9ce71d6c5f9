/*
 * Builds a Gun tied to the first player. It loads the "Gun" texture, sets the type and draw layer,
 * and leaves all other behaviour to the Gun base class.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.zaltazo;
#endregion

namespace SuperPuzzlePlatformerDeluxe.testgame.Things {
    class GunPlayerOne : Gun {

        public GunPlayerOne(int id) : base(id)
        {
            type = "Gun";
            sprite = Main.content.Load<Texture2D>("Gun");
            // The reference is copied from Level.playerOne once, so that field must already be set
            // when the gun is built.
            player = Level.playerOne;
            layer = 0.1f;

        }
    }
}
