// Stand-in for the Steam host bridge (SharpSteam). Steam is not on these machines.
namespace SuperPuzzlePlatformerDeluxe
{
    public class SharpSteam
    {
        public bool Init() { return false; }
        public void SetTempDirectory(string name) { }
        public void RunCallbacks() { }
        public void Shutdown() { }
        public bool SetAchievement(string name) { return false; }
        public bool StoreStats() { return false; }
        public bool SetStat(string name, int value) { return false; }
        public bool IndicateAchievementProgress(string name, int value, int maxval) { return false; }
        public string FileRead(string name) { return ""; }
        public bool FileWrite(string name, string data) { return false; }
        public string GetUsername() { return ""; }
        public bool LoadLeaderboard(string board, string type, int minRange, int maxRange) { return false; }
        public bool DownloadedLeaderboard(string board) { return false; }
        public bool UploadScoreFailed() { return true; }
        public bool UploadScoreComplete() { return false; }
        public bool DownloadScoresFailed() { return true; }
        public bool UploadScore(string board, int score, int details) { return false; }
        public string GetLeaderboardName(string board, int index) { return ""; }
        public int GetLeaderboardScore(string board, int index) { return -1; }
        public int GetLeaderboardPosition(string board, int index) { return -1; }
        public int GetLeaderboardDetails(string board, int index) { return -1; }
        public void ThrowException(string message, string error) { }
    }
}
