using Microsoft.Xna.Framework;
using System;
using System.Timers;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /**
    * Class used to run events at a time interval
    *
    */
    [Serializable]
    public class ACTimer
    {
        /// <summary>
        /// Interval is in milliseconds of game time; the default is 100.
        /// </summary>
        private double _interval = 100;

        /**
        * determines whether or not the timer is enabled
        *
        * @property Boolean
        */
        private bool _enabled;
        private double _time;

        public event TickEventHandler Elapsed;

        private ElapsedEventArgs _args;
        private Timer _internalTimer;
        public bool Finished;

        /**
        * Constructor
        *
        * @method Timer
        * @constructor
        */

        public ACTimer()
        {
            // Each timer registers itself with Main so that Main can drive Update.
            Main.AddTimer(this);
        }

        /**
        * Constructor
        *
        * @method Timer
        * @constructor
        * @param interval of Number
        * @optional
        */

        public ACTimer(double interval)
        {
            _interval = interval;
            Main.AddTimer(this);
        }

        /**
        * The inteval that the timer fires
        *
        * @method interval
        * @Number
        */
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Turning the timer off clears the elapsed time, so Start after Stop waits a full interval
        /// again.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (value == false)
                    _time = 0;
            }
        }

        /// <summary>
        /// Fires at most once per call, then resets to zero and drops any overshoot; with a 100 ms
        /// interval and 16.7 ms frames it fires after 7 frames, at 116.9 ms.
        /// </summary>
        public void Update(GameTime time)
        {
            if (Enabled)
            {
                _time += time.ElapsedGameTime.TotalMilliseconds;
                if (_time >= _interval)
                {
                    Call();
                    _time = 0;
                }
            }
        }

        /// <summary>
        /// Handlers get null event args and must not read them.
        /// </summary>
        public void Call()
        {
            if (Elapsed != null)
                Elapsed(this, null);
        }

        public void Start()
        {
            Enabled = true;
        }

        public void Stop()
        {
            Enabled = false;
        }
    }
}
