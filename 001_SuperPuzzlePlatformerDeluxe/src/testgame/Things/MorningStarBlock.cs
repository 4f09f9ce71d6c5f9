using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    /// <summary>
    /// A block swinging a spiked ball on a chain of Chainlinks (12, 24 and 36 px out, the last one
    /// the ball) once it has landed; dir -1 swings the other way. The ball kills the block owner's
    /// player on touch. It joins any colour's hit group.
    /// </summary>
    class MorningStarBlock : Block
    {
        private int dir;
        private List<Chainlink> links = new List<Chainlink>();

        public MorningStarBlock(int x, int y, int _id = 0, int _dir = 1) : base(x, y, _id)
        {
            dir = _dir;
            sprite = Main.content.Load<Texture2D>("BlocksOther");
            layer = 0.201f;
            ClearAnimations();
            AddAnimation("all", 0, new int[] { 30 });
            AddAnimation("hit", 0, new int[] { 35 });
            currentAnim = "all";
            color = "all";
            currentHP = 3;
        }

        public override void Init()
        {
            base.Init();
            for (int distance = 12; distance <= 36; distance += 12)
            {
                Chainlink link = new Chainlink(this, distance, dir);
                links.Add(link);
                Main.level.addThing(link);
            }
            // The outer link is the ball.
            links[2].spriteIndex = 27;
        }

        public override void updateCollision(GameTime gameTime)
        {
            base.updateCollision(gameTime);
            Player p = ownerID == 1 ? Level.playerOne : ownerID == 2 ? Level.playerTwo : Level.player;
            // Links are drawn from their position, so the ball's centre is 8 px in.
            if (p.playerState == "ALIVE" && Vector2.Distance(p.position, links[2].position + new Vector2(8, 8)) < 10)
            {
                p.Dying();
            }
        }

        public override void Kill()
        {
            foreach (Chainlink link in links)
            {
                Main.level.removeThing(link);
            }
            base.Kill();
        }

        public override void Animate(GameTime gameTime)
        {
            spriteIndex = Animations[currentAnim].ElementAt(0);
        }
    }
}
