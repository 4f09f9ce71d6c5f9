/*
 * Runs the options-menu screen that lets the player delete their save by punching a disk. The
 * panel eases in from its start position while `state` is "IN" and back out while it is "OUT",
 * with a `UIBox` following it. On the first frame it has settled, it records every existing Thing,
 * then spawns a floor, a player and a disk block into the live level. The screen closes when
 * Cancel is pressed or 4.4 s after `diskBroken` is set. Leaving removes everything that was not in
 * that record and restores the music and global state.
 */
using System;
using System.Collections.Generic;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperPuzzlePlatformerDeluxe.testgame.Things.Blocks;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Options {
	internal class DeleteSavegame : Thing {

        /// <summary>
        /// Only "IN" and "OUT" are tested, and other code (the options menu) writes this to open
        /// the screen.
        /// </summary>
        public string state = "OUT";
        Vector2 startPos;
        Vector2 destination;
        int moveSpeed = 10;
        /// <summary>
        /// Set to 1 here but never read or changed by the code in this class.
        /// </summary>
        int selection = 1;

        public SetControlsMenu setControlMenu = new SetControlsMenu();

        protected Texture2D selector;

        SpriteFont font;

        /// <summary>
        /// Marks that the mini-scene has been spawned, so setup runs once per opening and teardown
        /// runs only if setup happened.
        /// </summary>
        bool didOpen = false;

        SpriteFont fontLarge;
        SpriteFont fontLargeBack;

        /// <summary>
        /// Public, and nothing in this class sets it to true, so the disk block or other code is
        /// expected to set it when the disk is hit.
        /// </summary>
        public bool diskBroken;

        public float brokenTimer;

        /// <summary>
        /// Snapshot of every Thing in the level taken just before the mini-scene spawns; on exit,
        /// anything not in it is removed.
        /// </summary>
        public new List<Thing> TempThings = new List<Thing>();
        /// <summary>
        /// Collects the floor, player and disk spawned for the screen, though teardown works from
        /// `TempThings` rather than this list.
        /// </summary>
        List<Thing> deleteMenuThings = new List<Thing>();
        float rotation = 0;

        Vector2 positionB;
        Vector2 positionC;
        int counter = 0;
        UIBox uiBox = new UIBox();

        public DeleteSavegame() : base(0, 0, null, 0, 0) {
            // Each of the three fonts draws any character it lacks as '['.
            sprite = Main.content.Load<Texture2D>("Menus/Options/OptionsMenu");
            fontLarge = Main.content.Load<SpriteFont>("SuperAlpha");
            fontLarge.DefaultCharacter = '[';

            fontLargeBack = Main.content.Load<SpriteFont>("SuperAlphaBack");
            fontLargeBack.DefaultCharacter = '[';

            font = Main.content.Load<SpriteFont>("font_SuperNew");
            font.DefaultCharacter = '[';

            camera = Global.CAMERAMENU;
            x = -260;
            y = 96;
            layer = 0.03f;
            destination = new Vector2(Main.gameWidth / 4 - 115, Main.gameHeight / 4 - 73);

            // Where the panel returns to when the state goes back to "OUT".
            startPos = new Vector2(x, y);

        }

        public override void Init() {
            base.Init();
            // The box joins the level once and is then only shown, hidden, opened and closed,
            // never re-added.
            Main.level.addThing(uiBox);
            uiBox.layer = 0.5f;
            uiBox.targetSize = new Vector2(208, 106);
            uiBox.topSize = 2;
            uiBox.opened = false;
        }

        /// <summary>
        /// Cancel hands control back to the options menu, and the next Heartbeat in "OUT" tears the
        /// scene down.
        /// </summary>
        void makeSelections() {
            if (SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer)) {
                MainMenuScreen.optionsMenu.state = "IN";
                state = "OUT";
            }
        }

        public override void FixedUpdate(GameTime gameTime) {
            base.FixedUpdate(gameTime);

            if (state == "IN") {
                rotation += 0.09f;
                counter++;
                // `positionB` and `positionC` are opposite points on a circle of radius 1 around
                // `position`; with 0.09 rad added per fixed step, the title and its back layer
                // wobble in opposite directions.
                positionB = position + Vector2.Transform(new Vector2(0, 1), Matrix.CreateRotationZ(rotation));
                positionC = position + Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(rotation));
            }

        }

        public override void Heartbeat(GameTime gameTime) {
            base.Heartbeat(gameTime);

            // The box is re-anchored every heartbeat so it slides with the panel.
            uiBox.x = x + 114;
            uiBox.y = y + 82;
            uiBox.visible = visible;

            if (state == "IN") {
                visible = true;

                // Lerp by moveSpeed × dt covers a fixed fraction of the remaining gap per frame,
                // e.g. 10/60 ≈ 17% at 60 fps, giving an ease-out that never quite arrives.
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // The scene spawns only when the panel is within 8 px vertically, the controls
                // menu is closed and the box has finished opening.
                if (Math.Abs(y - destination.Y) < 8 && setControlMenu.state == "OUT" && uiBox.finishedOpening) {
                    if (!didOpen) {

                        diskBroken = false;
                        brokenTimer = 0;

                        didOpen = true;
                        Main.musicManager.playMusic(MusicManager.DeleteSaveMusic, 1.0f, true);

                        // The snapshot must be taken before anything is spawned so the spawned
                        // Things are the ones removed later.
                        foreach (Thing t in Main.level.Things) {
                            TempThings.Add(t);
                        }

                        // Thirteen invisible 16-px blocks at x = 51, 67, … 243 and y = 126 make
                        // the floor the player stands on.
                        for (int i = 0; i < 13; i++) {
                            var floorBlock = new InvisibleBlock(51 + 16 * i, 126);
                            floorBlock.layer = 0.0001f;
                            floorBlock.camera = Global.CAMERAMENU;
                            Main.level.addThing(floorBlock);
                            deleteMenuThings.Add(floorBlock);

                        }

                        Global.currentPlayerType = Player.playerTypes.Fighter;
                        var player = new Player(-25);
                        player.position.X -= 30;
                        player.layer = 0.0001f;
                        player.camera = Global.CAMERAMENU;
                        Global.specialDepth = 0.00001f;
                        Main.level.addThing(player);
                        // Switching GAMESTATE to "PLAY" is undone in the "OUT" branch by setting
                        // it to "".
                        Global.GAMESTATE = "PLAY";

                        deleteMenuThings.Add(player);

                        var diskBlock = new DiskBlock(180, 110);
                        diskBlock.layer = 0.0001f;
                        diskBlock.camera = Global.CAMERAMENU;
                        Main.level.addThing(diskBlock);
                        deleteMenuThings.Add(diskBlock);

                    }

                    makeSelections();

                    if (diskBroken) {
                        brokenTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // After the disk breaks, the screen stays open for 4.4 s before returning
                        // to the options menu.
                        if (brokenTimer > 4.4f) {
                            MainMenuScreen.optionsMenu.state = "IN";
                            state = "OUT";
                            brokenTimer = 0;
                        }

                    }

                }

                uiBox.opened = true;
            } else if (state == "OUT") {
                // Teardown runs once per opening, because `didOpen` is cleared here.
                if (didOpen) {

                    Main.musicManager.stopMusic();
                    // The cue paused before the delete-save music is resumed and made current
                    // again.
                    Main.musicManager.pausedCue.Resume();
                    Main.musicManager.unDuck();
                    Main.musicManager.currentCue = Main.musicManager.pausedCue;
                    diskBroken = false;
                    didOpen = false;
                    Global.specialDepth = 0;
                    Global.GAMESTATE = "";

                    foreach (Thing t in Main.level.Things) {
                        bool remove = true;
                        foreach (Thing tt in TempThings) {
                            if (t == tt) {
                                remove = false;
                                break;
                            }
                        }
                        // Anything in the level that was not in the snapshot, including the
                        // spawned floor, player and disk, is removed.
                        if (remove) {
                            Main.level.removeThing(t);
                        }
                    }

                    TempThings.Clear();

                }

                position.X = MathHelper.Lerp(position.X, startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);

                // The panel is hidden only once it is within 0.1 px of its start height.
                if (Math.Abs(position.Y - startPos.Y) < 0.1f) {
                    visible = false;
                }

                uiBox.opened = false;
            }

        }


        public override void Draw() {
            if (state == "IN" && uiBox.finishedOpening) {
                string title = "DELETE SAVE";

                // Text appears only once the panel is within 16 px of its resting height, so it is
                // not drawn while sliding.
                if (Math.Abs(position.Y - destination.Y) < 16) {
                    // Both title layers are centred using the front font's measured width, so they
                    // line up apart from their wobble offsets.
                    SPPGraphics.DrawString(fontLarge, title, new Vector2(positionB.X + 117 - fontLarge.MeasureString(title).X / 2, positionB.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer - 0.001f);
                    SPPGraphics.DrawString(fontLargeBack, title, new Vector2(positionC.X + 117 - fontLarge.MeasureString(title).X / 2, positionC.Y + 9), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, layer - 0.0001f);
                    Main.DrawFormattedText(font, "PUNCH DISK TO DELETE", new Vector2(Main.PercentW(50), Main.PercentH(35)), Color.White, Align.Center);
                    Main.DrawFormattedText(font, "WARNING: I'M NOT KIDDING", new Vector2(Main.PercentW(50), Main.PercentH(75)), Color.Red, Align.Center);
                    Main.DrawFormattedText(font, "THIS WILL DELETE YOUR SAVE", new Vector2(Main.PercentW(50), Main.PercentH(79)), Color.Red, Align.Center);
                }

            }
        }
    }
}
