using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class Level1 : Level
    {
        protected Thing bh;
        protected float spawnBlockTimer;
        protected float waveTimer;
        protected int blockSpawnSpeed = 120;
        protected int lastwave;

        public Level1()
        {
        }

        public override void Init()
        {
            base.Init();
            levelSetup();
        }

        protected virtual void levelSetup()
        {
        }

        protected virtual void SpawnBlock(GameTime gameTime)
        {
        }

        protected virtual void SpawnBlockACTimer(GameTime gameTime)
        {
        }

        public virtual void waveControl(GameTime gameTime)
        {
        }

        protected void FillRow(int numOfLines)
        {
        }
    }
}
