using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.PlayerThings
{
    /// <summary>
    /// The Bomber's bag, worn on the back like the JetPack. While a shoot key is held it drops a
    /// Bomb at the owner's feet once per cooldown; the bomb blows up a few seconds later on the
    /// side the owner was facing.
    /// </summary>
    class BombBag : Thing
    {
        private Player owner;
        private int dir;

        private bool canThrow = true;
        private float throwDelay;

        public BombBag(Player _owner)
            : base()
        {
            sprite = Main.content.Load<Texture2D>("Bomb");
            spriteWidth = 16;
            spriteHeight = 16;

            layer = 0.04f;

            owner = _owner;
            updatePosition();
        }

        private void updatePosition()
        {
            position.X = owner.position.X;
            position.Y = owner.position.Y - 2;
            dir = owner.direction;

            // Same place on the back as the JetPack.
            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOffset.X = -4F;
                spriteOffset.Y = -6F;
            }
            else if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOffset.X = -12F;
                spriteOffset.Y = -6F;
            }
        }

        private void Throw()
        {
            canThrow = false;
            owner.isAttacking = true;

            // Dropped at the owner's feet, so it lands on what the owner stands on. Any further
            // ahead it would overlap a block the owner stands against and pop up on top of it,
            // where its blast would pass over that block.
            Main.level.addThing(new Bomb((int)owner.x, (int)owner.y - 4, owner, dir));
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            visible = owner.visible;
            updatePosition();

            if (Global.GAMESTATE == "PLAY" || Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                // The blast zone reads the bullet power, so it follows the combo as for the guns.
                Global.BULLET_POWER = Global.COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_ONE_COMBOMULTIPLIER;
                Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER = Multiplayer.Multiplayer.PLAYER_TWO_COMBOMULTIPLIER;

                if (SPPInput.CheckDown(SPPKeys.Shoot, owner.inputProfile) || SPPInput.CheckDown(SPPKeys.AltShoot, owner.inputProfile))
                {
                    if (canThrow && owner.playerState == "ALIVE")
                    {
                        Throw();
                    }
                }

                // One bomb every 0.6 s at most.
                if (!canThrow)
                {
                    if (throwDelay < 0.6f)
                    {
                        throwDelay += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                    else
                    {
                        canThrow = true;
                        throwDelay = 0;
                    }
                }
            }
        }
    }
}
