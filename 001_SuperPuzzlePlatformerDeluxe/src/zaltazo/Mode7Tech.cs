namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Whether the tech mode-7 background has rendered this frame; Level.Draw clears it at the
    /// start of every frame.
    /// </summary>
    static class Mode7Tech
    {
        public static bool didRender;
    }
}
