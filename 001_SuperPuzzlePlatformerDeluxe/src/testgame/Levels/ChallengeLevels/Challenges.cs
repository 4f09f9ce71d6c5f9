/*
 * Keeps the challenge list as shared static state: the index of the current challenge, eighteen
 * challenge names, and three eighteen-entry flag arrays that are the same length as the name list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels
{
    class Challenges
    {
        public static int currentChallenge;

        public static string[] challenges = {"Spikes" ,"Cannons","TNT","Drills","Chainsaws", "Cannons II", "Tower Down","TNT II","Morningstar",
                                             "Tower Up", "Fireballs", "Fireballs II", "Fire Spinners", "Icicles" , "Homing Missile", "Glass Splitters", "Morningstar II", "Beelzeblock"};

        /// <summary>
        /// The flag arrays are sized with the literal 18 rather than challenges.Length, so adding a
        /// name also means growing all three arrays.
        /// </summary>
        public static bool[] challengesUnlocks = new bool[18];

        public static bool[] challengesAlreadyUnlocked = new bool[18];

        public static bool[] challengesCleared = new bool[18];
    }
}
