/*
 * Holds shader effects and a displacement texture as static fields loaded when the class is first
 * used, so Main.content must be ready by then. Update lowers effectMagnitude by 0.02 per call,
 * with no lower limit, and sends it to both the Magnitude and TransitionPosition parameters. Reset
 * puts it back at 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class ShaderManager
    {
        public static Effect testEffect = Main.content.Load<Effect>("Effects/Shaders/Effect1");
        public static Effect offsetTransition = Main.content.Load<Effect>("Effects/Shaders/OffsetTransition");

        public static Effect menuEffect = Main.content.Load<Effect>("Effects/Shaders/Effect1");
        public static Effect gameEffect = Main.content.Load<Effect>("Effects/Shaders/Effect1");
        public static Effect backgroundEffect = Main.content.Load<Effect>("Effects/Shaders/Effect1");

        public static Texture2D displacementTest = Main.content.Load<Texture2D>("Effects/Shaders/Displacement");

        public static float effectMagnitudeDefault = 0.0f;

        public static float effectMagnitude = effectMagnitudeDefault;

        public static void Update()
        {
            // Three calls after Reset give -0.06 for both parameters.
            effectMagnitude -= 0.02f;
            testEffect.Parameters["Magnitude"].SetValue(effectMagnitude);
            offsetTransition.Parameters["TransitionPosition"].SetValue(effectMagnitude);
        }

        public static void lightningStrike()
        {
        }

        public static void screenShatter()
        {
        }

        public static void Reset()
        {
            effectMagnitude = effectMagnitudeDefault;
        }
    }
}
