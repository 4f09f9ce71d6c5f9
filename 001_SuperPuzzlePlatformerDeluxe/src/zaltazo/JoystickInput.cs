namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// The once-a-frame refresh of the joystick devices, made before SPPInput reads them. The
    /// native raw-input layer it stood over (SharpInput) is not used here: MonoGame's SDL loop
    /// refreshes every joystick before each Update, and SPPInput reads the pads through its
    /// InputManager, so there is nothing left to refresh.
    /// </summary>
    public class JoystickInput
    {
        public void update()
        {
        }
    }
}
