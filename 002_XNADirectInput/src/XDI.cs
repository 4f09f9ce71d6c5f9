using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Soopah.Xna.Input;


namespace XNADirectInput
{
    /// <summary>
    /// The XDI class is the primary game component you will deal with...
    /// </summary>
    public class XDI : GameComponent
    {
        /// <summary>
        /// Overwritten on every GetState call, so it only ever holds the last pad queried; callers
        /// should use the returned value.
        /// </summary>
        GamePadState State;//the current controller state...
        /// <summary>
        /// Reassigned by GetState to whichever pad was last read.
        /// </summary>
        DirectInputGamepad gp;//convenience pointer to the gamepad.
        /// <summary>
        /// Keyed by ButtonSettings.Name; the first setting loaded under a name wins, because later
        /// duplicates are skipped.
        /// </summary>
        public Dictionary<string, ButtonSettings> bSettings; //a dicionary collection of button settings.
        List<ButtonSettings> LoadedSettings; //tempararily stores content loaded settings.
        /// <summary>
        /// This indexer gives you access to the plugged in joysticks.
        /// </summary>
        public DirectInputGamepad this[int index] { get { return DirectInputGamepadManager.Gamepads[index]; } }
        /// <summary>
        /// This property accesses the number of gamepads connected.
        /// Update() calls DirectInputGamepadManager.PollDevices to find
        /// any newly plugged in joysticks... or removes 
        /// any unplugged gamepads from the list.
        /// </summary>
        public int Count { get { return DirectInputGamepadManager.Gamepads.Count; } }
        public XDI(Game game)
            : base(game)
        {
            State = new GamePadState();
            bSettings = new Dictionary<string, ButtonSettings>();
        }
        /// <summary>
        /// Gets the Current state of any one of the plugged in joysticks from 0 - n - 1, 
        /// where n is the number of joysitcks plugged in (XDI.Count) 
        /// </summary>
        /// <param name="PadIndex">The Controller Index 0 - n-1</param>
        /// <returns>
        /// returns an XNA <see cref="GamePadState"/>
        /// </returns>
        public GamePadState GetState(int PadIndex)
        {
            // List indexing throws for an index outside 0 to Count-1 before this check runs, so
            // the null branch only covers null entries inside the list.
            if (DirectInputGamepadManager.Gamepads[PadIndex] != null)
            {
                gp = DirectInputGamepadManager.Gamepads[PadIndex];
                // Third stick X and Y feed the two trigger values, and the pressed buttons are
                // passed as an array of XNA buttons.
                State = new GamePadState(
                    gp.ThumbSticks.Left,
                    gp.ThumbSticks.Right,
                    gp.ThumbSticks.Third.X,
                    gp.ThumbSticks.Third.Y,
                    gp.Buttons.OnButtons.ToArray());
                return State;
            }
            else
            {
                // A default state means no buttons down and sticks at rest, so a null pad reads as
                // idle input.
                State = new GamePadState();
                return State;
            }
        }
        /// <summary>
        /// This is where you will deserialize your XML settings...
        /// Every file in the path you specify is tried.  This is done in a try catch so that
        /// files that are not button settings skip themselves.
        /// Settings whose name is already loaded are ignored.
        /// </summary>
        /// <param name="PathToDeviceFiles"></param>
        public void LoadSettings(string PathToDeviceFiles)
        {
            // One serializer is built and reused for every file in the folder.
            XmlSerializer DeserializeSettings = new XmlSerializer(typeof(ButtonSettings));
            DirectoryInfo d = new DirectoryInfo(PathToDeviceFiles);
            foreach (FileInfo f in d.GetFiles())
            {
                try
                {
                    ButtonSettings LoadedSetting;
                    // The stream is closed before the dictionary is touched, so a file that fails
                    // to parse is not left open.
                    using (FileStream fs = f.OpenRead())
                    {
                        LoadedSetting = (ButtonSettings)DeserializeSettings.Deserialize(fs);
                    }
                    // Duplicate names are dropped silently rather than throwing from
                    // Dictionary.Add.
                    if (!this.bSettings.ContainsKey(LoadedSetting.Name))
                    {
                        this.bSettings.Add(LoadedSetting.Name, LoadedSetting);
                    }
                }//End Try
                catch (System.InvalidOperationException) { }//this will intercept files that are the wrong type and skip them.
            }//next file..
        }
        /// <summary>
        /// This will set the default settings for any devices loaded using XDI.LoadSettings();
        /// Call XDI.LoadSettings(); first to load all your settings....then this... to setup
        /// the defaults...
        /// </summary>
        public void LoadGamePads()
        {
            // Rebuilds the pad list first so that settings apply to the pads attached right now.
            DirectInputGamepadManager.ReloadGamepads();
            ButtonSettings bs;
            foreach (DirectInputGamepad gp in DirectInputGamepadManager.Gamepads)
            {
                // Matched on the raw PadName; pads with no setting of that exact name keep
                // whatever they had.
                if (this.bSettings.TryGetValue(gp.PadName, out bs))
                {
                    gp.bSettings = bs;
                }
            }

        }

        /// <summary>
        /// Content assets are merged the same way as XML files: names already loaded are kept and
        /// the content copy is ignored.
        /// </summary>
        public void LoadFromContent(string settingsName)
        {
            this.LoadedSettings = this.Game.Content.Load<List<ButtonSettings>>(settingsName);
            foreach (ButtonSettings bs in this.LoadedSettings)
            {
                if (!bSettings.ContainsKey(bs.Name))
                {
                    this.bSettings.Add(bs.Name, bs);
                }
            }
        }

        public List<string> GetControllerNames()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < DirectInputGamepadManager.Gamepads.Count; i++)
            {
                // Names are trimmed here but not in GetPadName, so these strings may not match
                // bSettings keys or PadName exactly.
                names.Add(DirectInputGamepadManager.Gamepads[i].PadName.Trim());
            }
            return names;
        }

        public string GetPadName(int index)
        {
            if (this[index] != null)
            { return this[index].PadName; }
            else
                return "";
        }

        public List<string> GetSettingNames()
        {
            return this.bSettings.Keys.ToList();
        }

        public void SetSettings(int PadIndex, string SettingsIndex)
        {
            if (this[PadIndex] != null)
            {
                // Throws KeyNotFoundException when no setting has that name.
                this[PadIndex].bSettings = this.bSettings[SettingsIndex];
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Polling every frame is what keeps Count and the indexer current as pads are plugged
            // in or removed.
            DirectInputGamepadManager.PollDevices();
            base.Update(gameTime);

        }

    }//end XDI......
}
