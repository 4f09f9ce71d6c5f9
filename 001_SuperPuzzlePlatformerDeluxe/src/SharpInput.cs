/*
 * Wraps the native SharpInput.dll input library in static methods. Initialize must run first: its
 * result is stored and gates every later wrapper call, so before a successful start Update and
 * Terminate do nothing, GetNumDevices returns -1 and GetDeviceState returns an empty string.
 * setInputCallback is called directly and is not gated by that result.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperPuzzlePlatformerDeluxe
{
    class SharpInput
    {
        [DllImport("SharpInput.dll", EntryPoint = "setInputCallback", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void setInputCallback(InterfaceGroupEvent f);

        /// <summary>
        /// The native side passes a char pointer, which is marshalled into a managed ANSI string
        /// before the handler runs.
        /// </summary>
        public delegate void InterfaceGroupEvent([MarshalAs(UnmanagedType.LPStr)] string ord);

        private static InterfaceGroupEvent instance = null;
        /// <summary>
        /// Set only by Initialize; Terminate, Update, GetNumDevices and GetDeviceState check it
        /// before calling into the library.
        /// </summary>
        private static bool InitSuccess = false;

        //Import from the SharpInput.dll library
        [DllImport("SharpInput.dll", EntryPoint = "DLL_Input_Initialize", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool DLL_Input_Initialize();

        [DllImport("SharpInput.dll", EntryPoint = "DLL_Input_Terminate", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_Input_Terminate();

        [DllImport("SharpInput.dll", EntryPoint = "DLL_Input_Update", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DLL_Input_Update();

        [DllImport("SharpInput.dll", EntryPoint = "DLL_Input_GetNumDevices", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int DLL_Input_GetNumDevices();

        /// <summary>
        /// The native function must return a BSTR, because the return value is marshalled as one.
        /// </summary>
        [DllImport("SharpInput.dll", EntryPoint = "DLL_Input_GetDeviceState", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        private static extern String DLL_Input_GetDeviceState(int device);

        public static bool Initialize()
        {
            // Each call overwrites the flag, so a failed re-initialize also disables the wrappers.
            InitSuccess = DLL_Input_Initialize();

            return InitSuccess;
        }

        public static void Terminate()
        {
            if (InitSuccess)
                DLL_Input_Terminate();
        }

        public static void Update()
        {
            if (InitSuccess)
                DLL_Input_Update();
        }

        public static int GetNumDevices()
        {
            if (InitSuccess)
            {
                return DLL_Input_GetNumDevices();
            }
            else
            {
                // -1 separates "library not started" from a real count of zero devices.
                return -1;
            }
        }

        public static String GetDeviceState(int device)
        {
            // Stays empty when the library has not started, so callers get "" rather than null.
            String retString = "";
            if (InitSuccess)
            {
                retString = DLL_Input_GetDeviceState(device);
            }
            return retString;
        }
    }
}
