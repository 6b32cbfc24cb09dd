using System;
using System.Threading;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Class responsible of the wait icon.
    /// </summary>
    public class WaitUtil
    {
        #region Private and internal fields

        /// <summary>
        /// Wait Icon control.
        /// Only one instance shoud be created at one time. 
        /// </summary>
        private static WaitIcon _waitIcon = null;
        private static bool _showWait = false;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when we notify controls that an user clicked on the Wait Icon cancel button.
        /// </summary>
        public static event EventHandler<EventArgs> Cancel_Clicked;

        private static void waitIcon_Cancel_Clicked(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows a Wait Icon waitng message.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="cancelEnabled">Indicates if the cancel button is displayed and enabled.</param>
        public static void ShowWaitIcon(string message, bool cancelEnabled)
        {
            try
            {
                if (_waitIcon != null)
                {
                    HideWaitIcon();
                }

                WaitIconParam waitIconParam = new WaitIconParam(message, cancelEnabled);
                Thread waitIconThread = new Thread(new ParameterizedThreadStart(InitializeWaitIcon));
                waitIconThread.IsBackground = true;
                _showWait = true;
                _waitIcon = new WaitIcon();
                waitIconParam.WaitIcon = _waitIcon;

                _waitIcon.Cancel_Clicked += new EventHandler<EventArgs>(waitIcon_Cancel_Clicked);

                waitIconThread.Start(waitIconParam);

                while (!waitIconThread.IsAlive)
                {
                }

                Thread.Sleep(2);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Updates the waiting icon window to reflec the progression.
        /// </summary>
        public static void UpdateWaitIcon(string message)
        {
            try
            {
                if (_waitIcon != null)
                {
                    _waitIcon.UpdateText(message, true);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Hides the waiting icon.
        /// </summary>
        public static void HideWaitIcon()
        {
            try
            {
                _showWait = false;
                
                if (_waitIcon != null)
                {
                    _waitIcon.CloseWaitIcon = true;
                    _waitIcon = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Suspends the waiting icon.
        /// </summary>
        public static void SuspendWaitIcon() 
        {
            SetWaitIconVisibility(true);
        }

        /// <summary>
        /// Resume the waiting icon.
        /// </summary>
        public static void ResumeWaitIcon() 
        {
            SetWaitIconVisibility(false);
        }

        #endregion

        #region Private and Internal methods

        private static void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        private static void InitializeWaitIcon(object data)
        {
            try
            {
                WaitIconParam waitIconParam = data as WaitIconParam;

                Thread.Sleep(250);

                WaitIcon waitIcon = waitIconParam.WaitIcon;
                if (waitIcon == _waitIcon && waitIcon != null)
                {
                    waitIcon.UpdateText(waitIconParam.Message, false);
                    waitIcon.CancelEnabled = waitIconParam.CancelEnabled;
                    if (_showWait && waitIcon == _waitIcon)
                    {
                        // Shown by this thread, whose own events are run until the icon is gone (as its dialog on a
                        // thread of its own did on Windows). Under Mono a dialog's modal loop disabled the windows of every
                        // thread, giving them back only when closed as a dialog (refused while the caller's box was up,
                        // never for a suspended icon), and a message loop here ran the program's idle handlers (its
                        // dialogs registering with their presenters) on this thread too.
                        waitIcon.Show();
                        while (!waitIcon.IsDisposed)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(20);
                        }
                    }
                }
                
            }
            catch
            {
            }
        }

        private delegate void SetWaitIconVisibilityDelegate(bool suspend);

        private static void SetWaitIconVisibility(bool suspend)
        {
            try
            {
                if (_waitIcon != null)
                {
                    if (_waitIcon.InvokeMethodRequired)
                    {
                        _waitIcon.InvokeMethod(new SetWaitIconVisibilityDelegate(SetWaitIconVisibility), new object[] { suspend });
                    }
                    else
                    {
                        _waitIcon.Suspend = suspend;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
