/*
 * Serializes a ButtonSettings into compiled XNA content as its name, ten Int32 button indices,
 * three booleans and then the stick list, and names ButtonSettingsReader as the runtime reader.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Input;
using Soopah.Xna.Input;
namespace XNADirectInput
{
    [ContentTypeWriter]
    public class ButtonSettingsWriter : ContentTypeWriter<ButtonSettings>
    {
        protected override void Write(Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler.ContentWriter output, ButtonSettings value)
        {
            output.Write(value.Name);
            // Fields carry no tags or lengths, so this order and these types must match
            // ButtonSettingsReader exactly.
            output.Write(value.AIndex);
            output.Write(value.BIndex);
            output.Write(value.XIndex);
            output.Write(value.YIndex);
            output.Write(value.LBIndex);
            output.Write(value.RBIndex);
            output.Write(value.BackIndex);
            output.Write(value.StartIndex);
            output.Write(value.LStickIndex);
            output.Write(value.RStickIndex);
            output.Write(value.HasLeftStick);
            output.Write(value.HasRightStick);
            output.Write(value.HasShoulders);
            // The stick list is written through the pipeline's list writer, which writes each
            // element with AnalogInputWriter.
            output.WriteObject<List<AnalogInput>>(value.Sticks);
        }
        /// <summary>
        /// Ties this content to ButtonSettingsReader by its assembly-qualified name.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform) { return typeof(ButtonSettingsReader).AssemblyQualifiedName; }
    }
}
