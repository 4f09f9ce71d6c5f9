/*
 * Sets up the ruins arena for multiplayer and turns a combo into an attack block. levelSetup adds
 * two copies of one background image and three fog layers that share one loaded texture. Attack
 * picks the block type from the combo size and places it above the play area at the given x.
 */
namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    using SuperPuzzlePlatformerDeluxe.zaltazo;
    using SuperPuzzlePlatformerDeluxe.testgame.Things;
    using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;

    using Multiplayer = SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Multiplayer;

    internal class MultiplayerRuins : MultiplayerLevel
    {
        public MultiplayerRuins()
            : base()
        {
            // Foreground texture path, picked up by the base level class.
            levelForground = "Env/Environment02b";
        }

        protected override void levelSetup()
        {
            // Loaded once and shared by all three Fog instances.
            Texture2D fogSprite = Main.content.Load<Texture2D>("Env/bg/Fog01");

            addThing(new MidBackground("Env/bg/RuinsBG01", 8, -100, false, 0));
            addThing(new MidBackground("Env/bg/RuinsBG01", 8, 100, false, 0));

            addThing(new Fog(fogSprite, 4, 8, 0.863f));
            addThing(new Fog(fogSprite, 7, 0, 0.862f));
            addThing(new Fog(fogSprite, 8, -10, 0.860f));
            
        }

        /// <summary>
        /// Larger combos are checked first. A combo of 12 or more spawns a morning star, 9 to 11 a
        /// laser block, 6 to 8 a turret, and 3 to 5 TNT; anything smaller spawns nothing.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            if (_comboSize >= 12)
            {
                MorningStarBlock star = new MorningStarBlock(0, 0, _id, 1);
                star.position.X = _pos;
                // Every block type is placed above PLAY_AREA_2_OFFSET_Y, whatever the id. The
                // morning star and laser sit a tile plus 48 pixels up; the turret and TNT sit a
                // tile plus 32 pixels up.
                star.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y
                                  - Global.TILE_WIDTH
                                  - 48;
                addThing(star);
            }
            else if (_comboSize >= 9)
            {
                TikiLaserBlock tiki = new TikiLaserBlock(0, 0, _id, 1, 0);
                tiki.position.X = _pos;
                tiki.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y 
                        - Global.TILE_WIDTH
                        - 48;

                // dir is 0 when the laser lies right of the owner's play-area centre minus 32
                // pixels, and 1 otherwise. Ids other than 1 and 2 keep 0.
                int dir = 0;
                if (_id == 1) {
                    dir = tiki.position.X > Multiplayer.PLAY_AREA_1_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                }
                if (_id == 2) {
                    dir = tiki.position.X > Multiplayer.PLAY_AREA_2_OFFSET_X + Global.PLAY_AREA_WIDTH / 2 - 32 ? 0 : 1;
                }
                tiki.dir = dir;
                addThing(tiki);
            }
            else if (_comboSize >= 6)
            {
                TurretBlock blk = new TurretBlock(0, 0, _id);
                blk.position.X = _pos;
                blk.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y
                        - Global.TILE_WIDTH
                        - 32;
                addThing(blk);
            }
            else if (_comboSize >= 3)
            {
                TNT tnt = new TNT(0, 0, _id);
                tnt.position.X = _pos;
                tnt.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y
                                 - Global.TILE_WIDTH
                                 - 32;
                addThing(tnt);
            }

        }
    }
}
