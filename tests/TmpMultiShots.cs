using System.Diagnostics;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Xunit;
using MP = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer;
namespace Tests
{
    public class TmpMultiShots
    {
        [Fact]
        public void Shots()
        {
            GameHost.Run(() =>
            {
                for (int n = 1; n <= 8; n++)
                {
                    Global.currentLevel = n;
                    MP.roundTime = 99;
                    Main.level = MP.loadCurrentLevel();
                    GameHost.Frames(260);
                    Process.Start("import", "-window root /tmp/multi/arena" + n + ".png").WaitForExit();
                }
            });
        }
    }
}
