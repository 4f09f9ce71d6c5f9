/*
 * Wraps a native Steam bridge library behind static methods that the game calls instead of the raw
 * entry points. Init records whether the native layer started, and that InitSuccess flag gates
 * almost every other call: when it is false the wrappers return a fixed fallback (false, true, -1
 * or an empty string) without calling into native code. Save files go through per-user isolated
 * storage, which acts as the local copy: FileWrite writes locally and then to the cloud, and
 * FileRead overwrites the local copy with cloud data before opening it. The leaderboard status
 * queries pump RunCallbacks first, so callers can poll them every frame after starting an upload
 * or download.
 */
using System;
using System.IO;
using System.Text;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;

namespace SuperPuzzlePlatformerDeluxe
{
    class SteamAPI
    {
        /// <summary>
        /// Native entry points. Strings are passed as StringBuilder, as single-byte text where
        /// CharSet.Ansi is set, and Boolean results come back as one-byte values through MarshalAs
        /// U1.
        /// </summary>
        [DllImport("SharpSteam", EntryPoint = "DLL_SteamAPI_Init")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_Init();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_RunCallbacks", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_RunCallbacks();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_Shutdown", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_Shutdown();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_SetTempDirectory", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_SetTempDirectory(StringBuilder data);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_SetAchievement", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_SetAchievement(StringBuilder data);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_StoreStats", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_StoreStats();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_SetStat", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_SetStat(StringBuilder name, int value);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_IndicateAchievementProgress", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_IndicateAchievementProgress(StringBuilder name, int value, int maxval);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetFileSize", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DLL_SteamAPI_GetFileSize(StringBuilder file);

        /// <summary>
        /// The native side writes the file's contents into data, so the caller must give it a
        /// capacity large enough for the whole file.
        /// </summary>
        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_FileRead", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_FileRead(StringBuilder name, [Out] StringBuilder data);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_FileWrite", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_FileWrite(StringBuilder name, StringBuilder data);

        /// <summary>
        /// Writes the name into the caller's buffer, whose capacity bounds how much can be
        /// returned.
        /// </summary>
        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetUsername", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_GetUsername([Out] StringBuilder name);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_LoadLeaderboard", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_LoadLeaderboard(StringBuilder name, StringBuilder type, int minRange, int maxRange);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_DownloadedLeaderboard", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_DownloadedLeaderboard(StringBuilder name);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_UploadScoreFailed", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_UploadScoreFailed();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_UploadScoreComplete", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_UploadScoreComplete();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_DownloadScoresFailed", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_DownloadScoresFailed();

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_UploadScore", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_UploadScore(StringBuilder board, int score, int details);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_DownloadedLeaderboardFailed", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern Boolean DLL_SteamAPI_DownloadedLeaderboardFailed(StringBuilder name);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetLeaderboardName", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_SteamAPI_GetLeaderboardName(StringBuilder name, int index, [Out] StringBuilder data);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetLeaderboardScore", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DLL_SteamAPI_GetLeaderboardScore(StringBuilder name, int index);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetLeaderboardPosition", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DLL_SteamAPI_GetLeaderboardPosition(StringBuilder name, int index);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_GetLeaderboardDetails", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DLL_SteamAPI_GetLeaderboardDetails(StringBuilder name, int index);

        [DllImport("SharpSteam.dll", EntryPoint = "DLL_SteamAPI_ThrowException", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int DLL_SteamAPI_ThrowException(StringBuilder message, StringBuilder error);

        /// <summary>
        /// Set only by Init. Every wrapper that checks it skips the native call while it is false,
        /// so nothing reaches native code before Init succeeds.
        /// </summary>
        private static Boolean InitSuccess = false;
        /// <summary>
        /// Keeps the last value handed to SetTempDirectory so managed code can read it back.
        /// </summary>
        public static String TempDirectory = "";

        /// <summary>
        /// Must run before the other wrappers do anything. If the native init fails it returns
        /// false and leaves the class in the no-op fallback mode.
        /// </summary>
        public static Boolean Init()
        {
            InitSuccess = DLL_SteamAPI_Init();
            return InitSuccess;
        }

        public static void RunCallbacks()
        {
            if (InitSuccess)
            {
                DLL_SteamAPI_RunCallbacks();
            }
        }

        /// <summary>
        /// Shuts the native layer down only if Init succeeded. It does not clear InitSuccess, so
        /// later calls would still reach native code.
        /// </summary>
        public static void Shutdown()
        {
            if (InitSuccess)
            {
                DLL_SteamAPI_Shutdown();
            }
        }

        /// <summary>
        /// Unlike most wrappers this is not gated on InitSuccess, so it stores the value and calls
        /// native code even before or without a successful Init.
        /// </summary>
        public static void SetTempDirectory(String name)
        {
            TempDirectory = name;
            DLL_SteamAPI_SetTempDirectory(new StringBuilder(name));
        }

        /// <summary>
        /// SetAchievement, StoreStats, SetStat, IndicateAchievementProgress and LoadLeaderboard all
        /// follow one pattern: forward to native when initialised, otherwise return false.
        /// </summary>
        public static Boolean SetAchievement(String name)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_SetAchievement(new StringBuilder(name));
            }

            return false;
        }

        public static Boolean StoreStats()
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_StoreStats();
            }

            return false;
        }

        public static Boolean SetStat(String name, int value)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_SetStat(new StringBuilder(name), value);
            }

            return false;
        }

        public static Boolean IndicateAchievementProgress(String name, int value, int maxval)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_IndicateAchievementProgress(new StringBuilder(name), value, maxval);
            }

            return false;
        }

        /// <summary>
        /// Not gated: it calls native code whether or not Init succeeded. FileRead uses it to size
        /// its receive buffer.
        /// </summary>
        public static int GetFileSize(String name)
        {
            return DLL_SteamAPI_GetFileSize(new StringBuilder(name));
        }

        /// <summary>
        /// Returns an open stream over the local isolated-storage copy of name. When Steam is
        /// initialised, the local copy is first replaced with the cloud file's contents. The caller
        /// owns the returned stream and must close it.
        /// </summary>
        public static System.IO.IsolatedStorage.IsolatedStorageFileStream FileRead(String name)
        {
            String _name = name;
            System.IO.IsolatedStorage.IsolatedStorageFile isolatedStorage = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();

            // FileMode.Truncate and FileMode.Open both need an existing file, so an empty one is
            // created on first use.
            if (!isolatedStorage.FileExists(_name))
            {
                System.IO.IsolatedStorage.IsolatedStorageFileStream isoFileStream = isolatedStorage.CreateFile(_name);
                isoFileStream.Close();
            }

            if (InitSuccess)
            {
                // Truncate empties the local copy before the cloud data is written into it.
                System.IO.IsolatedStorage.IsolatedStorageFileStream isoFileStream = isolatedStorage.OpenFile(_name, FileMode.Truncate);
                System.IO.StreamWriter isoFileWriter = new System.IO.StreamWriter(isoFileStream);

                // The extra one leaves room for the terminating null character after the file's
                // bytes. For example, a 40-byte file gets a 41-character buffer.
                int size = GetFileSize(name) + 1;
                StringBuilder remoteFileData = new StringBuilder(size);

                DLL_SteamAPI_FileRead(new StringBuilder(name), remoteFileData);

                string _cloud = remoteFileData.ToString();
                // If the cloud read yields an empty string, nothing is written, and the local copy
                // stays empty after the truncate above.
                if (_cloud != "") { isoFileWriter.Write(_cloud); }

                isoFileWriter.Flush();
                isoFileWriter.Close();

                // The writer was closed, which also closes its stream, so a fresh stream is opened
                // for the caller.
                return isolatedStorage.OpenFile(_name, FileMode.Open);
            }

            // Without Steam, the local copy is returned unchanged. For a file that did not exist,
            // it is the empty file created above.
            return isolatedStorage.OpenFile(_name, FileMode.Open);
        }

        /// <summary>
        /// Always rewrites the local copy with data first. The return value reflects only the cloud
        /// write, so it is false whenever Steam is not initialised, even though the local write
        /// happened.
        /// </summary>
        public static Boolean FileWrite(String name, String data)
        {
            String _name = name;
            System.IO.IsolatedStorage.IsolatedStorageFile isolatedStorage = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();

            if (!isolatedStorage.FileExists(_name))
            {
                System.IO.IsolatedStorage.IsolatedStorageFileStream isoFileStream = isolatedStorage.CreateFile(_name);
                isoFileStream.Close();
            }

            System.IO.IsolatedStorage.IsolatedStorageFileStream isoFileStream1 = isolatedStorage.OpenFile(_name, FileMode.Truncate);
            System.IO.StreamWriter isoFileWriter = new System.IO.StreamWriter(isoFileStream1);

            isoFileWriter.Write(data);
            isoFileWriter.Flush();
            isoFileWriter.Close();

            if (InitSuccess)
            {
                return DLL_SteamAPI_FileWrite(new StringBuilder(name), new StringBuilder(data));
            }

            return false;

        }

        /// <summary>
        /// Returns an empty string when Steam is not initialised. The 64-character capacity bounds
        /// the name the native side can return.
        /// </summary>
        public static String GetUsername()
        {
            String _name = "";
            if (InitSuccess)
            {
                StringBuilder name = new StringBuilder(64);
                DLL_SteamAPI_GetUsername(name);
                _name = name.ToString();
            }
            return _name;
        }

        public static Boolean LoadLeaderboard(String board, String type, int minRange, int maxRange)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_LoadLeaderboard(new StringBuilder(board), new StringBuilder(type), minRange, maxRange);
            }

            return false;
        }

        /// <summary>
        /// Meant to be polled. RunCallbacks runs first so that any pending asynchronous results are
        /// dispatched before the status flag is read.
        /// </summary>
        public static Boolean DownloadedLeaderboard(String board)
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_DownloadedLeaderboard(new StringBuilder(board));
            }

            return false;
        }

        /// <summary>
        /// The failure queries return true when Steam is not initialised, so a caller waiting on
        /// either success or failure still stops waiting. The success queries return false in that
        /// case.
        /// </summary>
        public static Boolean UploadScoreFailed()
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_UploadScoreFailed();
            }
            return true;
        }

        public static Boolean UploadScoreComplete()
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_UploadScoreComplete();
            }
            return false;
        }

        public static Boolean DownloadScoresFailed()
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_DownloadScoresFailed();
            }
            return true;
        }

        /// <summary>
        /// Callbacks are pumped before the upload starts. The result is then polled through
        /// UploadScoreComplete and UploadScoreFailed.
        /// </summary>
        public static Boolean UploadScore(String board, int score, int details)
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_UploadScore(new StringBuilder(board), score, details);
            }
            return false;
        }

        public static Boolean DownloadedLeaderboardFailed(String board)
        {
            if (InitSuccess)
            {
                SteamAPI.RunCallbacks();
                return DLL_SteamAPI_DownloadedLeaderboardFailed(new StringBuilder(board));
            }
            return true;
        }

        /// <summary>
        /// Reads an entry from a board previously fetched with LoadLeaderboard. It yields an empty
        /// string without Steam, and the name is limited to the 64-character buffer.
        /// </summary>
        public static String GetLeaderboardEntryName(String board, int index)
        {
            String _name = "";
            if (InitSuccess)
            {
                StringBuilder name = new StringBuilder(64);
                DLL_SteamAPI_GetLeaderboardName(new StringBuilder(board), index, name);
                _name = name.ToString();
            }
            return _name;
        }

        /// <summary>
        /// -1 is the fallback when Steam is not initialised. The position and details getters below
        /// use the same value.
        /// </summary>
        public static int GetLeaderboardEntryScore(String board, int index)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_GetLeaderboardScore(new StringBuilder(board), index);
            }
            return -1;
        }

        public static int GetLeaderboardEntryPosition(String board, int index)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_GetLeaderboardPosition(new StringBuilder(board), index);
            }
            return -1;
        }

        public static int GetLeaderboardEntryDetails(String board, int index)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_GetLeaderboardDetails(new StringBuilder(board), index);
            }
            return -1;
        }

        /// <summary>
        /// Passes the message and error text to the native side and returns its integer result, or
        /// -1 when Steam is not initialised.
        /// </summary>
        public static int LogError(String message, String error)
        {
            if (InitSuccess)
            {
                return DLL_SteamAPI_ThrowException(new StringBuilder(message), new StringBuilder(error));
            }
            return -1;
        }
    }
}
