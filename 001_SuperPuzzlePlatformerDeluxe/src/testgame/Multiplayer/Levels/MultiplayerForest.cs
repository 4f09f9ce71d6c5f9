/*
 * Defines the forest stage for multiplayer. The constructor names its foreground asset, levelSetup
 * fills the scenery layers, and Attack turns a combo into a hazard spawned above the second play
 * area. Larger combos pick stronger hazards, and the thresholds are checked from the biggest down.
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using zaltazo;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Multiplayer;

namespace SuperPuzzlePlatformerDeluxe.testgame.Multiplayer.Levels
{
    internal class MultiplayerForest : MultiplayerLevel
    {
        public MultiplayerForest()
        {
            levelForground = "Env/Forest";
        }

        /// <summary>
        /// Adds two forest mid-backgrounds at -100 and 100, two far backgrounds with identical
        /// arguments, and eight light rays at paired positive and negative values.
        /// </summary>
        protected override void levelSetup()
        {
            var fogLayer = Main.content.Load<Texture2D>("Env/bg/Fog01");
            addThing(new MidBackground("Env/bg/ForestBG", 8, -100));
            addThing(new MidBackground("Env/bg/ForestBG", 8, 100));
            addThing(new Background("Env/bg/ForestBGb", -16, false, -32));
            addThing(new Background("Env/bg/ForestBGb", -16, false, -32));
            addThing(new LightRay(70));
            addThing(new LightRay(141));
            addThing(new LightRay(136));
            addThing(new LightRay(130));
            addThing(new LightRay(-130));
            addThing(new LightRay(-59));
            addThing(new LightRay(-64));
            addThing(new LightRay(-70));
        }

        /// <summary>
        /// Thresholds are tested highest first, so combo 14 gives a WoodSaw, 10 a SawBlock, 7 a
        /// CanonBlock and 4 a ChainSawBlock, while any combo under 3 spawns nothing. _pos sets the
        /// spawn x, and _id is passed to every hazard except the WoodSaw.
        /// </summary>
        protected override void Attack(float _pos, int _id, int _comboSize)
        {
            if (_comboSize >= 12)
            {
                var woodSaw = new WoodSaw(0, 0);
                woodSaw.position.X = _pos;
                // Every branch uses the same spawn height: one tile plus 32 pixels above
                // PLAY_AREA_2_OFFSET_Y.
                woodSaw.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(woodSaw);
            }
            else if (_comboSize >= 9)
            {
                var saw = new SawBlock(0, 0, _id);
                saw.position.X = _pos;
                saw.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(saw);
            }
            else if (_comboSize >= 6)
            {
                var canonBlock = new CanonBlock(0, 0, _id, 3);
                canonBlock.position.X = _pos;
                canonBlock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(canonBlock);
            }
            else if (_comboSize >= 3)
            {
                // ChainSawBlock takes 1 before the id, whereas SawBlock and CanonBlock take the id
                // as their third argument.
                var chainsawblock = new ChainSawBlock(0, 0, 1, _id);
                chainsawblock.position.X = _pos;
                chainsawblock.position.Y = Multiplayer.PLAY_AREA_2_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(chainsawblock);
            }
        }
    }
}
