// Stands in for SharpSteam, the bridge to the Steam host (Steamworks: user, achievements and stats,
// leaderboards, cloud files) that SteamAPICLI calls. Steam is not on these machines, so this
// stand-in keeps all of it in memory for the run, filled only from what the game itself sends.
// Every request completes at once.
using System;
using System.Collections.Generic;

namespace SuperPuzzlePlatformerDeluxe
{
    /// <summary>
    /// In-memory Steam host for one run. Achievements, stats, leaderboards and cloud files start
    /// empty and are lost when the program ends; the local save file is what persists.
    /// </summary>
    public class SharpSteam
    {
        class LeaderboardEntry
        {
            public string name;
            public int score;
            public int details;
        }

        HashSet<string> achievements = new HashSet<string>();
        Dictionary<string, int> stats = new Dictionary<string, int>();
        Dictionary<string, string> cloudFiles = new Dictionary<string, string>();
        /// <summary>
        /// Each board holds one entry per user, sorted best first.
        /// </summary>
        Dictionary<string, List<LeaderboardEntry>> leaderboards = new Dictionary<string, List<LeaderboardEntry>>();

        // The last download requested: which board, "global" or "friends", and the first and last
        // rank asked for.
        string downloadBoard;
        string downloadType;
        int downloadFirst;
        int downloadLast;

        bool uploadComplete = false;

        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// Cloud files are kept in memory, so the local folder is not needed here.
        /// </summary>
        public void SetTempDirectory(string name)
        {
        }

        /// <summary>
        /// Requests complete when they are made, so no callback is ever pending.
        /// </summary>
        public void RunCallbacks()
        {
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// An achievement is set once; the first time stands in for Steam's pop-up with a line on
        /// standard output.
        /// </summary>
        public bool SetAchievement(string name)
        {
            if (achievements.Add(name))
            {
                Console.WriteLine("Achievement unlocked: " + name);
            }
            return true;
        }

        public bool StoreStats()
        {
            return true;
        }

        public bool SetStat(string name, int value)
        {
            stats[name] = value;
            return true;
        }

        /// <summary>
        /// As Steam does, progress is not shown for an achievement already set or for progress
        /// that has reached the goal.
        /// </summary>
        public bool IndicateAchievementProgress(string name, int value, int maxval)
        {
            if (achievements.Contains(name) || value >= maxval)
            {
                return false;
            }
            Console.WriteLine("Achievement progress: " + name + " " + value + "/" + maxval);
            return true;
        }

        /// <summary>
        /// "" when the file was never written this run, so the local copy is kept.
        /// </summary>
        public string FileRead(string name)
        {
            string data;
            if (cloudFiles.TryGetValue(name, out data))
            {
                return data;
            }
            return "";
        }

        public bool FileWrite(string name, string data)
        {
            cloudFiles[name] = data;
            return true;
        }

        public string GetUsername()
        {
            return Environment.UserName;
        }

        List<LeaderboardEntry> Board(string board)
        {
            List<LeaderboardEntry> entries;
            if (!leaderboards.TryGetValue(board, out entries))
            {
                entries = new List<LeaderboardEntry>();
                leaderboards[board] = entries;
            }
            return entries;
        }

        /// <summary>
        /// Ranks start at 1, so a range starting at 0 starts at rank 1. A "friends" download
        /// ignores the range and holds every friend's entry; the only user here is the player.
        /// </summary>
        public bool LoadLeaderboard(string board, string type, int minRange, int maxRange)
        {
            downloadBoard = board;
            downloadType = type;
            downloadFirst = Math.Max(minRange, 1);
            downloadLast = maxRange;
            return true;
        }

        public bool DownloadedLeaderboard(string board)
        {
            return board == downloadBoard;
        }

        public bool UploadScoreFailed()
        {
            return false;
        }

        /// <summary>
        /// True from the first upload on.
        /// </summary>
        public bool UploadScoreComplete()
        {
            return uploadComplete;
        }

        public bool DownloadScoresFailed()
        {
            return false;
        }

        /// <summary>
        /// The board keeps the player's best: a lower score leaves the entry as it was.
        /// </summary>
        public bool UploadScore(string board, int score, int details)
        {
            List<LeaderboardEntry> entries = Board(board);
            LeaderboardEntry mine = entries.Find(e => e.name == GetUsername());
            if (mine == null || score > mine.score)
            {
                entries.Remove(mine);
                entries.Add(new LeaderboardEntry { name = GetUsername(), score = score, details = details });
                entries.Sort((a, b) => b.score.CompareTo(a.score));
            }
            uploadComplete = true;
            return true;
        }

        /// <summary>
        /// The entry at index in the last download of this board, or null past its end. Entries
        /// are read from the board as it stands, so a score uploaded after the download is listed.
        /// </summary>
        LeaderboardEntry Entry(string board, int index)
        {
            if (board != downloadBoard)
            {
                return null;
            }
            List<LeaderboardEntry> entries = Board(board);
            if (downloadType == "friends")
            {
                entries = entries.FindAll(e => e.name == GetUsername());
            }
            else
            {
                if (downloadFirst + index > downloadLast)
                {
                    return null;
                }
                index += downloadFirst - 1;
            }
            if (index >= entries.Count)
            {
                return null;
            }
            return entries[index];
        }

        public string GetLeaderboardName(string board, int index)
        {
            LeaderboardEntry entry = Entry(board, index);
            return entry == null ? "" : entry.name;
        }

        public int GetLeaderboardScore(string board, int index)
        {
            LeaderboardEntry entry = Entry(board, index);
            return entry == null ? -1 : entry.score;
        }

        /// <summary>
        /// The entry's global rank, from 1.
        /// </summary>
        public int GetLeaderboardPosition(string board, int index)
        {
            LeaderboardEntry entry = Entry(board, index);
            return entry == null ? -1 : Board(board).IndexOf(entry) + 1;
        }

        public int GetLeaderboardDetails(string board, int index)
        {
            LeaderboardEntry entry = Entry(board, index);
            return entry == null ? -1 : entry.details;
        }

        /// <summary>
        /// Stands in for Steam's error report: the message and the error go to standard error.
        /// </summary>
        public void ThrowException(string message, string error)
        {
            Console.Error.WriteLine(message + error);
        }
    }
}
