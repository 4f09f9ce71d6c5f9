/*
 * A chain link that circles its owner Block at a fixed distance and turns only while the owner is
 * landed. It starts half that distance below the owner. Each FixedUpdate then places it by
 * rotating the vector (0, distance) about the owner's position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;

using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings
{
    class Chainlink : Thing
    {
        Block owner;

        float rotation;
        /// <summary>
        /// Multiplies the angle, so -1 turns the link the other way.
        /// </summary>
        float dir = 1;

        Vector2 ownerStartPos;
        Vector2 startPos;

        int distance = 48;


        public Chainlink(Block _owner, int _distance, int _dir = 1) : base()
        {
            distance = _distance;
            dir = _dir;

            sprite = Main.content.Load<Texture2D>("BlocksOther");

            spriteWidth = 16;
            spriteHeight = 16;

            width = 16;
            height = 16;

            position.X = _owner.x;
            position.Y = _owner.y + (distance / 2);

            layer = 0.189f;

            origin.X = width / 2;
            origin.Y = height / 2;

            spriteOffset.X = width/2;
            spriteOffset.Y = height/2;

            spriteIndex = 28;

            owner = _owner;

            ownerStartPos = owner.position;
            startPos = this.position;
        }
        

        public override void FixedUpdate(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Moves only while playing and while the main player is alive. Otherwise it stays
            // where it is.
            if (Global.GAMESTATE == "PLAY" && Level.player.playerState == "ALIVE")
            {
                if (owner.isLanded)
                {
                    // Turns 0.025 rad per FixedUpdate, so one full turn takes about 251 updates.
                    rotation += 0.025f;
                }

                // With distance 48, angle 0 puts the link 48 px below the owner. At π/2 the
                // rotated vector is (-48, 0), which puts it to the left.
                position = owner.position + Vector2.Transform(new Vector2(0, distance), Matrix.CreateRotationZ(rotation * dir));

                if (owner == null)
                {
                    Main.level.removeThing(this);
                }
            }
        }
    }
}
