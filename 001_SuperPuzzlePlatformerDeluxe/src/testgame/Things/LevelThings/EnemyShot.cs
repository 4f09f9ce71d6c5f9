using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    /// <summary>
    /// What CanonBall and TurretShot share: a 6 px shot drawn from the RedBullets sheet that
    /// leaves a blur trail in play, kills a live player on contact and bursts at an invisible
    /// wall. A subclass moves it.
    /// </summary>
    abstract class EnemyShot : Thing
    {
        /// <summary>
        /// anim names the animation that cycles through frames.
        /// </summary>
        protected EnemyShot(int _x, int _y, string anim, params int[] frames)
            : base(0, 0, null, 0, 0)
        {
            sprite = Main.content.Load<Texture2D>("RedBullets");
            spriteWidth = 16;
            spriteHeight = 16;
            width = 6;
            height = 6;
            x = _x;
            y = _y;
            layer = 0.1991f;

            origin = new Vector2(5, 5);
            spriteOrigin = new Vector2(-5, -5);

            AddAnimation(anim, 30, frames);
            currentAnim = anim;
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            if (Global.GAMESTATE == "PLAY")
            {
                Main.level.addThing(new fxBlur(this, 0.09f, position.X - origin.X, position.Y - origin.Y, 1f, 0.2f));
            }
        }

        /// <summary>
        /// Kills a live player touching the shot. At an invisible wall the shot bursts, is removed
        /// and Strike returns true.
        /// </summary>
        protected bool Strike()
        {
            Player p = checkCollisionPlayer(position.X, position.Y);
            if (p != null && p.playerState == "ALIVE")
            {
                p.Dying();
            }

            if (checkCollision("InvisibleWall", x, y) != null)
            {
                Main.level.removeThing(this);
                Main.level.addThing(new BulletCharge(x, y, 0, SPPSpriteEffect.Animation.oneshot, SPPSpriteEffect.AnimationCurve.none));
                return true;
            }
            return false;
        }
    }
}
