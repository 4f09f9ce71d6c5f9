namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer
{
    using SuperPuzzlePlatformerDeluxe.zaltazo;

    using Microsoft.Xna.Framework;

    public class PlayerOne : Player
    {
        /// <summary>
        /// First versus player, the mirror of PlayerTwo. The constructor places it near the centre
        /// of play area 1 and registers it as Level.playerOne. It keeps the type the base read from
        /// Global.currentPlayerType, so the sprite and stats the base constructor set are already
        /// this player's.
        /// </summary>
        public PlayerOne()
            : base(0)
        {
            this.id = 1;
            Level.playerOne = this;
            playerIndex = PlayerIndex.One;
            // Spawns width + 4 pixels left of the area's centre line and 16 pixels below its
            // vertical middle.
            position.X = Multiplayer.PLAY_AREA_1_OFFSET_X + Multiplayer.PLAY_AREA_1_WIDTH / 2 - width - 4;
            position.Y = Multiplayer.PLAY_AREA_1_OFFSET_Y + Multiplayer.PLAY_AREA_1_HEIGHT / 2 + 16;
            Multiplayer.PLAYER_ONE_STATE = "ALIVE";
            inputProfile = SPPInputProfiles.MPPlayer1;
            // Horizontal movement bounds for the left-hand play area: PlayerTwo's, 200 pixels to
            // the left, the distance between the two areas.
            minX = 3;
            maxX = 118;
        }
    }
}
