using System;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Handler of ACTimer.Elapsed.
    /// </summary>
    public delegate void TickEventHandler(object sender, EventArgs e);
}
