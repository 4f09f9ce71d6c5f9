/*
 * Reuses BossHandLeft's behaviour and only sets its own frames, draw layer and start point, placed
 * from a quarter of the game's width and height.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss {
    using Microsoft.Xna.Framework.Graphics;
    
    
    internal class BossHandRight : BossHandLeft {

        private BossHead owner;
        
        // Constructor that takes an owner of the fist
        public BossHandRight(BossHead _owner) : base(_owner) {
            sprite = Main.content.Load<Texture2D>("FinalBoss");
            spriteIndex = 3;
            // The hand starts showing its collidable frame, and frame 7 is kept as its
            // non-collidable look.
            collidableSpriteIndex = spriteIndex;
            nonCollidableSpriteIndex = 7;
            layer = 0.24f;
            x = Main.gameWidth / 4 + 36;
		    y = Main.gameHeight / 4 + 40;
        }
    }
}
