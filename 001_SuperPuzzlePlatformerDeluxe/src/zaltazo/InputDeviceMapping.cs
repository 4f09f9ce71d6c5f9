/*
 * Plain data record pairing a device identifier and number with one button.
 */
namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class InputDeviceMapping
    {
        public string deviceID;
        public int deviceNumber;
        public int button;
    }
}
