/*
 * Rebuilds an AnalogInput from compiled XNA content. It reads an index and two axis names in the
 * same order that AnalogInputWriter writes them.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Soopah.Xna.Input;

namespace XNADirectInput
{
    public class AnalogInputReader : ContentTypeReader<AnalogInput>
    {
        protected override AnalogInput Read(ContentReader input, AnalogInput existingInstance)
        {
            if (existingInstance == null)
            {
                existingInstance = new AnalogInput();
            }
            // Reads are positional: an Int32, then the X axis string, then the Y axis string; any
            // change in order or type shifts every later value.
            existingInstance.Index = input.ReadInt32();
            existingInstance.XAxis = input.ReadString();
            existingInstance.YAxis = input.ReadString();
            return existingInstance;
        }
    }
}
