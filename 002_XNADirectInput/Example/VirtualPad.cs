using System;
using System.Runtime.InteropServices;

namespace XNADirectInputExample
{
    /// <summary>
    /// A stand-in pad for machines without a joystick: an SDL virtual joystick, made in the SDL
    /// library that MonoGame DesktopGL loads. SDL names it "Virtual Joystick". MonoGame's Joystick
    /// (and so XDI) sees it once the game's run loop has pumped SDL's device-added event, and
    /// sees each press once the loop has pumped again.
    /// </summary>
    public sealed class VirtualPad : IDisposable
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualHat(IntPtr joystick, int hat, byte value);
        [DllImport(Sdl)] static extern IntPtr SDL_GetError();

        /// <summary>
        /// SDL's hat bits.
        /// </summary>
        public const byte HatUp = 1, HatRight = 2, HatDown = 4, HatLeft = 8;

        readonly int deviceIndex;
        IntPtr joystick;

        /// <summary>
        /// Plugs in a generic joystick (not one SDL knows as a game controller). Call it after the
        /// Game is made, since MonoGame starts SDL's joystick support.
        /// </summary>
        public VirtualPad(int axes, int buttons, int hats)
        {
            deviceIndex = SDL_JoystickAttachVirtual(0, axes, buttons, hats);
            joystick = deviceIndex < 0 ? IntPtr.Zero : SDL_JoystickOpen(deviceIndex);
            if (joystick == IntPtr.Zero)
            {
                throw new InvalidOperationException("No SDL virtual joystick: " + Marshal.PtrToStringUTF8(SDL_GetError()));
            }
        }

        public void SetButton(int button, bool down) { SDL_JoystickSetVirtualButton(joystick, button, (byte)(down ? 1 : 0)); }

        /// <summary>
        /// Sets an axis from -32768 to 32767; as with real joysticks, negative Y is up.
        /// </summary>
        public void SetAxis(int axis, short value) { SDL_JoystickSetVirtualAxis(joystick, axis, value); }

        public void SetHat(int hat, byte bits) { SDL_JoystickSetVirtualHat(joystick, hat, bits); }

        /// <summary>
        /// Unplugs the pad; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (joystick != IntPtr.Zero)
            {
                SDL_JoystickClose(joystick);
                SDL_JoystickDetachVirtual(deviceIndex);
                joystick = IntPtr.Zero;
            }
        }
    }
}
