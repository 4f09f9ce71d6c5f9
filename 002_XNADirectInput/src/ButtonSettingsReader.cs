/*
 * Rebuilds a ButtonSettings from compiled XNA content by reading, in the exact order
 * ButtonSettingsWriter writes them, the name, ten Int32 button indices, three boolean flags and
 * the list of analog sticks.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Soopah.Xna.Input;

namespace XNADirectInput
{
    public class ButtonSettingsReader : ContentTypeReader<ButtonSettings>
    {
        protected override ButtonSettings Read(ContentReader input, ButtonSettings existingInstance)
        {
            // With no instance supplied, a new one is created; otherwise the existing object's
            // fields are overwritten in place.
            if (existingInstance == null)
            {
                existingInstance = new ButtonSettings();
            }
            existingInstance.Name = input.ReadString();
            existingInstance.AIndex = input.ReadInt32();
            existingInstance.BIndex = input.ReadInt32();
            existingInstance.XIndex = input.ReadInt32();
            existingInstance.YIndex = input.ReadInt32();
            existingInstance.LBIndex = input.ReadInt32();
            existingInstance.RBIndex = input.ReadInt32();
            existingInstance.BackIndex = input.ReadInt32();
            existingInstance.StartIndex = input.ReadInt32();
            existingInstance.LStickIndex = input.ReadInt32();
            existingInstance.RStickIndex = input.ReadInt32();
            // Flags follow the ten indices, so adding a button field on the writer side needs a
            // matching read here, before these lines.
            existingInstance.HasLeftStick = input.ReadBoolean();
            existingInstance.HasRightStick = input.ReadBoolean();
            existingInstance.HasShoulders = input.ReadBoolean();
            // The list goes through the content system's list reader, which uses AnalogInputReader
            // for each element.
            existingInstance.Sticks = input.ReadObject<List<AnalogInput>>();
            return existingInstance;
        }
    }
}
