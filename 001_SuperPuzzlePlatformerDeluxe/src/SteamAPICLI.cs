/*
 * A static wrapper around one shared SharpSteam instance. Calls are forwarded to it only after
 * Init has reported success. Otherwise each call returns a fixed fallback: false, an empty string,
 * -1, or true for the two "failed" queries. Save data is mirrored into TempDirectory on disk:
 * FileRead makes sure a local file exists, overwrites it with the Steam contents when there are
 * any, and then opens the local copy; FileWrite writes the local copy first and then passes the
 * same data on. The leaderboard status queries run callbacks before reading, so polling them each
 * frame moves pending transfers forward.
 */
using System;
using System.IO;






namespace SuperPuzzlePlatformerDeluxe
{
    /* Steam CLI Wrapper file */
    class SteamAPICLI
    {
        /// <summary>
        /// Paths are built as TempDirectory + name by plain concatenation, so the value must end
        /// with a path separator for files to land inside the folder. The empty default makes names
        /// resolve against the current working directory.
        /// </summary>
        public static String TempDirectory = "";

        static SharpSteam _core = new SharpSteam();
        /// <summary>
        /// Only Init sets this flag, and calling Init again overwrites it with the latest result.
        /// Until it is true, every wrapper below skips _core entirely.
        /// </summary>
        static bool InitSuccess = false;

        public static void SetTempDirectory(String name)
        {
            TempDirectory = name;
            _core.SetTempDirectory(name);
        }

        public static bool Init()
        {
            InitSuccess = _core.Init();
            return InitSuccess;
        }

        public static void RunCallbacks()
        {
            if (InitSuccess)
            {
                _core.RunCallbacks();
            }
        }

        public static void Shutdown()
        {
            if (InitSuccess)
            {
                _core.Shutdown();
            }
        }

        /// <summary>
        /// Without a successful Init this returns false without contacting Steam, so false can mean
        /// either "not initialized" or "refused by SharpSteam". SetStat, StoreStats and
        /// IndicateAchievementProgress follow the same pattern.
        /// </summary>
        public static bool SetAchievement(String name)
        {
            bool ret = false;

            if (InitSuccess)
                ret = _core.SetAchievement(name);

            return ret;
        }

        public static bool StoreStats()
        {
            bool ret = false;

            if (InitSuccess)
                ret = _core.StoreStats();

            return ret;
        }

        public static bool SetStat(String name, int value)
        {
            bool ret = false;

            if (InitSuccess)
                ret = _core.SetStat(name, value);

            return ret;
        }

        public static bool IndicateAchievementProgress(String name, int value, int maxval)
        {
            bool ret = false;

            if (InitSuccess)
                ret = _core.IndicateAchievementProgress(name, value, maxval);

            return ret;
        }

        // pretty much copying steamworks filereadfile func
        public static System.IO.FileStream FileRead(String name)
        {
            // revertSave is a one-shot switch: the next read opens savegameBACKUP.sav instead of
            // the requested name and clears the flag, so later reads use their own names again.
            if (revertSave)
            {
                name = "savegameBACKUP.sav";
                revertSave = false;
            }

            // Creates the folder (a no-op if it exists) and an empty file when either is missing.
            // This guarantees that the final File.Open with FileMode.Open finds a file, even
            // offline.
            if (!System.IO.Directory.Exists(TempDirectory) || !System.IO.File.Exists(TempDirectory + name))
            {
                System.IO.Directory.CreateDirectory(TempDirectory);
                FileStream fs = System.IO.File.Create(TempDirectory + name);
                fs.Close();
            }
            if (InitSuccess)
            {
                string contents = _core.FileRead(name);
                // An empty result from SharpSteam leaves the local file untouched, so the existing
                // local copy is the one returned. Otherwise Truncate empties the file before the
                // Steam contents are written.
                if (contents != "")
                {

                    FileStream fs = System.IO.File.Open(TempDirectory + name, FileMode.Truncate);
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
                    sw.Write(contents);
                    sw.Flush();
                    sw.Close();
                }
                // The StreamWriter above was closed, which also closes fs, so this is the only
                // open handle; the caller owns the returned stream and must close it.
                return System.IO.File.Open(TempDirectory + name, System.IO.FileMode.Open);
            }
            else
            {
                return System.IO.File.Open(TempDirectory + name, System.IO.FileMode.Open);
            }
        }

        // a local file must exist in the temp directory to be able to save
        // this means even in offline mode - you gotta make the file first before trying to save
        // im implementing this using the steam API's file writer so it'll work with steam cloud saving and syncing
        // the file is saved it the temp directory folder... then run SteamAPI's FileWrite() method to save with steam cloud syncing
        public static bool FileWrite(String name, String data)
        {
            // Unlike FileRead, this does not create TempDirectory, so the folder must already
            // exist or File.Create throws.
            if (!System.IO.File.Exists(TempDirectory + name))
            {
                FileStream fs = System.IO.File.Create(TempDirectory + name);
                fs.Close();
            }
            FileStream fs2 = System.IO.File.Open(TempDirectory + name, FileMode.Truncate);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs2);
            sw.Write(data);
            sw.Flush();
            sw.Close();
            
            // The local file has already been rewritten at this point, so false here only means
            // the Steam copy was not written.
            if (InitSuccess)
            {
                return _core.FileWrite(name, data);
            }
            else
            {
                return false;
            }
        }

        public static String GetUsername()
        {
            String ret = "";

            if (InitSuccess)
                ret = _core.GetUsername();

            return ret;
        }

        /* leaderboard interface */

        public static bool LoadLeaderboard(String board, String type, int minRange, int maxRange)
        {
            bool ret = false;

            if (InitSuccess)
                ret = _core.LoadLeaderboard(board, type, minRange, maxRange);

            return ret;
        }

        // returns true once downloading has complete
        public static bool DownloadedLeaderboard(String board)
        {
            if (InitSuccess)
            {
                // Pumping callbacks inside the query lets a caller poll it in a loop without
                // calling RunCallbacks separately. The same applies to the upload and download
                // status checks below.
                RunCallbacks();
                return _core.DownloadedLeaderboard(board);
            }
            return false;
        }

        public static bool UploadScoreFailed()
        {
            if (InitSuccess)
            {
                RunCallbacks();
                return _core.UploadScoreFailed();
            }
            // Offline this reports failure rather than false, so a caller waiting for either
            // UploadScoreComplete or UploadScoreFailed sees failure at once. DownloadScoresFailed
            // does the same.
            return true;
        }

        public static bool UploadScoreComplete()
        {
            if (InitSuccess)
            {
                RunCallbacks();
                return _core.UploadScoreComplete();
            }
            return false;
        }

        public static bool DownloadScoresFailed()
        {
            if (InitSuccess)
            {
                RunCallbacks();
                return _core.DownloadScoresFailed();
            }
            return true;
        }

        /* leaderboard uploader interface */

        // start uploading score to a leaderboard board
        public static bool UploadScore(String board, int score, int details)
        {
            if (InitSuccess)
            {
                RunCallbacks();
                return _core.UploadScore(board, score, details);
            }
            return false;
        }

        // get the name of leaderboard entry at index
        public static String GetLeaderboardEntryName(String board, int index)
        {
            String ret = "";
            if (InitSuccess)
            {
                ret = _core.GetLeaderboardName(board, index);
            }
            return ret;
        }

        // get the score of leaderboard entry at index
        public static int GetLeaderboardEntryScore(String board, int index)
        {
            if (InitSuccess)
            {
                return _core.GetLeaderboardScore(board, index);
            }
            // -1 is the offline result for score, position and details alike.
            return -1;
        }

        public static int GetLeaderboardEntryPosition(String board, int index)
        {
            if (InitSuccess)
            {
                return _core.GetLeaderboardPosition(board, index);
            }
            return -1;
        }

        // get extra details 
        public static int GetLeaderboardEntryDetails(String board, int index)
        {
            if (InitSuccess)
            {
                return _core.GetLeaderboardDetails(board, index);
            }
            return -1;
        }

        public static void LogError(String message, String error)
        {
            if (InitSuccess)
            {
                // Before a successful Init, the message and error are dropped without any output.
                _core.ThrowException(message, error);
            }
        }

        /// <summary>
        /// Public so other code can request a backup read; FileRead consumes it and resets it to
        /// false.
        /// </summary>
        public static bool revertSave = false;
    }
}
