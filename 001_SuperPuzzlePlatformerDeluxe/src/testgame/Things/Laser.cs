/*
 * Moves a horizontal projectile built on Bullet. The constructor picks its power from the
 * shooter's player id, registers and selects a matching animation, orients the sprite and adds a
 * muzzle effect to the level. Heartbeat then moves it on each unpaused tick until it touches an
 * InvisibleWall, at which point it removes itself. Tuning values are read from zaltazo.Global and
 * Multiplayer.Multiplayer, and the only shared state it changes is Main.level's list of things.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things
{
    public class Laser : Bullet
    {
        public Laser(float x, float y, int direction, int playerId = 0) : base(x, y, direction, playerId)
        {
            dir = direction;

            type = "Bullet";
            sprite = Main.content.Load<Texture2D>("Laser");
            layer = 0.1f;

            position.X = x;
            position.Y = y;

            spriteWidth = 16;
            spriteHeight = 16;
            // The hitbox is 16 by 8 while the sprite cell is 16 by 16, so collisions use a thinner
            // band than what is drawn.
            width = 16;
            height = 8;

            isAnimated = true;
            ClearAnimations();

            AddAnimation("Pwr1", 60, 0, 1);

            // Id 0 reads the global power and ids 1 and 2 read the per-player multiplayer values.
            // Any other id keeps whatever power the base constructor left.
            if (playerId == 0)
            {
                power = zaltazo.Global.BULLET_POWER;
            }
            else if (playerId == 1)
            {
                power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
            }
            else if (playerId == 2)
            {
                power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
            }


            // Pwr1 is always registered above, but the higher tiers are added only when chosen; a
            // power outside 1 to 4 selects none of them here.
            if (power == 1)
            {
                currentAnim = "Pwr1";
            }
            else if (power == 2)
            {
                AddAnimation("Pwr2", 60, 4, 5);
                currentAnim = "Pwr2";
            }
            else if (power == 3)
            {
                AddAnimation("Pwr3", 60, 8, 9);
                currentAnim = "Pwr3";
            }
            else if (power == 4)
            {
                AddAnimation("Pwr4", 60, 12, 13);
                currentAnim = "Pwr4";
            }


            // The origin shifts must run before addThing, because the muzzle effect's position is
            // computed from the adjusted spriteOrigin and origin values; the left case also
            // doubles spriteOrigin.X when placing it.
            if (dir == zaltazo.Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOrigin.X += 12;
                spriteOrigin.Y += 4;
                origin.Y += 4;

                Main.level.addThing(new BulletCreateEffect(position.X - spriteOrigin.X * 2 + 5, position.Y - spriteOrigin.Y - origin.Y + 1, dir));
            }
            else if (dir == zaltazo.Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOrigin.X += 4;
                spriteOrigin.Y += 4;
                origin.Y += 4;
                
                Main.level.addThing(new BulletCreateEffect(position.X + spriteOrigin.X - 1, position.Y - spriteOrigin.Y - origin.Y + 1, dir));
            }
        }
        public override void Init()
        {
            visible = false;
        }
        public override void Kill()
        {
            Main.level.removeThing(this);
        }
        
        public override void Heartbeat(GameTime gameTime)
        {
            // While paused, neither the counter nor the position advances.
            if (SuperPuzzlePlatformerDeluxe.zaltazo.Global.GAMESTATE != "PAUSED")
            {

                counter += (float)gameTime.ElapsedGameTime.TotalSeconds;


                if (dir == SuperPuzzlePlatformerDeluxe.zaltazo.Global.LEFT)
                {
                    // Speed is scaled by elapsed seconds times 60, so it stays per sixtieth of a
                    // second: at the default BULLET_SPEED of 6.5 and a 1/60 s frame the laser
                    // moves 6.5 × 2.25 = 14.625 pixels.
                    position.X -= SuperPuzzlePlatformerDeluxe.zaltazo.Global.BULLET_SPEED * 2.25f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }
                else if (dir == SuperPuzzlePlatformerDeluxe.zaltazo.Global.RIGHT)
                {
                    position.X += SuperPuzzlePlatformerDeluxe.zaltazo.Global.BULLET_SPEED * 2.25f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                }


                // Only an InvisibleWall collision ends the laser here, and Kill removes it from
                // the level's thing list.
                if (checkCollision("InvisibleWall", position.X, position.Y) != null) //death by invisible walls
                {
                    Kill();
                }
            }//////////Paused

        }
    }
}
