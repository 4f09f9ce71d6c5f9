/*
 * Serializes an AnalogInput into compiled XNA content as an Int32 index followed by the X and Y
 * axis strings, and names AnalogInputReader as the runtime type that reads them back in that
 * order.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Input;
using Soopah.Xna.Input;

namespace XNADirectInput
{
    [ContentTypeWriter]
    public class AnalogInputWriter : ContentTypeWriter<AnalogInput>
    {
        protected override void Write(Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler.ContentWriter output, AnalogInput value)
        {
            output.Write(value.Index);
            output.Write(value.XAxis);
            output.Write(value.YAxis);
        }
        /// <summary>
        /// The assembly-qualified name is stored with the content so the loader can find the reader
        /// type at runtime.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform) { return typeof(AnalogInputReader).AssemblyQualifiedName; }
    }
}
