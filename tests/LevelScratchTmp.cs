using System.Linq;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.SplashScreen;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class LevelScratchTmp
    {
        ITestOutputHelper o; public LevelScratchTmp(ITestOutputHelper o) { this.o = o; }
        static void Press(Keys key, int framesAfter = 1)
        {
            SPPInput.keyStatePrev = new KeyboardState();
            SPPInput.keyState = new KeyboardState(key);
            SPPInput.keyboardPress = true;
            SPPInput.UpdateLastInputDeviceStatus();
            GameHost.Tick(1);
            SPPInput.keyStatePrev = SPPInput.keyState;
            SPPInput.keyState = new KeyboardState();
            SPPInput.keyboardPress = false;
            GameHost.Tick(framesAfter);
        }
        [Fact]
        public void Walk()
        {
            GameHost.Run(() =>
            {
                Global.firstTime = false;
                Main.level = new SplashScreen();
                GameHost.Tick(260);
                o.WriteLine("A " + Main.level.GetType().Name + " title=" + MainMenuScreen.title.state);
                for (int i = 0; i < 5; i++) { Press(Keys.Enter, 90); o.WriteLine("B" + i + " " + Main.level.GetType().Name + " main=" + MainMenuScreen.mainMenu.state + " play=" + MainMenuScreen.playMenu.state + " cs=" + MainMenuScreen.characterSelect.state + " ls=" + MainMenuScreen.levelSelect.state); }
                Press(Keys.Enter, 1);
                o.WriteLine("C " + Global.currentLevel + " " + Main.level.GetType().Name);
                for (int i = 0; i < 600 && Main.level.GetType().Name != "Level1"; i++) GameHost.Tick(1);
                o.WriteLine("D " + Main.level.GetType().Name);
                GameHost.Tick(300);
                o.WriteLine("E " + Global.GAMESTATE + " blocks=" + Main.level.Things["Block"].Count());
            });
        }
    }
}
