/*
 * Sets up a moon-themed level on top of Level1 and decides which falling piece to spawn next from
 * the current wave. The constructor resets global state and tunes a Mode7b scrolling background.
 * levelSetup adds the scene layers, a laser, the HUD and that background as level things. Each
 * Heartbeat eases the background camera zoom toward a target that depends on the game state.
 * SpawnBlock reads Global.CURRENT_WAVE: wave 0 drops single blocks with gold and treasure rolls,
 * wave 1 mixes hazards, and waves 2 to 4 drop whole rows with one gap left for the player.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;
namespace SuperPuzzlePlatformerDeluxe.testgame
{
    class MoonLevel: Level1
    {

        /// <summary>
        /// Field initializers run before the constructor body, so this instance exists when the
        /// constructor adjusts its properties.
        /// </summary>
        private Mode7b background = new Mode7b("Env/bg/MoonBG",200,0.3f,32,0.045f);
        public MoonLevel()
        {

	    // Reset runs first so the spawn and score globals read later by this level start from
	    // their reset values.
	    Global.resetGlobals();

            background.skewing = 250;
            background.hy = (Main.gameHeight / 4) - 20;
            background.focalLength = 0.025f;
            background.breadth = 0.5f;
            background._nbScans = 72f;
            background.scrollSpeed = 0.16f;
            background.x = Global.PLAY_AREA_OFFSET_X + ((Global.PLAY_AREA_WIDTH / 2) - Global.TILE_WIDTH);
            background.farClipPlane = 6;
            // The horizon mask is loaded through the shared content manager, so constructing the
            // level needs Main.content ready.
            background.horizon = Main.content.Load<Texture2D>("Env/bg/MoonMask");
            background.horizonOffsetY = 19;
            background.horizonLayerOffset = -0.001f;
            background.viewAngle = 80f;
            // Starting at 3 lets Heartbeat ease the zoom down toward the play scale instead of
            // jumping there.
            Main.cameraBackground.Zoom = 3f;
        }
        public override void Init()
        {
            base.Init();

        }
        protected override void levelSetup() { 
            addThing(new MidForeground("MidForeground_01"));
	        addThing(new MidBackground("Env/bg/MoonBaseBackground"));
            addThing(new LevelEnvironment("Env/MoonLevel"));
            addThing(background);
            addThing(new MoonLevelLaser(8,0,0));
	        addThing(levelHud);
            FillRow(2);
        }
        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);

                // The lerp factor is scaled by elapsed time against 60 frames per second: at 60
                // fps the elapsed time is 1/60 s, giving 0.05 per frame, and at 30 fps it is 0.1,
                // so the easing speed in real time stays about the same. States other than PLAY
                // and TREASURE leave the zoom unchanged.
                if (Global.GAMESTATE == "PLAY")
            {
                Main.cameraBackground.Zoom = MathHelper.Lerp(Main.cameraBackground.Zoom, Main.gameScale, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60);

            }

            if (Global.GAMESTATE == "TREASURE")
            {
                // During TREASURE the zoom eases toward twice the game scale.
                Main.cameraBackground.Zoom = MathHelper.Lerp(Main.cameraBackground.Zoom, Main.gameScale*2f, 0.05f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60);

            }

        }

        protected override void SpawnBlock(GameTime gameTime)
        {
            // One random fraction is drawn per call and reused for the X column of whichever piece
            // this wave places.
            double rand = AC.RandomDouble();
            if (Global.CURRENT_WAVE == 0)
            {
                // A gold block can only be rolled while the combo multiplier is exactly 4, the
                // score is past the gold threshold and beezleDead is set.
                if (Global.COMBOMULTIPLIER == 4 &&  Global.SCORE > Global.minGoldBlockScore && Global.beezleDead)
                {
                        // The rarity shrinks linearly as the score passes the threshold and
                        // reaches 0 at 40000 points over it. Example: chestRarity 100 and 20000
                        // points over gives 100 - 0.5*100 = 50.
                        int newRarity = Global.chestRarity-(int)((Math.Min(Global.SCORE - Global.minGoldBlockScore, 40000)/40000.0f)*Global.chestRarity);
                        // When newRarity is 0 or less no roll is made, so chance stays 1 and the
                        // gold block is certain if the other conditions hold.
                        int chance = 1;
                        if (newRarity > 0)
                        {
                            chance = AC.RandomInt(newRarity);
                        }

                        // At most one gold block is made while createdGoldBlock stays true, and
                        // none is made once this level's challenge is unlocked.
                        if (chance == 1 && !(SpecialChallenges.challengesUnlocks[Global.currentLevel - 1]) && createdGoldBlock == false)
                        {
                            GoldBlock newBlock = new GoldBlock( 0, 0);


                            newBlock.position.X = ((float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                            newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                            addThing(newBlock);

                            createdGoldBlock = true;

                            return;
                        }


                }

                // If no gold block is spawned, a treasure block appears when this roll over the
                // full chest rarity returns 1.
                int chestSpawn = AC.RandomInt(Global.chestRarity);
                    if (chestSpawn == 1)
                    {
                        //Special Treasure Spawn from Chest
                        TreasureBlock newBlock = new TreasureBlock( 0, 0);


                        newBlock.position.X = ((float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                        newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                        addThing(newBlock);


                        return;
                    }

                //Normal Spawns

                Block newBlock2 = new Block( 0, 0, 0);


                // The column is snapped to the tile grid and shifted one tile left of the play
                // area offset. Example with width 160, tile 16 and fraction 0.5: floor(5)*16 = 80,
                // so X = offset + 80 - 16.
                newBlock2.position.X = ((float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                newBlock2.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                addThing(newBlock2);
                return;


            }
            if (Global.CURRENT_WAVE == 1)
            {
                int pick = AC.ChooseInt(
                   
                    1,
                    2,
                    3,
                    4,
                    5,
                    6
                    );
                // Picks 1 to 3 give a SinShootBlock, 4 and 5 a Robot, and 6 an UpLaserBlock.
                if (pick < 4)
                {
                    SinShootBlock newBlock = new SinShootBlock( 0, 0,0, 0, 0, 3);
                    int dir = 0;
                    newBlock.position.X = ((float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH;
                    newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    // A block spawned right of the centre line (less 32) gets dir 0 and one on the
                    // left gets dir 1.
                    dir = newBlock.position.X > Global.PLAY_AREA_OFFSET_X + (Global.PLAY_AREA_WIDTH / 2) - 32 ? 0 : 1;
                    newBlock.dir = dir;
                    addThing(newBlock);
                }
               else  if (pick < 6) {
                    Robot newBlock = new Robot( 0, 0);


                    // Robots sit 8 pixels right of the snapped column.
                    newBlock.position.X = ((float)(Math.Floor(rand * Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X) - Global.TILE_WIDTH + 8;
                    newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    addThing(newBlock);
                }
                else {
                    UpLaserBlock newBlock = new UpLaserBlock( 0, 0, 0,1,0);
                    // Scaling by the width less 16 narrows the range of columns the laser block
                    // can land in.
                    newBlock.position.X = ((float)(Math.Floor(rand * (Global.PLAY_AREA_WIDTH - 16) / Global.TILE_WIDTH) * Global.TILE_WIDTH) + Global.PLAY_AREA_OFFSET_X ) - Global.TILE_WIDTH;
                    newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 32;
                    addThing(newBlock);

                }

                return;

            }
            if (Global.CURRENT_WAVE == 2)
            {

                // The player X is snapped to a 16-pixel grid aligned with the play area offset;
                // the modulo binds before the subtraction. Example with offset 40 and player X 75:
                // 40 % 16 = 8, floor((75 - 8) / 16) = 4, 4*16 + 8 = 72.
                double xPos = Math.Floor((double)((Level1.player.position.X- Global.PLAY_AREA_OFFSET_X % 16) / 16)) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                // Columns run one tile left of the offset across the play width. Example with a
                // 16-pixel tile: i takes 24, 40, 56, 72 and so on, so the column at xPos 72 is
                // skipped, leaving a gap over the player.
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    if (i != xPos)
                    {
                        Block newBlock = new Block( 0, 0, 0);
                        newBlock.position.X = i;
                        newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 40;
                        addThing(newBlock);
                    }
                }

                return;
            }
            if (Global.CURRENT_WAVE == 3)
            {
                double xPos = Math.Floor((double)((Level1.player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16)) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    if (i != xPos)
                    {
                        Block newBlock = new Block( 0, 0, 0);
                        newBlock.position.X = i;
                        // Each column spawns 4 pixels higher per tile index of i, so the row forms
                        // a slope with the higher blocks toward the right.
                        newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - ((i)/Global.TILE_WIDTH)*4;
                        addThing(newBlock);
                    }
                }
                return;

            }
            if (Global.CURRENT_WAVE == 4)
            {
                double xPos = Math.Floor((double)((Level1.player.position.X - Global.PLAY_AREA_OFFSET_X % 16) / 16)) * 16 + Global.PLAY_AREA_OFFSET_X % 16;
                for (int i = Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i < Global.PLAY_AREA_WIDTH + Global.PLAY_AREA_OFFSET_X - Global.TILE_WIDTH; i += Global.TILE_WIDTH)
                {
                    if (i != xPos)
                    {
                        Block newBlock = new Block( 0, 0, 0);
                        newBlock.position.X = i;
                        // This row starts 96 pixels higher and slopes the other way, with smaller
                        // i giving a larger lift. The division is integer division, so the lift
                        // changes in whole steps.
                        newBlock.position.Y = Global.PLAY_AREA_OFFSET_Y - Global.TILE_WIDTH - 96 - ((Global.PLAY_AREA_WIDTH / Global.TILE_WIDTH )-i)/Global.TILE_WIDTH*4;
                        addThing(newBlock);
                    }
                }
                return;

            }
        }
    }
}
