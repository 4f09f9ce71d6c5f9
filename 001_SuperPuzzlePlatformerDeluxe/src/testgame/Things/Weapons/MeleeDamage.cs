/*
 * A one-heartbeat melee hitbox, 16 wide and 8 high, whose strength comes from the attacker's id.
 * Construction sets the power, the sprite frame for that power, the facing and a PunchEffect on
 * the struck side. The first Heartbeat runs the base update and then Kill. The power lookup and
 * sprite setup are the same as in BombDamage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Weapons
{
    class MeleeDamage : Thing
    {
        public int dir;
        public int power;
        public MeleeDamage(float x, float y, int direction, int playerId = 0) : base(0,0)
        {
            dir = direction;
            type = "Melee";
            sprite = Main.content.Load<Texture2D>("Bullet");
            layer = 0.1f;
            position.X = x;
            position.Y = y;
            spriteWidth = 16;
            spriteHeight = 16;
            width = 16;
            height = 8;
            isAnimated = true;
            AddAnimation("Pwr1", 120, new int[1] { 3 });
            AddAnimation("Pwr2", 120, new int[1] { 7 });
            AddAnimation("Pwr3", 120, new int[1] { 11 });
            AddAnimation("Pwr4", 120, new int[1] { 15 });
            
            // Player id 0 reads Global.BULLET_POWER, and ids 1 and 2 read their own multiplayer
            // power. For any other id, power stays 0.
            if(playerId == 0) {
                power = Global.BULLET_POWER;
            } else {
                if(playerId == 1) {
                    power = Multiplayer.Multiplayer.PLAYER_ONE_BULLET_POWER;
                } else if(playerId == 2) {
                    power = Multiplayer.Multiplayer.PLAYER_TWO_BULLET_POWER;
                }
            }
            // For example, power 2 selects "Pwr2" and frame 7, while power 3 selects "Pwr3" but
            // leaves spriteIndex unchanged. Power 0 or 5 matches no branch, so no animation is
            // chosen.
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
            // Facing left mirrors the sprite and adds (12, 4) to its origin, with the effect 8 to
            // the left. Facing right adds (4, 4), with the effect 8 to the right.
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
            // The hitbox gets exactly one base update before Kill.
            Kill();
            
        }
    }
}
