using SuperPuzzlePlatformerDeluxe;
using Xunit;

namespace Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartsOnTheSplashScreen()
        {
            GameHost.Run(() =>
            {
                Assert.IsType<SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen.SplashScreen>(Main.level);
                GameHost.Tick(3);
            });
        }
    }
}
