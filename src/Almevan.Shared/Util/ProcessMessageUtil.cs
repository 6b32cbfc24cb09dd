using System;
using System.Runtime.InteropServices;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Window messages between the instances of an application (a second instance passes its file to open with WM_COPYDATA).
    /// </summary>
    public static class ProcessMessageUtil
    {
        #region Types

        /// <summary>
        /// Window message identifiers.
        /// </summary>
        public enum Msg
        {
            WM_COPYDATA = 0x004A
        }

        /// <summary>
        /// Data of a WM_COPYDATA message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        #endregion
    }
}
