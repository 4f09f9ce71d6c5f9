/*
 * A short-lived hitbox typed "Melee" that Bomb spawns when it explodes. The constructor picks a
 * power from the owner's id, chooses the matching bullet-sheet animation, mirrors the sprite to
 * face the direction and spawns a PunchEffect beside it. Heartbeat then calls Kill right after the
 * base update, so the hitbox exists for a single heartbeat. Apart from its 12-wide hitbox, its
 * code matches MeleeDamage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons
{
    class BombDamage : Thing
    {
        public int dir;
        public int power;
        public BombDamage(float x, float y, int direction, int playerId = 0) : base(0,0)
        {
            dir = direction;
            type = "Melee";
            sprite = Main.content.Load<Texture2D>("Bullet");
            layer = 0.1f;
            position.X = x;
            position.Y = y;
            spriteWidth = 16;
            spriteHeight = 16;
            width = 12;
            height = 8;
            isAnimated = true;
            AddAnimation("Pwr1", 120, new int[1] { 3 });
            AddAnimation("Pwr2", 120, new int[1] { 7 });
            AddAnimation("Pwr3", 120, new int[1] { 11 });
            AddAnimation("Pwr4", 120, new int[1] { 15 });
            
            // Id 0 uses the single-player power, and ids 1 and 2 use the per-player multiplayer
            // powers. Any other id leaves power at 0, which then selects no animation below.
            if(playerId == 0) {
                power = Global.BULLET_POWER;
            } else {
                if(playerId == 1) {
                    power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
                } else if(playerId == 2) {
                    power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
                }
            }
            // Powers 1 and 2 also set the start frame, to 3 and 7. Powers 3 and 4 only name the
            // animation, and values outside 1 to 4 keep the defaults.
            if (power == 1){
                currentAnim = "Pwr1";
                spriteIndex = 3;
            } else if(power == 2) {
                currentAnim = "Pwr2";
                spriteIndex = 7;
            } else if(power == 3) {
                currentAnim = "Pwr3";
            } else if(power == 4) {
                currentAnim = "Pwr4";
            }
            // Left flips the sprite, shifts its origin by (12, 4) and puts the punch effect 8
            // further left. Right shifts the origin by (4, 4) and puts the effect 8 to the right.
            // Any other dir value gets neither.
            if (dir == Global.LEFT)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                spriteOrigin.X += 12;
                spriteOrigin.Y += 4;
                Main.level.addThing(new PunchEffect((position.X - spriteOrigin.X) - 8, (position.Y - spriteOrigin.Y) - origin.Y - 4, dir));
            }else if (dir == Global.RIGHT)
            {
                spriteEffect = SpriteEffects.None;
                spriteOrigin.X += 4;
                spriteOrigin.Y += 4;
                Main.level.addThing(new PunchEffect((position.X - spriteOrigin.X) + 8, (position.Y - spriteOrigin.Y) - origin.Y - 4, dir)); 
            }
        }

        public override void Kill()
        {
            base.Kill();
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            // Kill runs in the first heartbeat, after the base update has run once.
            Kill();
            
        }
    }
}
