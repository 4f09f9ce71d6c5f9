using System;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    static class TimeFormat
    {
        /// <summary>
        /// Seconds as M:SS, or H:MM:SS from an hour up, followed by the given number of decimals
        /// of the second (cut, not rounded). Example: formatTime(75.456f, 2) is "1:15.45".
        /// </summary>
        public static string formatTime(float seconds, int decimals = 0)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            int hours = (int)time.TotalHours;

            string text = hours > 0
                ? hours + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00")
                : time.Minutes + ":" + time.Seconds.ToString("00");

            if (decimals > 0)
            {
                double fraction = seconds - Math.Floor(seconds);
                text += "." + ((int)(fraction * Math.Pow(10, decimals))).ToString(new string('0', decimals));
            }

            return text;
        }
    }
}
