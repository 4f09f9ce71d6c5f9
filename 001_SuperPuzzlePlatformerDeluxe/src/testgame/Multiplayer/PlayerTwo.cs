/*
 * Represents player two in a multiplayer match. The constructor registers the instance as
 * Level.playerTwo, places it in the middle of the second play area, and binds it to the second
 * controller and input profile. Init then loads the sprite and movement values for the chosen
 * character type. The constructor has to run before Init, because Init reads the playerType the
 * constructor stores.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    using SuperPuzzlePlatformerDeluxe.zaltazo;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class PlayerTwo : Player
    {
        public PlayerTwo()
            : base(0)
        {
            this.id = 2;
            // Registered on construction, so creating another PlayerTwo replaces the reference
            // held by Level.
            Level.playerTwo = this;
            playerIndex = PlayerIndex.Two;
            // Centred on play area two, shifted left by the player's width plus 4 pixels, and
            // placed 16 pixels below the area's vertical middle.
            position.X = Multiplayer.PLAY_AREA_2_OFFSET_X + Multiplayer.PLAY_AREA_2_WIDTH / 2 - width - 4;
            position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y + Multiplayer.PLAY_AREA_2_HEIGHT / 2 + 16;
            Multiplayer.PLAYER_TWO_STATE = "ALIVE";
            inputProfile = SPPInputProfiles.MPPlayer2;
            playerType = Global.currentPlayerTwoType;
            // Horizontal limits for this player, given as fixed pixel values rather than derived
            // from the play area offsets.
            minX = 203;
            maxX = 318;
        }

        public override void Init()
        {
            // Base setup runs first, so the type-specific sprite, speed and jump values below
            // replace any values it assigns.
            base.Init();

            // Each case sets the sprite, speed, jump count and jump velocity. Ninja is the only
            // type with two jumps and the highest speed, 130. Jumpjet gets no jumps, zero jump
            // velocity and the lowest speed, 50.
            switch (playerType)
            {
                case playerTypes.Cape:

                    sprite = Main.content.Load<Texture2D>("Players/Default");

                    speed = 100f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.7f;
                    break;
                case playerTypes.Ninja:

                    sprite = Main.content.Load<Texture2D>("Players/Ninja");

                    speed = 130f;
                    numberOfJumps = 2;
                    jumpVelocity = 4.6f;
                    break;
                case playerTypes.Fighter:

                    sprite = Main.content.Load<Texture2D>("Players/Fighter");

                    speed = 90f;
                    jumpVelocity = 4.8f;
                    numberOfJumps = 1;
                    break;
                case playerTypes.Jumpjet:

                    sprite = Main.content.Load<Texture2D>("Players/Default");

                    speed = 50f;
                    numberOfJumps = 0;
                    jumpVelocity = 0f;
                    break;
                case playerTypes.Bomber:

                    sprite = Main.content.Load<Texture2D>("Players/Default");

                    speed = 90f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.7f;
                    break;
                case playerTypes.DuelWield:

                    sprite = Main.content.Load<Texture2D>("Players/DuelWield");

                    speed = 100f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.8f;
                    break;
                case playerTypes.Laser:

                    sprite = Main.content.Load<Texture2D>("Players/Laser");
          
                    speed = 100f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.6f;
                    break;
                case playerTypes.Rocket:

                    sprite = Main.content.Load<Texture2D>("Players/Rocketeer");
        
                    speed = 90f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.2f;
                    break;
                case playerTypes.Red:

                    sprite = Main.content.Load<Texture2D>("Players/Red");

                    speed = 110f;
                    numberOfJumps = 1;
                    jumpVelocity = 5.5f;
                    break;
                case playerTypes.Astro:

                    sprite = Main.content.Load<Texture2D>("Players/Astro");

                    speed = 90f;
                    numberOfJumps = 1;
                    jumpVelocity = 2.4f;
                    break;
                // Any type not listed above gets speed 90, one jump and jump velocity 4.9.
                default:

                    sprite = Main.content.Load<Texture2D>("Player/Default");

                    speed = 90f;
                    numberOfJumps = 1;
                    jumpVelocity = 4.9f;
                    break;
            }
        }
    }
}
