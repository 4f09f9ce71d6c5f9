namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Who is asking for input. Any stands for every profile at once and holds no mappings.
    /// </summary>
    public enum SPPInputProfiles
    {
        SinglePlayer,
        MPPlayer1,
        MPPlayer2,
        HighscoreInput,
        Any
    }
}
