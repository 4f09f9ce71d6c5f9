using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// A grave block that joins any colour's hit group. Once it has landed it raises one skeleton,
    /// which blinks when the grave is hit and dies with it. Breaking it gives no coin.
    /// </summary>
    class GraveBlock : Block
    {
        private bool spawned;
        private Skeleton skeleton;

        public GraveBlock(int x, int y, int _id = 0) : base(x, y, _id)
        {
            tag = "Grave";
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            spriteWidth = 32;
            spriteHeight = 32;
            origin.X = width / 2;
            origin.Y = height / 2;
            spriteOffset.X = 0f;
            spriteOffset.Y = 0f;

            ClearAnimations();
            AddAnimation("all", 0, new int[] { 13 });
            AddAnimation("hit", 0, new int[] { 14 });
            currentAnim = "all";
            color = "all";
            currentHP = 1;
        }

        public override void updateCollision(GameTime gameTime)
        {
            base.updateCollision(gameTime);
            // Only once the grave has landed inside, or just above, the play area.
            if (isLanded && !spawned && y > Global.PLAY_AREA_OFFSET_Y - 20)
            {
                spawned = true;
                skeleton = new Skeleton((int)x + 8, (int)y - 12);
                skeleton.myGrave = this;
                Main.level.addThing(skeleton);
            }
        }

        protected override void addToHitArray()
        {
            base.addToHitArray();
            if (skeleton != null)
            {
                skeleton.isHitTimer = 3;
                skeleton.onBlink.Start();
            }
        }

        public override void Destroyed(bool coin = false)
        {
            base.Destroyed(false);
            if (skeleton != null)
            {
                skeleton.Kill();
            }
        }

        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
