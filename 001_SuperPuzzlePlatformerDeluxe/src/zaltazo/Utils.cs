namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    static class Utils
    {
        /// <summary>
        /// Degrees times this gives radians.
        /// </summary>
        public static float ToRad = (float)(System.Math.PI / 180.0);
    }
}
