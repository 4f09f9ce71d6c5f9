using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Hud;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Hud
{
    /// <summary>
    /// The versus HUD, the counterpart of Hud: it sets up one combo meter per player, mirrored at
    /// the two top corners, and the word each player's cleared groups call up.
    /// </summary>
    class Hud_MultiPlayer : Thing
    {
        #region Fields

        public Adjectives adjective1;
        public Adjectives adjective2;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// (_x, _y) is the top-left corner of the 364 px wide HUD strip centred over the screen.
        /// The level builds it before its players exist, so the parts are made in Init.
        /// </summary>
        public Hud_MultiPlayer(int _x, int _y)
            : base(_x, _y, null, 0, 0)
        {
            layer = 0.0003f;
            camera = Global.CAMERAHUD;
        }

        #endregion Constructors

        #region Methods

        public override void Init()
        {
            base.Init();

            adjective1 = new Adjectives(Main.gameWidth / 4 - 100, Main.gameHeight / 4 + 16, Level.playerOne);
            adjective2 = new Adjectives(Main.gameWidth / 4 + 100, Main.gameHeight / 4 + 16, Level.playerTwo);

            // Player two's meter is mirrored and grows to the left, so it stands as far in from
            // the right end as player one's does from the left.
            Main.level.addThing(new ComboMeterPlayerOne((int)x + 36, (int)y + 28));
            Main.level.addThing(new ComboMeterPlayerTwo((int)x + 364 - 36, (int)y + 28));

            Main.level.addThing(adjective1);
            Main.level.addThing(adjective2);
        }

        #endregion Methods
    }
}
