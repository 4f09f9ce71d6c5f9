/*
 * Runs the options screen for remapping controls as a small state machine driven by the menu
 * field: 0 picks single player, multiplayer or restoring defaults, 1 picks keyboard or gamepad, 2
 * picks player 1 or 2, and 3 captures one input for each entry of the controls array. Heartbeat
 * acts only while state is "IN". In the list menus it calls makeSelections for cursor movement and
 * Cancel, and it hands menu 3 to updateMenu3. Choosing a profile copies SPPInput.mappings into
 * configMappings, and every capture edits that copy. Only finishing the whole list writes it back
 * to SPPInput.mappings, so cancelling part way leaves the live controls unchanged. Draw reads the
 * same menu and selection values to show the matching screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System.Runtime.Serialization.Formatters.Binary;

using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.Options
{
    /// <summary>
    /// Starts hidden at the origin; something outside must set state to "IN" for it to show, and it
    /// sets state back to "OUT" and raises closing itself when dismissed.
    /// </summary>
    class SetControlsMenu : zaltazo.Thing
    {
        /// <summary>
        /// Index into controls of the entry now being captured in menu 3; reset to 0 whenever menu
        /// 3 is left.
        /// </summary>
        int pos = 0;
        /// <summary>
        /// Profile whose list in configMappings is being edited; set when a player is chosen in
        /// menu 0 or 2.
        /// </summary>
        SPPInputProfiles profile;

        /// <summary>
        /// Current screen: 0 top, 1 device type, 2 player, 3 capture; Heartbeat and Draw both
        /// branch on it.
        /// </summary>
        public int menu;
        SpriteFont font;
        SpriteFont fontLarge;
        /// <summary>
        /// Pixels subtracted from the centred x position of every line of text.
        /// </summary>
        int XOffset = 6;

        /// <summary>
        /// Highlighted row, kept in 0..2 by makeSelections and reset to 0 after each Confirm.
        /// </summary>
        int selection;
        Texture2D selector;
        /// <summary>
        /// Input cooldown: set to 1 after each Confirm and lowered by 5 per second, so about 0.2 s
        /// passes before the next Confirm or capture is taken.
        /// </summary>
        float counter;

        string currentInstruction = "";

        /// <summary>
        /// Only "IN" makes Heartbeat process input and show the menu; any other value hides it.
        /// </summary>
        public string state = "OUT";
        /// <summary>
        /// Working copy of each profile's device configs, edited during capture and written back to
        /// SPPInput.mappings only when every control has been set.
        /// </summary>
        public SerializableDictionary<SPPInputProfiles, List<InputDeviceConfig>> configMappings;
        /// <summary>
        /// Raised whenever the menu dismisses itself; nothing here clears it.
        /// </summary>
        public bool closing = false;

        /// <summary>
        /// Either "KEY" or "BUTTON"; chooses keyboard or gamepad capture and which entries of
        /// controls are skipped.
        /// </summary>
        string inputType = "KEY";

        /// <summary>
        /// Order in which controls are asked for in menu 3; pos walks it from start to end.
        /// </summary>
        private SPPKeys[] controls = {
                        SPPKeys.Left,
                        SPPKeys.Right,
                        SPPKeys.Up,
                        SPPKeys.Down,
                        SPPKeys.Jump,
                        SPPKeys.Shoot,
                        SPPKeys.AltShoot,
                        SPPKeys.Confirm,
                        SPPKeys.Cancel,
                        SPPKeys.Start,
                        SPPKeys.Special};

        /// <summary>
        /// Device of the first capture in a session; null means nothing has been captured yet,
        /// which is what lets the device clean-up in updateMenu3 run.
        /// </summary>
        InputDeviceMapping currentDevice = null;

        public SetControlsMenu()
            : base(0, 0)
        {
            this.camera = Global.CAMERAMENU;
            this.font = Main.content.Load<SpriteFont>("font_SuperNew");
            // Characters missing from the font are drawn as '[' instead of making MeasureString
            // and DrawString throw.
            this.font.DefaultCharacter = '[';

            this.fontLarge = Main.content.Load<SpriteFont>("font_Score_small_map_white");
            this.fontLarge.DefaultCharacter = '[';

            this.selector = Main.content.Load<Texture2D>("Menus/Options/Selector");
            this.layer = 0.0f;
            // Hidden until Heartbeat sees state "IN".
            this.visible = false;
        }

        /// <summary>
        /// Called each frame in menu 3 once the cooldown is over. Each call does one of these:
        /// aborts, skips one entry, waits for input, records one captured input and advances pos,
        /// or, once pos is past the end of controls, commits and closes.
        /// </summary>
        private void updateMenu3()
        {
            // Leaves without copying configMappings back, so the edits made in this session are
            // dropped.
            if (SPPInput.CheckGlobalCancel())
            {
                this.selection = 0;
                this.menu = 0;
                this.pos = 0;

                return;
            }

            // Keyboard setups skip Cancel and Start, and player 2's gamepad skips Special; at most
            // one entry is passed over per call.
            if (pos < controls.Length)
            {
                if (inputType == "KEY")
                {
                    if (controls[pos] == SPPKeys.Cancel || controls[pos] == SPPKeys.Start)
                    {
                        pos++;
                    }
                }
                else
                {
                    if (profile == SPPInputProfiles.MPPlayer2 && controls[pos] == SPPKeys.Special)
                    {
                        pos++;
                    }
                }
            }
            // Checked again because the skip may have moved pos past the last entry.
            if (pos < controls.Length)
            {
                currentInstruction = SPPInput.GetKeyName(controls[pos]);

                // Null when nothing was pressed; the call then ends with pos unchanged, and the
                // same entry is asked for on the next frame.
                InputDeviceMapping capturedInput = SPPInput.getDeviceButton(currentDevice, inputType == "KEY");
                if (capturedInput != null)
                {
                    
                    // Runs only for the first capture of a session. It removes the captured
                    // gamepad from every player profile, so one pad ends up in one profile.
                    // Keyboard configs are left in place in every profile; only the edited
                    // profile's keyboard config is reused.
                    if (currentDevice == null)
                    {
                        // Stays true unless the edited profile already has a matching keyboard
                        // config to reuse.
                        bool isNew = true;

                        foreach (SPPInputProfiles inputProfile in SPPInput.inputProfiles)
                        {
                            if (inputProfile != SPPInputProfiles.Any && inputProfile != SPPInputProfiles.HighscoreInput)
                            {
                                List<InputDeviceConfig> configMaps = configMappings[inputProfile];

                                foreach (InputDeviceConfig configMap in configMaps)
                                {
                                    bool duplicateGamepadindex = false;
                                    // A stored gamepad counts as the captured one when both
                                    // lookups return the same non-null gamepad, even if the stored
                                    // id or number differ.
                                    if (configMap.deviceID == "Gamepad")
                                    {
                                        if (SPPInput.GetGamepad(capturedInput.deviceID, capturedInput.deviceNumber) != null && SPPInput.GetGamepad(capturedInput.deviceID, capturedInput.deviceNumber) == SPPInput.GetGamepad(configMap.deviceNumber))
                                        {
                                            duplicateGamepadindex = true;
                                        }
                                    }

                                    // Matches the same device id and number in any profile, any
                                    // config with the same device id in the profile being edited,
                                    // or the same physical pad.
                                    if ((configMap.deviceNumber == capturedInput.deviceNumber && configMap.deviceID == capturedInput.deviceID) ||
                                       ((inputProfile == profile && configMap.deviceID == capturedInput.deviceID) || duplicateGamepadindex))
                                    {
                                        if (configMap.deviceID != "Keyboard" || inputProfile == profile)
                                        {
                                            if (inputProfile == profile || inputProfile != SPPInputProfiles.Any)
                                            {
                                                if (configMap.deviceID == "Keyboard")
                                                {
                                                    isNew = false;
                                                }
                                                else
                                                {
                                                    // The break is required: removing from configMaps
                                                    // while its foreach is running would make the
                                                    // enumerator throw on its next step. It also means
                                                    // at most one config per profile is removed per
                                                    // capture.
                                                    configMaps.Remove(configMap);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                               
                            }
                        }

                        // A fresh config with empty mappings, so a gamepad is rebound from
                        // scratch, while a reused keyboard config keeps its other bindings until
                        // they are overwritten.
                        if (isNew)
                        {
                            InputDeviceConfig newConfig = new InputDeviceConfig();
                            newConfig.deviceID = capturedInput.deviceID;
                            newConfig.deviceNumber = capturedInput.deviceNumber;
                            newConfig.mappings = new SerializableDictionary<SPPKeys, int>();

                            configMappings[profile].Add(newConfig);
                        }
                    }

                    {
                        // Finds the config of the captured device in the edited profile; the first
                        // match wins.
                        InputDeviceConfig currentConfig = null;
                        foreach (InputDeviceConfig configMap in configMappings[profile])
                        {
                            if (configMap.deviceNumber == capturedInput.deviceNumber && configMap.deviceID == capturedInput.deviceID)
                            {
                                currentConfig = configMap;
                                break;
                            }
                        }
                        
                        // Resolves clashes on a shared keyboard. When another profile's keyboard
                        // config already uses the captured key for a control, that control gets
                        // the key the edited profile has for the same control. This runs before
                        // the new binding is written, so the value handed over is the old one.
                        // Example: player 2 jumps with K, and player 1, whose Jump is L, takes K;
                        // player 2's Jump becomes L.
                        foreach (SPPInputProfiles inputProfile in SPPInput.inputProfiles)
                        {
                            if (inputProfile != SPPInputProfiles.Any && inputProfile != SPPInputProfiles.HighscoreInput)
                            {
                                List<InputDeviceConfig> configMaps = configMappings[inputProfile];

                                foreach (InputDeviceConfig configMap in configMaps)
                                {
                                    if ((configMap.deviceNumber == capturedInput.deviceNumber && configMap.deviceID == capturedInput.deviceID) || (inputProfile == profile && configMap.deviceID == capturedInput.deviceID))
                                    {
                                        if (configMap.deviceID == "Keyboard" && inputProfile != profile && inputProfile != SPPInputProfiles.Any)
                                        {
                                            foreach (KeyValuePair<SPPKeys, int> mapping in configMap.mappings)
                                            {
                                                // Needs currentConfig to hold a mapping for the
                                                // control; otherwise the conflict is left as it is.
                                                if (mapping.Value == capturedInput.button && currentConfig != null && currentConfig.mappings.ContainsKey(mapping.Key))
                                                {
                                                    configMap.mappings[mapping.Key] = currentConfig.mappings[mapping.Key];
                                                    // Only the first clashing control in each config is
                                                    // reassigned.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }


                            }
                        }
                                       

                        //if a selection has an input device, overwrite it with the new input
                        if (currentConfig != null)
                        {
                            // With no config for the captured device in this profile, the capture
                            // is ignored and pos stays put; otherwise the binding is written and
                            // currentDevice set, so the clean-up above does not run again this
                            // session.
                            currentConfig.mappings[controls[pos]] = capturedInput.button;

                            currentDevice = capturedInput;
                             
                            pos++;
                            return;
                        }
                    }
                }
            }
            else
            {
                // Every control has been visited, so the working mappings are committed through
                // SPPInput.duplicateMappings and the menu closes.
                SPPInput.mappings = SPPInput.duplicateMappings(configMappings);

                this.state = "OUT";
                closing = true;
                this.pos = 0;

                this.menu = 0;
                this.currentInstruction = " ";
            }
        }
        

        /// <summary>
        /// Moves the cursor with Up and Down, wrapping within the current menu, and handles Cancel.
        /// From menus 1 and 2 it returns to menu 0; from menu 0 it closes the screen.
        /// </summary>
        private void makeSelections()
        {
            if (SPPInput.CheckPressed(SPPKeys.Up))
            {
                selection--;
            }
            else if (SPPInput.CheckPressed(SPPKeys.Down))
            {
                selection++;
            }

            if (this.menu == 0 || this.menu == 1 || this.menu == 2)
            {
                // Three rows wrap: Down from row 2 gives 3, which becomes 0; Up from row 0 gives
                // -1, which becomes 2.
                selection = selection > 2 ? 0 : selection < 0 ? 2 : selection;
            }
            else
            {
                selection = selection > 1 ? 0 : selection < 0 ? 1 : selection;
            }

            if (SPPInput.CheckPressed(SPPKeys.Cancel))
            {
                if (this.menu == 1 || this.menu == 2)
                {
                    selection = 0;
                    this.menu = 0;
                }
                else
                {
                    selection = 0;
                    menu = 0;
                    closing = true;
                    state = "OUT";
                }
            }
        }

        /// <summary>
        /// The menus are checked with separate ifs, so a Confirm that changes menu lets the new
        /// menu's block run in the same frame. The counter has just been set to 1, which keeps that
        /// block from acting on the same press.
        /// </summary>
        public override void Heartbeat(GameTime gameTime)
        {
            
            base.Heartbeat(gameTime);

            if (counter > 0)
            {
                counter -= 5 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            if (state == "IN")
            {
                this.visible = true;
                if (this.menu == 0)
                {
                    this.makeSelections();

                    if (counter <= 0)
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Confirm))
                        {
                            if (selection == 0)
                            {
                                profile = SPPInputProfiles.SinglePlayer;
                                // Working copy of the live mappings; currentDevice is cleared so
                                // that the first capture runs the clean-up.
                                configMappings = SPPInput.duplicateMappings(SPPInput.mappings);
                                currentDevice = null;
                                this.menu = 1;
                            }

                            if (selection == 1)
                            {
                                this.menu = 2;
                            }

                            if (selection == 2)
                            {
                                // Applies the defaults to the live mappings at once and hides the
                                // screen without going through capture.
                                SPPInput.mappings = SPPInput.duplicateMappings(InputDefaults.defaultMappings);
                                selection = 0;
                                this.menu = 0;
                                this.state = "OUT";
                            }
                            // Runs after any choice, so the next menu opens with its first row
                            // highlighted.
                            selection = 0;
                            counter = 1;
                        }
                    }
                }
                if (this.menu == 1)
                {
                    this.makeSelections();

                    if (counter <= 0)
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Confirm))
                        {
                            if (selection == 0)
                            {
                                inputType = "KEY";
                                this.menu = 3;
                            }
                            if (selection == 1)
                            {
                                inputType = "BUTTON";
                                this.menu = 3;
                            }

                            if (selection == 2)
                            {
                                this.menu = 0;
                            }
                            selection = 0;
                            counter = 1;
                        }
                    }
                }
                if (this.menu == 2)
                {
                    this.makeSelections();

                    if (counter <= 0)
                    {
                        if (SPPInput.CheckPressed(SPPKeys.Confirm))
                        {
                            if (selection == 0)
                            {
                                profile = SPPInputProfiles.MPPlayer1;
                                configMappings = SPPInput.duplicateMappings(SPPInput.mappings);
                                currentDevice = null;
                                this.menu = 1;
                            }
                            if (selection == 1)
                            {
                                profile = SPPInputProfiles.MPPlayer2;
                                configMappings = SPPInput.duplicateMappings(SPPInput.mappings);
                                currentDevice = null;
                                this.menu = 1;
                            }

                            if (selection == 2)
                            {
                                this.menu = 0;
                            }
                            selection = 0;
                            counter = 1;
                        }
                    }
                }
                if (this.menu == 3)
                {
                    // Capture also waits for the cooldown, so the Confirm press that opened this
                    // screen is not taken as a binding.
                    if (counter <= 0)
                    {
                        this.updateMenu3();
                    }
                }
            }
            else
            {
                this.visible = false;
            }
        }

        /// <summary>
        /// Draws only while visible. Menus 0 to 2 show three rows with the selector beside the
        /// highlighted one; menu 3 shows the prompt and the name of the control being captured.
        /// </summary>
        public override void Draw()
        {
            base.Draw();

            if (this.visible)
            {
                if (this.menu == 0)
                {
                    if (selection == 0)
                    {
                        // Selector rows sit 20 pixels apart (75, 95, 115), matching the 20-pixel
                        // spacing of the three text lines.
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 75, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    else if (selection == 1)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 95, 1, 0, 1, 0.0005f, 1, 1, 1);

                    }
                    else if (selection == 2)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 115, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    // Each label is centred on a quarter of the game width by subtracting half its
                    // measured width, then shifted left by XOffset.
                    SPPGraphics.DrawString(font, "SINGLE PLAYER", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("SINGLE PLAYER").X / 2, Main.gameHeight / 4 - 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "MULTI PLAYER", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("MULTI PLAYER").X / 2, Main.gameHeight / 4 + 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "RESTORE DEFAULTS", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("RESTORE DEFAULTS").X / 2, Main.gameHeight / 4 + 30), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                }
                else if (this.menu == 1)
                {
                    if (selection == 0)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 75, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    else if (selection == 1)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 95, 1, 0, 1, 0.0005f, 1, 1, 1);

                    }
                    else if (selection == 2)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 115, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    SPPGraphics.DrawString(font, "KEYBOARD", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("KEYBOARD").X / 2, Main.gameHeight / 4 - 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "GAMEPAD", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("GAMEPAD").X / 2, Main.gameHeight / 4 + 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "BACK", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("BACK").X / 2, Main.gameHeight / 4 + 30), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                }
                else if (this.menu == 2)
                {
                    if (selection == 0)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 75, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    else if (selection == 1)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 95, 1, 0, 1, 0.0005f, 1, 1, 1);

                    }
                    else if (selection == 2)
                    {
                        DrawSprite(selector, (int)x + 55, (int)y + 12 + 115, 1, 0, 1, 0.0005f, 1, 1, 1);
                    }
                    SPPGraphics.DrawString(font, "PLAYER 1", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("PLAYER 1").X / 2, Main.gameHeight / 4 - 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "PLAYER 2", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("PLAYER 2").X / 2, Main.gameHeight / 4 + 10), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    SPPGraphics.DrawString(font, "BACK", new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString("BACK").X / 2, Main.gameHeight / 4 + 30), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                }
                else if (this.menu == 3)
                {
                    string instruction = "Press button for:".ToUpperInvariant();
                    SPPGraphics.DrawString(font, instruction, new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString(instruction).X / 2, Main.gameHeight / 4 - 8), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);
                    // currentInstruction is set by updateMenu3 from SPPInput.GetKeyName for the
                    // entry at pos.
                    SPPGraphics.DrawString(font, currentInstruction, new Vector2(Main.gameWidth / 4 - XOffset - font.MeasureString(currentInstruction).X / 2, Main.gameHeight / 4 + 12), Color.White * this.spriteAlpha, 0, spriteOrigin, new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, 0.0001f);

                }
            }
        }
    }
}
