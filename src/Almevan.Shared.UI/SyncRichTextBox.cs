using Almevan.Shared.UI.Presentation;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Class used for allow vertical and horizontal synchronization with other text box
    /// Based on information with source http://www.codeproject.com/Articles/8757/Synchronization-of-ocx-RichTextBox
    /// </summary>
    public class SyncRichTextBox : CxRichTextBox
    {
        #region Private fields

        private bool _hScrollSuspended = false;
        private bool _vScrollSuspended = false;

        #endregion

        #region Import related to User32.DLL

        /// <summary>
        /// Import method to user32.dll
        /// </summary>
        /// <param name="hWnd">Handle to the window</param>
        /// <param name="msg">Message to send</param>
        /// <param name="wParam">Parameter to send</param>
        /// <param name="lParam">Another parameter to send</param>
        /// <returns>Integer with results</returns>
        [DllImport("User32.dll")]
        public static extern int SendMessage(
                      IntPtr hWnd,                  // handle to destination window 
                      UInt32 msg,                   // message 
                      IntPtr wParam,                // first message parameter
                      IntPtr lParam);

        #endregion

        #region Enum used of Dll Methods


        /// <summary>
        /// Send to Window Library to make a specific action
        /// </summary>
        public enum Message : uint
        {
            WmHScroll = 0x0114,
            WmVScroll = 0x0115,
            WmMouseWheel = 0x020A,
            WmKeyDown = 0x0100,
            WmDLGCode = 0x0087,
        }

        /// <summary>
        /// Set the scroll actions to use in the text box
        /// </summary>
        public enum ScrollBarCommands : uint
        {
            ThumbPosition = 4,
            ThumbTrack = 5,
        }

        /// <summary>
        /// Set the scroll direction to use in the text box
        /// </summary>
        public enum ScrollDirection : uint
        {
            SbLUpLeft = 0,
            SbDownRight = 1,
        }

        /// <summary>
        /// Define the types of scrolls avalaible for the control
        /// </summary>
        public enum ScrollBarType : uint
        {
            SbHorz = 0,
            SbVert = 1,
            SbCtl = 2,
            SbBoth = 3
        }

        /// <summary>
        /// Define the scroll information 
        /// </summary>
        [Flags]
        public enum ScrollBarInfo : uint
        {
            Range = 0x0001,
            Page = 0x0002,
            Pos = 0x0004,
            DisableNoScroll = 0x0008,
            TrackPos = 0x0010,
            All = 0x0017
        }

        /// <summary>
        /// Define the scroll info to use while commands are send to the control
        /// </summary>

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ScrollInfo
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        /// <summary>
        /// Get scroll information from user32.dll
        /// </summary>
        /// <param name="hWnd">Handle to thw Window</param>
        /// <param name="fnBar">Variable to set a value</param>
        /// <param name="lpsi">Scroll info struct</param>
        /// <returns>Integer value with the result of the method</returns>
        [DllImport("User32.dll")]
        public static extern int GetScrollInfo(IntPtr hWnd, int fnBar, ref ScrollInfo lpsi);

        #endregion

        #region Events
        /// <summary>
        /// Event related to the horizontal scrolling
        /// </summary>
        public event EventHandler<CxScrollEventArgs> HScroll;
        /// <summary>
        /// Event related to the vertical scolling
        /// </summary>
        public event EventHandler<CxScrollEventArgs> VScroll;
        /// <summary>
        /// Event Related to the Mouse wheel movements
        /// </summary>
        public event EventHandler<MouseWheelEventArgs> MouseWheel;

        #endregion

        /// <summary>
        /// Override the method related to windows events
        /// </summary>
        /// <param name="m">Message event</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                switch ((uint)m.Msg)
                {
                    case (uint)Message.WmVScroll:
                        if (VScroll != null && !_vScrollSuspended)
                        {
                            int pos;
                            //-- Check Scrollbar Button  
                            ScrollInfo scrollinfo;
                            scrollinfo = new ScrollInfo();
                            scrollinfo.cbSize = (uint)Marshal.SizeOf(scrollinfo);
                            if ((m.WParam.ToInt32() & 255) == (int)ScrollBarCommands.ThumbTrack)
                            {
                                scrollinfo.fMask = (uint)ScrollBarInfo.TrackPos;
                                GetScrollInfo(Handle, (int)ScrollBarType.SbVert, ref scrollinfo);
                                pos = scrollinfo.nTrackPos;
                            }
                            else
                            {
                                scrollinfo.fMask = (uint)ScrollBarInfo.Pos;
                                GetScrollInfo(Handle, (int)ScrollBarType.SbVert, ref scrollinfo);
                                pos = scrollinfo.nPos;
                            }
                            VScroll(this, new CxScrollEventArgs(pos));
                        }
                        break;


                    case (uint)Message.WmHScroll:
                        if (HScroll != null && !_hScrollSuspended)
                        {
                            int pos;
                            //-- Check Scrollbar Button  
                            ScrollInfo scrollinfo;
                            scrollinfo = new ScrollInfo();
                            scrollinfo.cbSize = (uint)Marshal.SizeOf(scrollinfo);
                            if ((m.WParam.ToInt32() & 255) == (int)ScrollBarCommands.ThumbTrack)
                            {
                                scrollinfo.fMask = (uint)ScrollBarInfo.TrackPos;
                                GetScrollInfo(Handle, (int)ScrollBarType.SbHorz, ref scrollinfo);
                                pos = scrollinfo.nTrackPos;
                            }
                            else
                            {
                                scrollinfo.fMask = (uint)ScrollBarInfo.Pos;
                                GetScrollInfo(Handle, (int)ScrollBarType.SbHorz, ref scrollinfo);
                                pos = scrollinfo.nPos;
                            }
                            HScroll(this, new CxScrollEventArgs(pos));
                        }
                        break;
                    case (uint)Message.WmMouseWheel:
                        // pass event on if event handler attached and not blocked
                        if (MouseWheel != null && !_vScrollSuspended)
                        {
                            int delta = NativeMethods.GET_WHEEL_DELTA_WPARAM(m.WParam);
                            MouseWheel(this, new MouseWheelEventArgs(delta));
                        }
                        return; //We will call our scrolling method instead of calling the base class
                }
            }
            catch { }  // if error then do nothing, let next handlers process it
            base.WndProc(ref m);
        }

        /// <summary>
        /// Method used to to modify the vertical scroll position by position
        /// </summary>
        /// <param name="position">Position related to the Vertical scroll thumb</param>
        public void SetVScrollPosition(int position)
        {
            try
            {
                _vScrollSuspended = true;
                int newPos = position << 16;
                UInt32 moveScrollThumbPos = (uint)ScrollBarCommands.ThumbPosition | (uint)newPos;
                SendMessage(this.Handle, (uint)Message.WmVScroll, new IntPtr(moveScrollThumbPos), IntPtr.Zero);
            }
            finally
            {
                _vScrollSuspended = false;
            }
        }

        /// <summary>
        /// Method used to Modify the horizontal position 
        /// </summary>
        /// <param name="position">Position related to the Horizontal scroll thumb</param>
        public void SetHScrollPosition(int position)
        {
            try
            {
                _hScrollSuspended = true;
                int newPos = position << 16;
                UInt32 moveScrollThumbPos = (uint)ScrollBarCommands.ThumbPosition | (uint)newPos;
                SendMessage(this.Handle, (uint)Message.WmHScroll, new IntPtr(moveScrollThumbPos), IntPtr.Zero);
            }
            finally
            {
                _hScrollSuspended = false;
            }
        }

        /// <summary>
        /// Method used for scrolling up the text-box
        /// Method based on http://stackoverflow.com/questions/15040357/how-to-track-mousewheel-scrolling-event-of-a-richtextbox2
        /// </summary>
        /// <param name="delta">How many lines to scroll up</param>
        public void VScrollScrollUp(int delta)
        {
            _vScrollSuspended = true;
            int steps = Math.Abs(delta) / 30;
            for (int i = 0; i < steps; i++)
            {
                SendMessage(Handle, (uint)Message.WmVScroll, new IntPtr((uint)ScrollDirection.SbLUpLeft), IntPtr.Zero);
            }
            _vScrollSuspended = false;
        }

        /// <summary>
        /// Method used for scrolling down the text-box
        /// Method based on http://stackoverflow.com/questions/15040357/how-to-track-mousewheel-scrolling-event-of-a-richtextbox2
        /// </summary>
        /// <param name="delta">How many lines to scroll down</param>
        public void VScrollScrollDown(int delta)
        {
            _vScrollSuspended = true;
            int steps = Math.Abs(delta) / 30;
            for (int i = 0; i < steps; i++)
            {
                SendMessage(Handle, (uint)Message.WmVScroll, new IntPtr((uint)ScrollDirection.SbDownRight), IntPtr.Zero);
            }
            _vScrollSuspended = false;
        }

        /// <summary>
        /// Native methods
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// Gets the high word from the given 32-bit value
            /// </summary>
            /// <param name="dwValue">32-bit value</param>
            /// <returns>High word (16-bit value)</returns>
            internal static ushort HIWORD(IntPtr dwValue)
            {
                return (ushort)((long)dwValue >> 16);
            }

            /// <summary>
            /// Gets the high word from the given 32-bit value
            /// </summary>
            /// <param name="dwValue">32-bit value</param>
            /// <returns>High word (16-bit value)</returns>
            internal static ushort HIWORD(uint dwValue)
            {
                return (ushort)(dwValue >> 16);
            }

            /// <summary>
            /// Gets the delta value from the wParam when processing a WM_MOUSEWHEEL message
            /// </summary>
            /// <param name="wParam">wParam value</param>
            /// <returns>Delta value</returns>
            internal static int GET_WHEEL_DELTA_WPARAM(IntPtr wParam)
            {
                return (short)HIWORD(wParam);
            }

            /// <summary>
            /// Gets the delta value from the wParam when processing a WM_MOUSEWHEEL message
            /// </summary>
            /// <param name="wParam">wParam value</param>
            /// <returns>Delta value</returns>
            internal static int GET_WHEEL_DELTA_WPARAM(uint wParam)
            {
                return (short)HIWORD(wParam);
            }

        }
    }
}
