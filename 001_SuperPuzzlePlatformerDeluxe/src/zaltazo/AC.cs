using System;

namespace zaltazo
{
    /// <summary>
    /// Random helpers shared by the whole game. One generator serves every call.
    /// </summary>
    static class AC
    {
        private static Random random = new Random();

        /// <summary>
        /// One of the given values, each as likely as the others.
        /// </summary>
        public static int ChooseInt(params int[] a)
        {
            return a[random.Next(a.Length)];
        }

        public static float ChooseFloat(params float[] a)
        {
            return a[random.Next(a.Length)];
        }

        /// <summary>
        /// A whole number from 0 to max - 1, so RandomInt(n) == 1 is a one-in-n roll.
        /// </summary>
        public static int RandomInt(int max)
        {
            return random.Next(max);
        }

        /// <summary>
        /// A fraction in [0, 1).
        /// </summary>
        public static double RandomDouble()
        {
            return random.NextDouble();
        }
    }
}
