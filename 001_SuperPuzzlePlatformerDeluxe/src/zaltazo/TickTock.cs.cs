/*
 * Creates an ACTimer from the given tick count and enables it as soon as the object is
 * constructed.
 */
using System;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class TickTock
    {
        public ACTimer timer;
        public int ticks;

        public TickTock(int _ticks, System.Func<object,
            System.Timers.ElapsedEventArgs> handler)
        {
            timer = new ACTimer(_ticks);
            timer.Enabled = true;
        }
    }
}
