/*
 * Drives XDI through a scripted session with a VirtualPad. The constructor registers XDI as a
 * component, Initialize builds the pad and the step list, and LoadContent loads named settings
 * before the first Update. Update waits for SDL to report the pad and matches settings to it. Each
 * later frame prints the state from the previous step's presses, then applies the next step. After
 * the last step it tries an unknown setting name, unplugs the pad and exits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNADirectInput;

namespace XNADirectInputExample
{
    /// <summary>
    /// Shows XDI at work on a stand-in pad: loads button settings from a folder and from content,
    /// lists the pads and the settings, assigns a setting, prints the pad's GamePadState as its
    /// buttons are pressed, and exits.
    /// </summary>
    public class ExampleGame : Game
    {
        GraphicsDeviceManager graphics;
        XDI xdi;
        VirtualPad pad;
        /// <summary>
        /// What each step presses on the stand-in pad; the next frame prints the pad's state.
        /// </summary>
        List<KeyValuePair<string, Action>> steps;
        /// <summary>
        /// -1 means the pad has not been listed yet; from 0 on it indexes steps, and it reaches
        /// steps.Count when the script is done.
        /// </summary>
        int step = -1;
        int frames;

        public ExampleGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // One Update per pumped frame, so a press shows in the next Update.
            IsFixedTimeStep = false;
            xdi = new XDI(this);
            Components.Add(xdi);
        }

        protected override void Initialize()
        {
            // Four axes, twelve buttons and one hat. This must run after the Game constructor,
            // which starts SDL's joystick support.
            pad = new VirtualPad(4, 12, 1);
            steps = new List<KeyValuePair<string, Action>>
            {
                Step("raw button 1", () => pad.SetButton(1, true)),
                Step("raw button 0 and the hat up", () => { pad.SetButton(1, false); pad.SetButton(0, true); pad.SetHat(0, VirtualPad.HatUp); }),
                Step("axis 0 right, axis 1 up", () => { pad.SetButton(0, false); pad.SetHat(0, 0); pad.SetAxis(0, 32767); pad.SetAxis(1, -32768); }),
                Step("raw button 1 with \"Twin Stick Pad\"", () =>
                {
                    pad.SetAxis(0, 0);
                    pad.SetAxis(1, 0);
                    pad.SetButton(1, true);
                    // Pad 0's mapping changes here, so the next poll reads the same raw button 1
                    // as the first step through the "Twin Stick Pad" setting.
                    xdi.SetSettings(0, "Twin Stick Pad");
                }),
                Step("nothing", () => pad.SetButton(1, false))
            };
            base.Initialize();
        }

        static KeyValuePair<string, Action> Step(string name, Action press)
        {
            return new KeyValuePair<string, Action>(name, press);
        }

        protected override void LoadContent()
        {
            // Both loads finish before the first Update, so LoadGamePads can match them by
            // PadName.
            xdi.LoadSettings(Path.Combine(AppContext.BaseDirectory, "Settings"));
            Console.WriteLine("Settings from the Settings folder: " + string.Join(", ", xdi.GetSettingNames()));
            xdi.LoadFromContent("PadSettings");
            Console.WriteLine("Settings after content PadSettings: " + string.Join(", ", xdi.GetSettingNames()));
        }

        protected override void Update(GameTime gameTime)
        {
            // Runs XDI.Update, which polls the pads.
            base.Update(gameTime);
            frames++;
            if (step < 0)
            {
                // The pad appears once the run loop has pumped SDL's device-added event.
                if (xdi.Count == 0)
                {
                    // This counts frames, not seconds, because IsFixedTimeStep is false.
                    if (frames > 120)
                    {
                        Console.WriteLine("No pad appeared.");
                        Exit();
                    }
                    return;
                }
                xdi.LoadGamePads();
                Console.WriteLine("Pads: " + xdi.Count + " (" + string.Join(", ", xdi.GetControllerNames()) + ")");
                for (int i = 0; i < xdi.Count; i++)
                {
                    Console.WriteLine("Pad " + i + " \"" + xdi.GetPadName(i) + "\" has settings \"" + xdi[i].bSettings.Name + "\"");
                }
                Console.WriteLine("Pad 0 at rest: " + Describe(xdi.GetState(0)));
            }
            else
            {
                // This state is the result of the action run in the previous Update.
                Console.WriteLine("Pressed " + steps[step].Key + ": " + Describe(xdi.GetState(0)));
            }
            step++;
            if (step < steps.Count)
            {
                // The press is made after the print, so it shows up in the next frame's poll.
                steps[step].Value();
                return;
            }
            // The catch expects an unknown setting name to raise KeyNotFoundException.
            try
            {
                xdi.SetSettings(0, "Pad Nobody Has");
            }
            catch (KeyNotFoundException e)
            {
                Console.WriteLine("SetSettings(0, \"Pad Nobody Has\"): " + e.GetType().Name + ": " + e.Message);
            }
            // Detaches the SDL joystick before the game shuts down.
            pad.Dispose();
            Exit();
        }

        static string Describe(GamePadState state)
        {
            List<string> down = new List<string>();
            // Triggers are not checked here, so a stick mapped as index 2 does not appear in the
            // output.
            foreach (Buttons b in new[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Back, Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight })
            {
                if (state.IsButtonDown(b))
                {
                    down.Add(b.ToString());
                }
            }
            // In DirectInputGamepad.Read, a raw Y of -32768 clamps to -1 and is then negated. For
            // a stick mapped to the left or right stick, that prints as Y = 1.
            return "buttons [" + string.Join(" ", down) + "] left stick " + state.ThumbSticks.Left + " right stick " + state.ThumbSticks.Right;
        }

        static void Main()
        {
            // The using block disposes the game after Run returns from Exit.
            using (ExampleGame game = new ExampleGame())
            {
                game.Run();
            }
        }
    }
}
