/*
 * Tests XDI from the XNADirectInput library: reading pads, loading and assigning button settings,
 * and the content writers and readers for those settings. Pads live in the static
 * DirectInputGamepadManager.Gamepads list, which every test shares. Some tests add pads to it by
 * hand, and Dispose empties it after each test. Work that touches the game, SDL or content goes
 * through GameHost.Run onto the game's thread. In the pad tests, PumpEvents must run after each
 * plug, press or unplug so that XDI's next call sees the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Soopah.Xna.Input;
using SuperPuzzlePlatformerDeluxe;
using XNADirectInput;
using XNADirectInputExample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the XNADirectInput library does, each from a new XDI, then how it reads the third
    /// stick. Tests that need SDL (the stand-in pad) or content
    /// run on the game's thread, with the game as XDI's Game.
    /// </summary>
    public class XnaDirectInputTests : IDisposable
    {
        /// <summary>
        /// The buttons Down checks, in the order its results come back, so tests can compare
        /// against plain arrays.
        /// </summary>
        static readonly Buttons[] PadButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Back,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };
        /// <summary>
        /// Where the tests write files: inside the game's content folder, since ContentManager
        /// takes only asset names relative to its root.
        /// </summary>
        const string Folder = "XnaDirectInputTests";
        /// <summary>
        /// The absolute path under the test binary's folder where Compile writes files; content
        /// loads the same files by the relative name built from Folder.
        /// </summary>
        static readonly string FullFolder = Path.Combine(AppContext.BaseDirectory, "Content", Folder);
        /// <summary>
        /// Numbers each compiled asset so that no two tests in a run write to the same .xnb; it is
        /// static so that the count carries across the new class instance xUnit makes for each
        /// test.
        /// </summary>
        static int assets;

        /// <summary>
        /// xUnit calls this after each test, so pads a test added, nulls included, do not shift the
        /// indexes of the next test.
        /// </summary>
        public void Dispose()
        {
            DirectInputGamepadManager.Gamepads.Clear();
        }

        static XDI NewXdi()
        {
            XDI xdi = null;
            // The XDI is built on the game's thread and caught in the local variable, which is
            // returned once Run comes back.
            GameHost.Run(() => xdi = new XDI(Main.theGame));
            return xdi;
        }

        /// <summary>
        /// A pad that is not a device, for tests that feed it raw values themselves.
        /// </summary>
        static DirectInputGamepad AddPad(string name)
        {
            // Added straight to the shared list, the pad takes the next index XDI reads, and
            // Dispose removes it.
            DirectInputGamepad pad = new DirectInputGamepad(name, -1);
            DirectInputGamepadManager.Gamepads.Add(pad);
            return pad;
        }

        static List<Buttons> Down(GamePadState state)
        {
            // FindAll keeps PadButtons' order; a state with nothing pressed gives an empty list.
            return new List<Buttons>(Array.FindAll(PadButtons, b => state.IsButtonDown(b)));
        }

        /// <summary>
        /// Pumps SDL's events into MonoGame as each pass of Game.Run does (RunOneFrame does not), so
        /// that Joystick sees the stand-in pad come, change and go.
        /// </summary>
        static void PumpEvents()
        {
            // Platform and SdlRunLoop are non-public MonoGame members reached by reflection; if
            // either is not found, GetField or GetMethod returns null and this line throws.
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main.theGame);
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
        }

        /// <summary>
        /// Runs body on the game's thread with a stand-in pad plugged in, and unplugs it after.
        /// </summary>
        static void WithPad(Action<XDI, VirtualPad> body)
        {
            GameHost.Run(() =>
            {
                XDI xdi = new XDI(Main.theGame);
                // Created before the try, so if this constructor throws, the finally is skipped
                // and there is nothing to unplug.
                VirtualPad pad = new VirtualPad(4, 12, 1);
                try
                {
                    // The pump comes first so that Joystick has seen the plug before body calls
                    // into XDI.
                    PumpEvents();
                    body(xdi, pad);
                }
                finally
                {
                    // This runs even when an assertion in body throws, so the next test does not
                    // start with this pad still plugged in; the second pump lets Joystick see it
                    // go.
                    pad.Dispose();
                    PumpEvents();
                }
            });
        }

        /// <summary>
        /// Compiles content with the pipeline extension's writers into an .xnb file and returns its
        /// asset name for the game's ContentManager.
        /// </summary>
        static string Compile(object content)
        {
            ContentCompiler compiler = new ContentCompiler();
            // Checks that the compiler finds the extension's writer for ButtonSettings, so a
            // missing writer fails here, before anything is compiled.
            Assert.IsType<ButtonSettingsWriter>(compiler.GetTypeWriter(typeof(ButtonSettings)));
            Directory.CreateDirectory(FullFolder);
            // The prefix ++ bumps the counter before both uses: the first call gives asset
            // "XnaDirectInputTests/asset1" and the file asset1.xnb.
            string asset = Folder + "/asset" + ++assets;
            using (FileStream fs = File.Create(Path.Combine(FullFolder, "asset" + assets + ".xnb")))
            {
                // Compiled for DesktopGL with the Reach profile, without compression, with
                // FullFolder as both output and intermediate folder.
                compiler.Compile(fs, content, TargetPlatform.DesktopGL, GraphicsProfile.Reach, false, FullFolder, FullFolder);
            }
            return asset;
        }

        [Fact]
        public void GetStateReadsANullPadAsIdleAndThrowsPastTheLastPad()
        {
            XDI xdi = NewXdi();
            // Index 0 now holds null and there is no index 1.
            DirectInputGamepadManager.Gamepads.Add(null);
            Assert.Equal(new GamePadState(), xdi.GetState(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => xdi.GetState(1));
        }

        [Fact]
        public void LoadSettingsReadsEverySettingInAFolderAndSkipsOtherFiles()
        {
            string folder = Path.Combine(FullFolder, "settings");
            Directory.CreateDirectory(folder);
            ButtonSettings written = new ButtonSettings { Name = "From File", AIndex = 5, Sticks = { new AnalogInput { Index = 1, XAxis = "Rz" } } };
            using (FileStream fs = File.Create(Path.Combine(folder, "pad.xml")))
            {
                new XmlSerializer(typeof(ButtonSettings)).Serialize(fs, written);
            }
            // Neither of these files is a ButtonSettings: one is not XML, and the other is XML for
            // a different type. Both are expected to be skipped.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a setting");
            File.WriteAllText(Path.Combine(folder, "stick.xml"), "<AnalogInput><Index>0</Index></AnalogInput>");
            XDI xdi = NewXdi();

            xdi.LoadSettings(folder);

            Assert.Equal(new[] { "From File" }, xdi.GetSettingNames());
            Assert.Equal(5, xdi.bSettings["From File"].AIndex);
            Assert.Equal("Rz", xdi.bSettings["From File"].Sticks[0].XAxis);
            // A missing folder is expected to throw, not to load nothing.
            Assert.Throws<DirectoryNotFoundException>(() => xdi.LoadSettings(Path.Combine(folder, "missing")));
        }

        [Fact]
        public void LoadGamePadsGivesEachPadTheSettingOfItsName()
        {
            WithPad((xdi, pad) =>
            {
                // The name matches what the plugged pad reports, as the Update test checks.
                ButtonSettings mine = new ButtonSettings { Name = "Virtual Joystick" };
                xdi.bSettings.Add(mine.Name, mine);

                xdi.LoadGamePads();

                Assert.Equal(1, xdi.Count);
                // Same, not Equal: the pad is expected to hold the very object from bSettings.
                Assert.Same(mine, xdi[0].bSettings);
            });
        }

        [Fact]
        public void LoadFromContentAddsOnlyNamesNotYetLoaded()
        {
            // Both settings are in the file, but "Kept" already has an entry in xdi.
            string asset = Compile(new List<ButtonSettings> { new ButtonSettings { Name = "Kept" }, new ButtonSettings { Name = "New" } });
            XDI xdi = NewXdi();
            ButtonSettings kept = new ButtonSettings { Name = "Kept" };
            xdi.bSettings.Add(kept.Name, kept);

            GameHost.Run(() => xdi.LoadFromContent(asset));

            Assert.Equal(new[] { "Kept", "New" }, xdi.GetSettingNames());
            // The earlier object stays in place; the file's "Kept" is not swapped in.
            Assert.Same(kept, xdi.bSettings["Kept"]);
        }

        [Fact]
        public void NamesOfPadsAndSettings()
        {
            XDI xdi = NewXdi();
            AddPad(" Pad One ");
            xdi.bSettings.Add("Setting", new ButtonSettings { Name = "Setting" });

            // The controller name comes back trimmed, while GetPadName keeps the spaces.
            Assert.Equal(new[] { "Pad One" }, xdi.GetControllerNames());
            Assert.Equal(" Pad One ", xdi.GetPadName(0));
            Assert.Equal(new[] { "Setting" }, xdi.GetSettingNames());
            DirectInputGamepadManager.Gamepads.Add(null);
            // A null pad gives an empty name instead of throwing.
            Assert.Equal("", xdi.GetPadName(1));
        }

        [Fact]
        public void SetSettingsAssignsANamedSettingAndRejectsAnUnknownName()
        {
            XDI xdi = NewXdi();
            DirectInputGamepad pad = AddPad("Pad");
            ButtonSettings setting = new ButtonSettings { Name = "Setting" };
            xdi.bSettings.Add(setting.Name, setting);

            xdi.SetSettings(0, "Setting");

            Assert.Same(setting, pad.bSettings);
            // An unknown setting name throws, just as a dictionary lookup does.
            Assert.Throws<KeyNotFoundException>(() => xdi.SetSettings(0, "Missing"));
        }

        [Fact]
        public void UpdateFindsAPlugInItsPressesAndItsUnplug()
        {
            WithPad((xdi, pad) =>
            {
                // The first Update finds the pad that WithPad plugged in.
                xdi.Update(new GameTime());
                Assert.Equal(1, xdi.Count);
                Assert.Equal("Virtual Joystick", xdi[0].PadName);

                pad.SetButton(0, true);
                // Without this pump, Update would still see the button as up.
                PumpEvents();
                xdi.Update(new GameTime());
                // A pad with no settings reads raw button 0 as A.
                Assert.Equal(new[] { Buttons.A }, Down(xdi.GetState(0)));

                // Unplugged inside the body; the finally in WithPad disposes it a second time.
                pad.Dispose();
                PumpEvents();
                xdi.Update(new GameTime());
                // After the pump, Update drops the unplugged pad.
                Assert.Equal(0, xdi.Count);
            });
        }

        [Fact]
        public void WritersAndReadersKeepEveryFieldInOrder()
        {
            ButtonSettings written = new ButtonSettings
            {
                Name = "Pad", AIndex = 1, BIndex = 2, XIndex = 3, YIndex = 4, LBIndex = 5, RBIndex = 6, BackIndex = 7,
                StartIndex = 8, LStickIndex = 9, RStickIndex = 10, HasLeftStick = true, HasRightStick = false, HasShoulders = true,
                Sticks = { new AnalogInput { Index = 2, XAxis = "Z", YAxis = "Rz" }, new AnalogInput { Index = 0, XAxis = "X", YAxis = "Y" } }
            };
            string asset = Compile(written);
            ButtonSettings read = null;

            GameHost.Run(() => read = Main.theGame.Content.Load<ButtonSettings>(asset));

            // The boxed values are compared in order, so a writer and reader that swap two fields,
            // or two bools, fail here.
            Assert.Equal(
                new object[] { "Pad", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, true, false, true },
                new object[] { read.Name, read.AIndex, read.BIndex, read.XIndex, read.YIndex, read.LBIndex, read.RBIndex, read.BackIndex,
                    read.StartIndex, read.LStickIndex, read.RStickIndex, read.HasLeftStick, read.HasRightStick, read.HasShoulders });
            // Each stick is flattened to "Index XAxis YAxis", which checks every field and keeps
            // the order in which the sticks were written.
            Assert.Equal(
                new[] { "2 Z Rz", "0 X Y" },
                read.Sticks.ConvertAll(s => s.Index + " " + s.XAxis + " " + s.YAxis));
        }

        /// <summary>
        /// XDI.GetState hands the pad's third stick on as the triggers: X the left, Y the right.
        /// </summary>
        [Fact]
        public void TheThirdStickIsReadAsTheTriggers()
        {
            XDI xdi = NewXdi();
            DirectInputGamepad pad = AddPad("Pad");
            // Stick index 2, the third, maps X to Slider0 and Y to Z; the values below put 32767
            // on Slider0 and 16384 on Z.
            pad.bSettings = new ButtonSettings { Sticks = { new AnalogInput { Index = 2, XAxis = "Slider0", YAxis = "Z" } } };
            // Axes X, Y, Z, Rx, Ry, Rz, Slider0 as SDL gives them.
            pad.Read(new[] { 0, 0, 16384, 0, 0, 0, 32767 }, new ButtonState[0], 0);

            GamePadState state = xdi.GetState(0);

            // The full 32767 on Slider0 is expected to read as a left trigger of exactly 1.
            Assert.Equal(1f, state.Triggers.Left);
            // Precision 2 accepts any value that rounds to 0.50, which covers the scaled 16384 on
            // Z.
            Assert.Equal(0.5f, state.Triggers.Right, 2);
        }
    }
}
