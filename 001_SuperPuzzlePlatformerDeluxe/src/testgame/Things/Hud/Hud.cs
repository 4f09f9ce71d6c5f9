/*
 * Draws the in-game heads-up panel on the HUD camera. Outside survival mode, Init also spawns the
 * combo meter, combo number, score and adjective things into the current level. Each Heartbeat
 * eases the panel's y toward 128 pixels above its start while the state is TREASURE, READY or
 * TUTORIAL, and back to the start in PLAY. Survival mode skips the panel sprite and those widgets
 * but still draws the side bars.
 */
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.Hud
{
    class Hud : Thing
    {
        #region Fields

        
        public Adjectives adjective;
        private Vector2 startPos;
        private Texture2D sideBars = Main.content.Load<Texture2D>("HUDs/SideBars"); //side bars

        public bool survival; //true if on survival mode

        public static ComboMeter comboMeter;
        
        #endregion Fields

        #region Constructors

        public Hud(bool _survival = false)
            : base(0, 0, null, 0, 0)
        {
            layer = 0.0003f;
            sprite = Main.content.Load<Texture2D>("Hud_01"); //hud background

            spriteOffset = new Vector2(-64, -10);

            // Position is derived from a quarter of the game width and height and from the loaded
            // sprite width, so the sprite must be loaded first.
            position.Y = Main.gameHeight / 4 - 86;
            camera = Global.CAMERAHUD;
            position.X = Main.gameWidth / 4 - sprite.Width / 2 + 20;

            // startPos captures the final constructor position and is the anchor that the
            // Heartbeat easing moves away from and back to.
            startPos = new Vector2(x, y);

            survival = _survival;

        }

        #endregion Constructors

        #region Methods

        public override void Init()
        {
            // The adjective is built before base.Init in every mode, but it is only added to the
            // level when not in survival.
            adjective = new Adjectives(Main.gameWidth / 4 - 100, Main.gameHeight / 4 + 16, Level.player);
            base.Init();


            if (!survival)
            {
                // The combo meter sits 4 pixels inside the panel's drawn top-left corner. Because
                // comboMeter is static, each new Hud replaces the shared reference.
                comboMeter = new ComboMeter((int)(x + spriteOffset.X + 4), (int)(y + spriteOffset.Y + 4));
                Main.level.addThing(comboMeter);
                Main.level.addThing(new ComboNumber((int)position.X - 70, (int)position.Y + 32 - 41));

            Main.level.addThing(new Score(Main.gameWidth / 4 + 20, Main.gameHeight / 4 - 96));

                Main.level.addThing(adjective);
            }
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

            // Lerp factor 3 × elapsed seconds; at 60 frames per second that is 0.05, so y covers
            // about 5% of the remaining gap each frame.
            if (Global.GAMESTATE == "TREASURE")
            {
                //move the hud up
                y = MathHelper.Lerp(y, startPos.Y - 128, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                
            }

            // This chain is separate from the TREASURE check. In any state not named here or
            // above, y simply stays where it was.
            if (Global.GAMESTATE == "READY" || Global.GAMESTATE == "TUTORIAL")
            {
                //move the hud up
                y = MathHelper.Lerp(y, startPos.Y - 128, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            else if (Global.GAMESTATE == "PLAY")
            {
                //move it back down here
                y = MathHelper.Lerp(y, startPos.Y, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }


        public override void Draw()
        {
            if (!survival)
            {
                base.Draw(); //Super draw to draw the hud sprite

            }
                // The side bars are centred on the point (gameWidth/4 + 64, gameHeight/4 + 10),
                // because the panel's sprite offset is subtracted, and they are drawn in both
                // modes.
                DrawSprite(sideBars, Main.gameWidth / 4 - (int)spriteOffset.X - sideBars.Width/2, 
                Main.gameHeight / 4 - (int)spriteOffset.Y - sideBars.Height / 2, 
                1, 0,
                 1, layer, 1,1,1);



        }
        #endregion Methods

       
    }
}
