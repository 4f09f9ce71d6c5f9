/*
 * Holds the game's high-score data as static, process-wide tables, and restores them to their
 * starting contents on demand. Each level table is a 10-by-3 string grid of name, score and a
 * third text column, sorted from highest score down. An 8-by-2 integer grid and an 8-entry title
 * array sit alongside the level tables. Any code can read or overwrite these fields directly.
 * reset swaps every field for a fresh array built from the same literals, so references taken
 * before a reset keep pointing at the old arrays.
 */
using System;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Highscore
{
    /// <summary>
    /// Has only static members, so there is one shared copy of every table and no instance ever
    /// needs to be created.
    /// </summary>
    public class Highscores
    {
        /// <summary>
        /// Eight rows of two ints, each starting as 0 then -1. An entry is read as [row, column]
        /// with row 0 to 7 and column 0 or 1, and indexing past either bound throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int[,] localGlobalHighscores = { { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }};
        /// <summary>
        /// Eight titles at indexes 0 to 7, the same count as the rows of localGlobalHighscores. The
        /// level tables below number nine, level0 through level8, so only the first eight have a
        /// title at the matching index.
        /// </summary>
        public static String[] levels = { "Troublesome Tech", "War of the Woods", "Retro Relic", "Cookin Caves", "Icy Island", "Mansion Mania", "Sadistic Satellite", "Glitch Level" };
        /// <summary>
        /// Row r holds [r,0] the name, [r,1] the score and [r,2] a third label, giving GetLength(0)
        /// of 10 and GetLength(1) of 3. Scores are strings, so comparing them needs int.Parse:
        /// ordinal order puts "8" after "50", while the numbers run 50 then 8.
        /// </summary>
        public static String[,] level0 =
        {
            {"Bob",  "50", "cape" },
            {"Allen",  "30", "jetpack" },
            {"joe",  "15", "cape" },
            {"Stensen",    "10", "fighter" }, 
            {"Fredrick",  "8","cape" }, 
            {"Martinez",    "7", "fighter" }, 
            {"Rodregezzz", "6", "jetpack" }, 
            {"pooplol",    "5", "jetpack" }, 
            {"broman",  "4", "fighter" }, 
            {"bab", "3", "cape" }
        };
        /// <summary>
        /// Same layout as level0, with scores from 20000 down to 200. Rows stay in descending score
        /// order, so the top entry is row 0 and the lowest is row 9.
        /// </summary>
        public static String[,] level1 =
        {
            {"Bob",  "20000", "cape" },
            {"Allen",  "15000", "jetpack" },
            {"joe",  "10000", "cape" },
            {"stan",    "5000", "fighter" }, 
            {"Fred",  "2500","cape" }, 
            {"Jill",    "1000", "fighter" }, 
            {"Molly", "800", "jetpack" }, 
            {"Lee", "600", "jetpack" }, 
            {"Jack", "400", "cape" }, 
            {"Sarah",  "200", "cape" }
            


        };
        public static String[,] level2 =
        {
            {"Bob",  "30000", "rocket" },
            {"Allen",  "20000", "cape" },
            {"joe",  "10000", "fighter" },
            {"stan",    "5000", "fighter" }, 
            {"Fred",  "2500","cape" }, 
            {"Jill",    "1000", "rocket" }, 
            {"Molly", "800", "jetpack" }, 
            {"Lee", "600", "jetpack" }, 
            {"Jack", "400", "cape" }, 
            {"Sarah",  "200", "jetpack" }
        };
        /// <summary>
        /// Third-column labels vary more here than in most tables, but nothing in this class checks
        /// or limits that column's text.
        /// </summary>
        public static String[,] level3 =
        {
            {"Bob",  "40000", "duelwield" },
            {"Allen",  "36000", "rocket" },
            {"joe",  "20000", "jetpack" },
            {"stan",    "12000", "cape" }, 
            {"Fred",  "5000","rocket" }, 
            {"Jill",    "2500", "fighter" }, 
            {"Molly", "1200", "jetpack" }, 
            {"Lee", "800", "rocket" }, 
            {"Jack", "600", "cape" }, 
            {"Sarah",  "400", "fighter" }
        };
        /// <summary>
        /// level4 and level5 start with identical contents, yet each literal creates its own array,
        /// so writing to one leaves the other unchanged.
        /// </summary>
        public static String[,] level4 =
        {
            {"Bob",  "30000", "cape" },
            {"Allen",  "20000", "jetpack" },
            {"joe",  "10000", "cape" },
            {"stan",    "5000", "fighter" }, 
            {"Fred",  "2500","cape" }, 
            {"Jill",    "1000", "fighter" }, 
            {"Molly", "800", "jetpack" }, 
            {"Lee", "600", "jetpack" }, 
            {"Jack", "400", "fighter" }, 
            {"Sarah",  "200", "cape" }
        };
        public static String[,] level5 =
        {
            {"Bob",  "30000", "cape" },
            {"Allen",  "20000", "jetpack" },
            {"joe",  "10000", "cape" },
            {"stan",    "5000", "fighter" }, 
            {"Fred",  "2500","cape" }, 
            {"Jill",    "1000", "fighter" }, 
            {"Molly", "800", "jetpack" }, 
            {"Lee", "600", "jetpack" }, 
            {"Jack", "400", "fighter" }, 
            {"Sarah",  "200", "cape" }
        };
        /// <summary>
        /// Scores run from 60000 down to 600. Like every level table it has exactly ten rows, and
        /// arrays cannot grow, so a new entry can only take a place by overwriting an existing row.
        /// </summary>
        public static String[,] level6 =
        {
            {"Bob",  "60000", "cape" },
            {"Allen",  "40000", "jetpack" },
            {"joe",  "25000", "cape" },
            {"stan",    "10000", "fighter" }, 
            {"Fred",  "6000","cape" }, 
            {"Jill",    "3500", "fighter" }, 
            {"Molly", "2000", "jetpack" }, 
            {"Lee", "1500", "jetpack" }, 
            {"Jack", "1000", "fighter" }, 
            {"Sarah",  "600", "cape" }
        };
        /// <summary>
        /// level7 and level8 hold the same names and scores and differ only in the third column of
        /// row 0.
        /// </summary>
        public static String[,] level7 =
        {
            {"Bob",  "80000", "astro" },
            {"Allen",  "60000", "jetpack" },
            {"joe",  "45000", "cape" },
            {"stan",    "30000", "fighter" }, 
            {"Fred",  "16000","cape" }, 
            {"Jill",    "8000", "fighter" }, 
            {"Molly", "5000", "jetpack" }, 
            {"Lee", "3000", "jetpack" }, 
            {"Jack", "2000", "fighter" }, 
            {"Sarah",  "1000", "cape" }
        };
        public static String[,] level8 =
        {
            {"Bob",  "80000", "cape" },
            {"Allen",  "60000", "jetpack" },
            {"joe",  "45000", "cape" },
            {"stan",    "30000", "fighter" }, 
            {"Fred",  "16000","cape" }, 
            {"Jill",    "8000", "fighter" }, 
            {"Molly", "5000", "jetpack" }, 
            {"Lee", "3000", "jetpack" }, 
            {"Jack", "2000", "fighter" }, 
            {"Sarah",  "1000", "cape" }
        };
        /// <summary>
        /// Restores every field by assigning new arrays rather than clearing the current ones. The
        /// literals repeat the field initializers, so a change to a starting table has to be made
        /// in both places for a reset to match a fresh start.
        /// </summary>
        public static void reset()
        {
            // Replacing rather than mutating means any variable that copied the old array
            // reference still sees the pre-reset values after this runs.
            localGlobalHighscores = new int[,] { { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 } };
            // Each level table gets a new 10-by-3 array whose rows match its initializer row for
            // row, with the same names, scores and labels.
            level0 = new String[,] {
                {"Bob",  "50", "cape" },
            {"Allen",  "30", "jetpack" },
            {"joe",  "15", "cape" },
            {"Stensen",    "10", "fighter" }, 
            {"Fredrick",  "8","cape" }, 
            {"Martinez",    "7", "fighter" }, 
            {"Rodregezzz", "6", "jetpack" }, 
            {"pooplol",    "5", "jetpack" }, 
            {"broman",  "4", "fighter" }, 
            {"bab", "3", "cape" }
            };
        
            level1 = new String[,] {
                {"Bob",  "20000", "cape" },
                {"Allen",  "15000", "jetpack" },
                {"joe",  "10000", "cape" },
                {"stan",    "5000", "fighter" }, 
                {"Fred",  "2500","cape" }, 
                {"Jill",    "1000", "fighter" }, 
                {"Molly", "800", "jetpack" }, 
                {"Lee", "600", "jetpack" }, 
                {"Jack", "400", "cape" }, 
                {"Sarah",  "200", "cape" }
            };
            level2 = new String[,] {
                {"Bob",  "30000", "rocket" },
                {"Allen",  "20000", "cape" },
                {"joe",  "10000", "fighter" },
                {"stan",    "5000", "fighter" }, 
                {"Fred",  "2500","cape" }, 
                {"Jill",    "1000", "rocket" }, 
                {"Molly", "800", "jetpack" }, 
                {"Lee", "600", "jetpack" }, 
                {"Jack", "400", "cape" }, 
                {"Sarah",  "200", "jetpack" }
            };
            level3 = new String[,] {
                {"Bob",  "40000", "duelwield" },
                {"Allen",  "36000", "rocket" },
                {"joe",  "20000", "jetpack" },
                {"stan",    "12000", "cape" }, 
                {"Fred",  "5000","rocket" }, 
                {"Jill",    "2500", "fighter" }, 
                {"Molly", "1200", "jetpack" }, 
                {"Lee", "800", "rocket" }, 
                {"Jack", "600", "cape" }, 
                {"Sarah",  "400", "fighter" }
            };
            level4 = new String[,] {
            {"Bob",  "30000", "cape" },
                {"Allen",  "20000", "jetpack" },
                {"joe",  "10000", "cape" },
                {"stan",    "5000", "fighter" }, 
                {"Fred",  "2500","cape" }, 
                {"Jill",    "1000", "fighter" }, 
                {"Molly", "800", "jetpack" }, 
                {"Lee", "600", "jetpack" }, 
                {"Jack", "400", "fighter" }, 
                {"Sarah",  "200", "cape" }
            };
            level5 = new String[,] {
                {"Bob",  "30000", "cape" },
                {"Allen",  "20000", "jetpack" },
                {"joe",  "10000", "cape" },
                {"stan",    "5000", "fighter" }, 
                {"Fred",  "2500","cape" }, 
                {"Jill",    "1000", "fighter" }, 
                {"Molly", "800", "jetpack" }, 
                {"Lee", "600", "jetpack" }, 
                {"Jack", "400", "fighter" }, 
                {"Sarah",  "200", "cape" }
            };
            level6 = new String[,] {
                {"Bob",  "60000", "cape" },
                {"Allen",  "40000", "jetpack" },
                {"joe",  "25000", "cape" },
                {"stan",    "10000", "fighter" }, 
                {"Fred",  "6000","cape" }, 
                {"Jill",    "3500", "fighter" }, 
                {"Molly", "2000", "jetpack" }, 
                {"Lee", "1500", "jetpack" }, 
                {"Jack", "1000", "fighter" }, 
                {"Sarah",  "600", "cape" }
            };
            // As in the initializers, level7 and level8 differ only in row 0's third column, so
            // resetting one never copies from the other.
            level7 = new String[,] {
                 {"Bob",  "80000", "astro" },
                {"Allen",  "60000", "jetpack" },
                {"joe",  "45000", "cape" },
                {"stan",    "30000", "fighter" }, 
                {"Fred",  "16000","cape" }, 
                {"Jill",    "8000", "fighter" }, 
                {"Molly", "5000", "jetpack" }, 
                {"Lee", "3000", "jetpack" }, 
                {"Jack", "2000", "fighter" }, 
                {"Sarah",  "1000", "cape" }
            };
            level8 = new String[,] {
                 {"Bob",  "80000", "cape" },
                {"Allen",  "60000", "jetpack" },
                {"joe",  "45000", "cape" },
                {"stan",    "30000", "fighter" }, 
                {"Fred",  "16000","cape" }, 
                {"Jill",    "8000", "fighter" }, 
                {"Molly", "5000", "jetpack" }, 
                {"Lee", "3000", "jetpack" }, 
                {"Jack", "2000", "fighter" }, 
                {"Sarah",  "1000", "cape" }
            };
        }
    }
}
