using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class WeaponDebugTmp
    {
        ITestOutputHelper o;
        public WeaponDebugTmp(ITestOutputHelper _o) { o = _o; }
        string Dump(Level l) => string.Join("; ", l.Things.Cast<Thing>().Where(t => t.type != "Block" && t.type != "" && t.type!="effect").Select(t => t.GetType().Name + "@" + t.x.ToString("0.0") + "," + t.y.ToString("0.0")));
        WeaponRange St()
        {
            Global.currentPlayerType = Player.playerTypes.Cape;
            SPPInput.keyState = SPPInput.keyStatePrev = new KeyboardState();
            var level = new WeaponRange();
            Main.level = level;
            GameHost.Tick(20);
            return level;
        }
        [Fact]
        public void Dbg()
        {
            GameHost.Run(() =>
            {
                var level = St();
                level.addThing(new HomingRocket((int)level.player.x - 40, (int)level.player.y - 10, 270, 0));
                for (int i = 0; i < 200; i++)
                {
                    GameHost.Tick(1);
                    if (i % 10 == 0) o.WriteLine("hr " + i + ": " + Dump(level) + " " + Global.PLAYERSTATE);
                }
                level = St();
                int row = (int)level.target.y;
                LaserBlock laser = level.addThing(new LaserBlock(Global.PLAY_AREA_OFFSET_X + 16, row)) as LaserBlock;
                laser.dir = 1;
                for (int i = 0; i < 150; i++)
                {
                    GameHost.Tick(1);
                    if (i % 10 == 0) o.WriteLine("lb " + i + ": " + Dump(level) + " " + Global.PLAYERSTATE + " laser " + laser.x + "," + laser.y);
                }
            });
        }
    }
}
