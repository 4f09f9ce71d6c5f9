namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Horizontal alignment of a line of text about its position.
    /// </summary>
    public enum Align
    {
        Left,
        Center,
        Right
    }
}
