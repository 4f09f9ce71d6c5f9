/*
 * Holds eight challenge layouts as XML text in verbatim strings, along with shared static flag
 * arrays and a current-challenge index, and turns each string into a readable in-memory stream.
 * Initialize does this for each string in turn. It encodes the text to UTF-8 bytes, writes them
 * into a fresh MemoryStream and rewinds it, so a reader starts at the first byte of the XML
 * declaration. The stream fields are null until Initialize runs, so it has to be called before any
 * of them is read. Every member is static, so the whole program shares one copy of the names,
 * flags, index, strings and streams.
 */
using System.Text;
using System.IO;

namespace SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels
{
    /// <summary>
    /// Has no instance fields or methods, so creating an instance adds nothing. Static field
    /// initializers run before the class's static fields are first used, so the strings and arrays
    /// are ready before Initialize is called, while the eight stream fields stay null until it
    /// runs.
    /// </summary>
    class SpecialChallenges
    {
        /// <summary>
        /// Eight display names, listed in the same order as the eight stream fields below. Position
        /// 0 lines up with factorySpecial and position 7 with glitchSpecial, but only by
        /// declaration order: no code here links them. The three flag arrays are sized with a
        /// literal 8 rather than this array's Length, so adding a name here also means growing
        /// those arrays. The array is public and mutable, so any code can replace an entry.
        /// </summary>
        public static string[] challenges = {"Factory Special", "Forest Special", "Temple Special", "Rock Special", "Icecap Special", "Castle Special", "Moon Special", "Glitch Special"};
        /// <summary>
        /// A new bool array starts with every entry false, so all eight entries begin false.
        /// Nothing in this class reads or writes it. Because every user shares the one array
        /// object, a change made through any reference is seen everywhere.
        /// </summary>
        public static bool[] challengesUnlocks = new bool[8];
        /// <summary>
        /// A second eight-entry flag set, separate from challengesUnlocks, so the two can disagree
        /// for the same position, for example entry 3 true here and false there. It also starts all
        /// false and is untouched by this class.
        /// </summary>
        public static bool[] challengesAlreadyUnlocked = new bool[8];
        /// <summary>
        /// A third eight-entry flag array, all false until other code sets entries. No code here
        /// keeps it in step with the other two arrays, so any rule linking these flags lives with
        /// the callers.
        /// </summary>
        public static bool[] challengesCleared = new bool[8];

        /// <summary>
        /// Starts at 0, and nothing in this class changes or bounds it. Used as a position in the
        /// eight-entry arrays above, only 0 through 7 are valid; 8 or a negative value throws
        /// IndexOutOfRangeException when the element is accessed.
        /// </summary>
        public static int currentChallenge = 0;

        /// <summary>
        /// Null until Initialize runs; afterwards it holds the UTF-8 bytes of factorySpecialString
        /// with Position at 0. A reader that consumes the stream leaves Position at the end, so a
        /// second read gets no data unless the stream is rewound with Seek or Initialize builds a
        /// new one.
        /// </summary>
        public static MemoryStream factorySpecial;
        /// <summary>
        /// XML text that becomes factorySpecial's content. The verbatim string starts directly with
        /// the XML declaration, because a declaration preceded by any character, even whitespace,
        /// is not well-formed XML; each doubled quote inside a verbatim string yields one quote
        /// character. Under the challenge root come name, theme, outfit, time, spawndelay, an
        /// initial block of eight startup lines and a rows block of row lines, each line holding
        /// eight comma-separated integers. Indentation, tabs and the trailing blank text fall
        /// between elements, so they are whitespace rather than part of any value.
        /// </summary>
        public static string factorySpecialString =

@"<?xml version=""1.0""?>               
                <challenge>
                    <name>Factory Special</name>
	                    <theme>factory</theme>
                    <outfit>ninja</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>1, 1, 1, 1, 1, 1, 1, 1</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>6, 6, 6, 0, 0, 6, 6, 6</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>5, 5, 5, 0, 0, 5, 5, 5</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 1, 1, 0, 0, 1, 1, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 2, 2, 0, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 2, 2, 0, 0, 2, 2, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 3, 4, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>6, 0, 0, 3, 4, 0, 0, 6</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 6, 0, 0, 0, 0, 6, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 5, 5, 0, 0, 0</row>
              <row>2, 2, 1, 0, 0, 1, 2, 2</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 2, 2, 0, 0, 0</row>
              <row>2, 0, 5, 0, 0, 5, 0, 2</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>4, 1, 0, 0, 0, 0, 1, 3</row>
              <row>0, 0, 0, 5, 5, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 2, 2, 0, 0, 0</row>
              <row>6, 0, 0, 0, 0, 0, 0, 6</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 1, 1, 1, 1, 1, 1, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>2, 0, 0, 0, 0, 0, 0, 2</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>4, 0, 0, 0, 0, 0, 0, 3</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>4, 0, 0, 0, 0, 0, 0, 3</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 2, 2, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>4, 0, 0, 0, 0, 0, 0, 3</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>4, 0, 0, 0, 0, 0, 0, 3</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>2, 0, 0, 0, 0, 0, 0, 2</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";


        /// <summary>
        /// The second stream Initialize builds, in the same way as factorySpecial. If Initialize
        /// runs again, the field points to a new stream, while code that kept the old reference
        /// goes on reading the old one from wherever its Position was left.
        /// </summary>
        public static MemoryStream forestSpecial;
        /// <summary>
        /// Same element layout as the factory text, but some values have two digits, such as the
        /// row 10, 0, 0, 0, 0, 0, 0, 10. A parser must therefore split on commas rather than read
        /// fixed-width columns. That row's value text is 24 characters, 2 for each 10 plus 18 for
        /// six zeros with their separators, and it takes 35 bytes once wrapped in the row element.
        /// Only the first of the eight startup lines holds nonzero values.
        /// </summary>
        public static string forestSpecialString =

@"<?xml version=""1.0""?>                              
                <challenge>
                    <name>Forest Special</name>
	                    <theme>forest</theme>
                    <outfit>cape</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>9, 0, 0, 8, 8, 0, 0, 9</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
              <row>8, 0, 0, 0, 0, 0, 0, 8</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 8, 0, 0, 8, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 8, 8, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 8, 0, 0, 8, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>10, 0, 0, 0, 0, 0, 0, 10</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>8, 0, 0, 0, 0, 0, 0, 8</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 8, 0, 0, 0, 0, 0</row>
              <row>9, 0, 0, 0, 0, 0, 0, 9</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 8, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>10, 0, 0, 0, 0, 0, 0, 10</row>
              <row>0, 0, 9, 0, 8, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 9, 0, 8, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 9, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 9, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>8, 0, 0, 0, 0, 0, 0, 8</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 8, 8, 8, 8, 8, 8, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 8, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 8, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 13, 13, 13, 13, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 11, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The third stream Initialize builds. Its Length equals the byte count of
        /// ruinsSpecialString, which for this all-ASCII text is the same as the string's character
        /// count.
        /// </summary>
        public static MemoryStream ruinsSpecial;
        /// <summary>
        /// The first startup line repeats 13 in all eight columns, and the row values go up to 19.
        /// For example, one row holds 19, 16, 16, 19 in its middle four columns with zeros at both
        /// edges. As in every string here, the rows block ends in a long run of rows that are zero
        /// in all eight columns, so trimming trailing zero rows changes the document's length
        /// without changing any nonzero value.
        /// </summary>
        public static string ruinsSpecialString =
        
@"<?xml version=""1.0""?>                                                
                <challenge>
                    <name>Ruins Special</name>
	                    <theme>ruins</theme>
                    <outfit>fighter</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                    <initial>  <startup>13, 13, 13, 13, 13, 13, 13, 13</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
              <row>18, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 17</row>
              <row>5, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 5</row>
              <row>5, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 18, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 5, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 5</row>
              <row>0, 1, 0, 0, 0, 0, 17, 0</row>
              <row>5, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 5, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 18, 0, 13, 0, 17, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 13, 5, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 19, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 17, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 5, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 19, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 5, 0, 0, 1, 0</row>
              <row>0, 0, 0, 0, 5, 0, 0, 0</row>
              <row>5, 5, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 13, 13, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 19, 16, 16, 19, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>19, 0, 0, 0, 0, 0, 0, 19</row>
              <row>0, 0, 0, 13, 13, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 5, 5, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 19</row>
              <row>0, 1, 1, 0, 0, 1, 1, 0</row>
              <row>19, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The fourth stream. A MemoryStream created with no arguments is writable and resizable,
        /// so its Length after Initialize is the encoded text length and stays that way only as
        /// long as nothing writes to it.
        /// </summary>
        public static MemoryStream rockSpecial;
        /// <summary>
        /// Two of the eight startup lines hold nonzero values, and the row values reach 22. Some
        /// rows are left-right mirror images, such as 20, 0, 0, 0, 0, 0, 0, 20, while others are
        /// not, such as 0, 20, 20, 20, 0, 20, 20, 0, so code reading these rows cannot assume
        /// symmetry between the left and right halves.
        /// </summary>
        public static string rockSpecialString =
        
@"<?xml version=""1.0""?>                                                                                  
                <challenge>
                    <name>Rock Special</name>
	                    <theme>rock</theme>
                    <outfit>cyborg</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>1, 0, 0, 1, 1, 0, 0, 1</startup>
              <startup>0, 0, 0, 1, 1, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>0, 0, 0, 22, 0, 0, 0, 0</row>
              <row>0, 0, 0, 20, 20, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>20, 0, 0, 0, 0, 0, 0, 20</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 20, 20, 0, 0, 0</row>
              <row>0, 1, 0, 0, 0, 0, 1, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>20, 0, 0, 0, 0, 0, 0, 20</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 1, 0, 0, 0, 0, 1, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 20, 20, 20, 0, 20, 20, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 20, 20, 0, 20, 20, 20, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 20, 20, 20, 20, 20, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>21, 0, 0, 0, 0, 0, 0, 21</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 1, 0, 0, 1, 0, 0</row>
              <row>0, 0, 0, 20, 20, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 22, 0, 0, 0, 0, 0</row>
              <row>1, 0, 20, 20, 20, 20, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>20, 20, 20, 20, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 20, 20, 20, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 20, 20, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 20, 20, 20</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>20, 20, 20, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The fifth stream. Each call to Initialize writes the full encoded text from offset 0 of
        /// a brand-new stream, so the content never carries leftover bytes from an earlier call.
        /// </summary>
        public static MemoryStream iceSpecial;
        /// <summary>
        /// Unlike the other strings, seven of its eight startup lines hold nonzero values, and only
        /// the last one is all zero. A startup line can carry two-digit values in every column: 23,
        /// 23, 23, 23, 23, 23, 23, 23 is 30 characters, 16 for digits and 14 for the seven
        /// comma-space separators, and 49 bytes once wrapped in the startup element.
        /// </summary>
        public static string iceSpecialString =
        
@"<?xml version=""1.0""?>                                                                                                
                <challenge>
                    <name>Icecap Special</name>
	                    <theme>ice</theme>
                    <outfit>dualwield</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>23, 23, 23, 23, 23, 23, 23, 23</startup>
              <startup>23, 23, 23, 23, 23, 23, 23, 23</startup>
              <startup>27, 23, 23, 23, 23, 23, 23, 27</startup>
              <startup>26, 0, 0, 0, 0, 0, 0, 25</startup>
              <startup>26, 0, 0, 0, 0, 0, 0, 25</startup>
              <startup>26, 0, 0, 0, 0, 0, 0, 25</startup>
              <startup>26, 0, 0, 0, 0, 0, 0, 25</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>0, 24, 24, 0, 0, 24, 24, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 24, 24, 24, 24, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>24, 24, 0, 0, 0, 0, 24, 24</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 26, 0, 0, 25, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 26, 0, 0, 0, 0, 25, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 24, 24, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 25, 0, 0, 26, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 24, 0, 0, 0, 0, 24, 0</row>
              <row>0, 0, 25, 0, 0, 26, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 23, 23, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>24, 24, 0, 0, 0, 0, 24, 24</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 25, 13, 0, 0, 13, 26, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 24, 24, 24, 24, 24, 24, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>27, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 27</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The sixth stream. Initialize pairs it with castleSpecialString by naming both fields
        /// directly, so renaming, adding or reordering strings needs the matching edit in
        /// Initialize.
        /// </summary>
        public static MemoryStream castleSpecial;
        /// <summary>
        /// The only one of the eight strings with a power element. It holds 1 and sits after time
        /// on the same line, separated by tabs that count as whitespace between elements, so a
        /// reader expecting a fixed sequence of elements has to allow for it. The startup grid
        /// fills the first line with eight 1 values and places 28 at both ends of the second line.
        /// </summary>
        public static string castleSpecialString =
        
@"<?xml version=""1.0""?>                                                                                                
                <challenge>
                    <name>Mansion Special</name>
	                    <theme>mansion</theme>
                    <outfit>rocket</outfit>
                    <time>30</time>				<power>1</power>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>1, 1, 1, 1, 1, 1, 1, 1</startup>
              <startup>28, 0, 1, 0, 0, 1, 0, 28</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>0, 19, 0, 1, 1, 0, 19, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>29, 0, 0, 0, 0, 0, 0, 29</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 19, 19, 0, 0, 0</row>
              <row>19, 0, 0, 0, 0, 0, 0, 19</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 29, 29, 0, 0, 29, 29, 0</row>
              <row>0, 0, 0, 13, 13, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>28, 29, 0, 19, 19, 0, 29, 28</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 29, 0, 0, 29, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 0, 30, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 0, 0, 0, 0, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 1, 0, 0, 1, 0, 0</row>
              <row>19, 0, 0, 0, 0, 0, 0, 19</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 1, 0, 0, 1, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>28, 0, 0, 0, 0, 0, 0, 28</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The seventh stream. Seek, Read and Position work over the whole in-memory buffer, so a
        /// consumer can rewind it with Seek(0, SeekOrigin.Begin), as Initialize does, instead of
        /// rebuilding it.
        /// </summary>
        public static MemoryStream moonSpecial;
        /// <summary>
        /// The first row is 32, 0, 0, 35, 0, 0, 0, 31, and every row here with 32 in the first
        /// column ends with 31 in the last. The values 31, 32 and 35 appear in no other string,
        /// while 33 and 34 also appear in the glitch text. Only the first of its startup lines is
        /// nonzero.
        /// </summary>
        public static string moonSpecialString =
        
@"<?xml version=""1.0""?>                                
                <challenge>
                    <name>Moon Special</name>
	                    <theme>moon</theme>
                    <outfit>space</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>1, 34, 0, 34, 0, 34, 0, 1</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>32, 0, 0, 35, 0, 0, 0, 31</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 34, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 34, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>32, 0, 0, 33, 0, 0, 0, 31</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>34, 0, 0, 0, 0, 0, 34, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 34, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 34, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 13, 13, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 1, 0, 0, 1, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>32, 0, 0, 0, 0, 0, 0, 31</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 34, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// The eighth and last stream Initialize builds, matching the last entry of challenges by
        /// position.
        /// </summary>
        public static MemoryStream glitchSpecial;
        /// <summary>
        /// Mixes values that appear in the other strings, such as 20 and 21, 24 to 26, and 33 and
        /// 34, and adds 36, which no other string uses. It shares the ninja outfit value with the
        /// factory text. Two startup lines are nonzero: 1, 1, 5, 1, 1, 5, 1, 1, and a second line
        /// with 4 and 3 at its ends.
        /// </summary>
        public static string glitchSpecialString =
  
@"<?xml version=""1.0""?>                                                
                <challenge>
                    <name>Glitch Special</name>
	                    <theme>glitch</theme>
                    <outfit>ninja</outfit>
                    <time>30</time>
                	<spawndelay>70</spawndelay>
                	<initial>  <startup>1, 1, 5, 1, 1, 5, 1, 1</startup>
              <startup>4, 0, 0, 0, 0, 0, 0, 3</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
              <startup>0, 0, 0, 0, 0, 0, 0, 0</startup>
  </initial>       <rows>
          <row>0, 0, 5, 6, 6, 5, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 5, 0, 0, 0, 0, 5, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>8, 0, 0, 0, 0, 0, 0, 8</row>
              <row>0, 0, 0, 9, 9, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 36, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 8, 8, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 19, 19, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>18, 0, 0, 0, 36, 0, 0, 17</row>
              <row>0, 0, 0, 5, 5, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 5, 0, 0, 0, 0, 5, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 1, 0, 0, 0, 0, 1, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>20, 20, 5, 0, 36, 5, 20, 20</row>
              <row>21, 0, 0, 0, 0, 0, 0, 21</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 1, 1, 1, 1, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 20, 0, 0, 20, 0, 0</row>
              <row>0, 1, 1, 0, 0, 1, 1, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 36, 0, 0, 0</row>
              <row>0, 0, 24, 0, 0, 24, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 26, 0, 0, 0, 0, 25, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>26, 0, 0, 0, 0, 0, 0, 25</row>
              <row>0, 0, 0, 1, 1, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 1, 1, 0, 0, 1, 1, 0</row>
              <row>0, 0, 0, 0, 0, 36, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 24, 24, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>1, 0, 28, 0, 0, 28, 0, 1</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 34, 0, 0, 0, 34, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 36, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>33, 0, 0, 0, 0, 0, 0, 33</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              <row>0, 0, 0, 0, 0, 0, 0, 0</row>
              </rows>
                </challenge>
                ";

        /// <summary>
        /// Converts each of the eight XML strings into its stream with the same four steps: create
        /// the stream, encode to bytes, write, rewind. It must run before any stream field is read,
        /// since those fields are null until then. Calling it again builds eight new streams from
        /// the strings as they stand at that moment, so a string field changed before the call
        /// shows up in the new stream. If a step throws, fields assigned by earlier blocks keep
        /// their new streams and later ones keep their previous values.
        /// </summary>
        public static void Initialize()
        {
            // One encoder serves all eight conversions. Built with no arguments, its GetBytes
            // output carries no byte-order mark, and invalid characters are replaced rather than
            // causing a throw. Every character in these strings is ASCII, so each becomes exactly
            // one byte: the 21-character XML declaration becomes 21 bytes, and the first byte of
            // each stream is its opening angle bracket.
            UTF8Encoding encoding = new UTF8Encoding();

            // An expandable stream with no initial capacity; the Write below grows its buffer to
            // fit. This assignment replaces whatever factorySpecial referred to before.
            factorySpecial = new MemoryStream();
            // Encodes the whole string in one call, and the array length is the number of bytes
            // the stream will hold. For example, each all-zero row element takes 33 bytes, not
            // counting its indentation: 22 characters of values and separators plus 11 of element
            // markup.
            byte[] encodedFactorySpecial = encoding.GetBytes(factorySpecialString);
            // Copies every byte of the array, from offset 0 for its full Length. Afterwards the
            // stream's Position and Length both equal the array length.
            factorySpecial.Write(encodedFactorySpecial, 0, encodedFactorySpecial.Length);
            // Rewinds to the start. Without this, Position stays at Length, the first Read returns
            // 0 bytes, and an XML reader would find no root element instead of the document.
            factorySpecial.Seek(0, SeekOrigin.Begin);

            // The forest block follows the same four steps as the factory block. Each block uses
            // its own local byte array, so no two streams are written from a shared buffer.
            forestSpecial = new MemoryStream();
            // Values are stored as text, not as numbers, so each 10 in a row such as 10, 0, 0, 0,
            // 0, 0, 0, 10 contributes two bytes, one per ASCII digit.
            byte[] encodedForestSpecial = encoding.GetBytes(forestSpecialString);
            // The stream is fresh, so writing starts at Position 0 and leaves no gap or prefix in
            // front of the XML.
            forestSpecial.Write(encodedForestSpecial, 0, encodedForestSpecial.Length);
            // Seek returns the new position, 0 here, and that return value is ignored; the call
            // matters only for resetting Position.
            forestSpecial.Seek(0, SeekOrigin.Begin);

            // The ruins block. Each block touches only its own field and local array, so the order
            // of the eight blocks does not change any stream's content.
            ruinsSpecial = new MemoryStream();
            // The resulting array length matches ruinsSpecialString.Length exactly, because no
            // character in the text needs more than one UTF-8 byte.
            byte[] encodedRuinsSpecial = encoding.GetBytes(ruinsSpecialString);
            // After this call Position and Length are equal, so reading from here would return
            // nothing; the Seek below is what makes the stream readable.
            ruinsSpecial.Write(encodedRuinsSpecial, 0, encodedRuinsSpecial.Length);
            // Resets Position to 0 so whatever reads ruinsSpecial starts at the XML declaration
            // rather than at the end of the data.
            ruinsSpecial.Seek(0, SeekOrigin.Begin);

            // The rock block. This assignment drops the reference to any earlier rockSpecial
            // stream; code still holding that older stream keeps it and sees none of the new data.
            rockSpecial = new MemoryStream();
            // Two-digit values such as 20 and 22 in this text become two bytes each, so the byte
            // count grows with the number of digits, not with the number of values.
            byte[] encodedRockSpecial = encoding.GetBytes(rockSpecialString);
            // Copies the full encoded text into the stream's own buffer, leaving Position at the
            // final byte count.
            rockSpecial.Write(encodedRockSpecial, 0, encodedRockSpecial.Length);
            // Puts Position back at 0. Only Position changes; Length keeps the full byte count.
            rockSpecial.Seek(0, SeekOrigin.Begin);

            // The ice block. The stream is built in the same four steps, even though this text has
            // the most nonzero startup lines of the eight.
            iceSpecial = new MemoryStream();
            // Every startup line like 23, 23, 23, 23, 23, 23, 23, 23 encodes to 30 bytes of
            // values, one per character.
            byte[] encodedIceSpecial = encoding.GetBytes(iceSpecialString);
            // Writes the complete encoded document, so readers see the whole XML text, including
            // the whitespace between elements.
            iceSpecial.Write(encodedIceSpecial, 0, encodedIceSpecial.Length);
            // Rewinds so the first byte read is the start of the XML declaration.
            iceSpecial.Seek(0, SeekOrigin.Begin);

            // The castle block. It reads castleSpecialString by its field name, so this pairing
            // holds regardless of the text inside the XML.
            castleSpecial = new MemoryStream();
            // Encodes the extra power element along with the rest; its tabs and digits are ASCII,
            // so they add one byte per character like everything else.
            byte[] encodedCastleSpecial = encoding.GetBytes(castleSpecialString);
            // Fills the new stream from offset 0 with every encoded byte, leaving Position equal
            // to the array length.
            castleSpecial.Write(encodedCastleSpecial, 0, encodedCastleSpecial.Length);
            // Returns Position to 0 so the stream is ready to read from the beginning.
            castleSpecial.Seek(0, SeekOrigin.Begin);

            // The moon block, the seventh of eight, built with the same steps and the shared
            // encoder.
            moonSpecial = new MemoryStream();
            // The values 31 to 35 in this text are each two ASCII bytes in the encoded array.
            byte[] encodedMoonSpecial = encoding.GetBytes(moonSpecialString);
            // Writes the encoded bytes as one block; MemoryStream grows its buffer as needed to
            // hold them.
            moonSpecial.Write(encodedMoonSpecial, 0, encodedMoonSpecial.Length);
            // Without this rewind, Position would remain at the end and a reader would get zero
            // bytes from moonSpecial.
            moonSpecial.Seek(0, SeekOrigin.Begin);

            // The glitch block, last of the eight. Once it finishes, every stream field is
            // non-null and positioned at 0.
            glitchSpecial = new MemoryStream();
            // Encodes the glitch text, including the value 36 that no other string uses, at one
            // byte per digit.
            byte[] encodedGlitchSpecial = encoding.GetBytes(glitchSpecialString);
            // Copies every encoded byte into glitchSpecial, leaving Position and Length equal.
            glitchSpecial.Write(encodedGlitchSpecial, 0, encodedGlitchSpecial.Length);
            // The final rewind. After it, all eight streams start at Position 0 until a consumer
            // reads from them.
            glitchSpecial.Seek(0, SeekOrigin.Begin);
        }
    }
}
