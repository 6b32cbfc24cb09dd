using System;
using System.Threading;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Class source of progress icon functionalities.
    /// </summary>
    public class ProgressUtil
    {
        #region Private and internal fields

        /// <summary>
        /// Progress Icon control.
        /// Only one instance shoud be created at one time. 
        /// </summary>
        private static ProgressIcon _progressIcon = null;
        private static bool _showProgress = false;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when we notify controls that an user clicked on the progress bar cancel button.
        /// </summary>
        public static event EventHandler<EventArgs> Cancel_Clicked;

        private static void progressIcon_Cancel_Clicked(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Shows a Progress Icon waitng message.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="totalElement">Total elements count.</param>
        /// <param name="cancelEnabled">Indicates if the cancel button is displayed and enabled.</param>
        public static void ShowProgressIcon(string message, int totalElement, bool cancelEnabled)
        {
            try
            {
                if (_progressIcon != null)
                {
                    HideProgressIcon();
                }

                _progressIcon = new ProgressIcon();
                _progressIcon.Cancel_Clicked -= new EventHandler<EventArgs>(progressIcon_Cancel_Clicked);
                _progressIcon.Cancel_Clicked += new EventHandler<EventArgs>(progressIcon_Cancel_Clicked);

                ProgressIconParam progressIconParam = new ProgressIconParam(message, totalElement, cancelEnabled);
                Thread progressIconThread = new Thread(new ParameterizedThreadStart(InitializeProgressIcon));
                progressIconThread.IsBackground = true;
                _showProgress = true;
                progressIconThread.Start(progressIconParam);

                while (!progressIconThread.IsAlive) 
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
        /// Updates the Progress icon window to reflec the progression.
        /// </summary>
        /// <param name="currentElement">Current element.</param>
        /// <param name="totalElement">Total elements.</param>
        public static void UpdateProgressIcon(int currentElement, int totalElement)
        {
            UpdateProgressIcon(null, currentElement, totalElement);
        }

        /// <summary>
        /// Updates the Progress icon window to reflec the progression.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="currentElement">Current element.</param>
        /// <param name="totalElement">Total elements.</param>
        public static void UpdateProgressIcon(string message, int currentElement, int totalElement)
        {
            try 
            {
                if (_progressIcon != null)
                {
                    _progressIcon.UpdateProgress(message, currentElement, totalElement);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Hides the progress icon.
        /// </summary>
        public static void HideProgressIcon()
        {
            try
            {
                _showProgress = false;

                if (_progressIcon != null)
                {
                    _progressIcon.CloseProgressIcon = true;
                    _progressIcon =  null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Suspends the progress icon.
        /// </summary>
        public static void SuspendProgressIcon() 
        {
            SetProgressIconVisibility(false);
        }

        /// <summary>
        /// Resume the progress icon.
        /// </summary>
        public static void ResumeProgressIcon() 
        {
            SetProgressIconVisibility(true);
        }

        #endregion

        #region Private and Internal methods

        private static void InitializeProgressIcon(object data)
        {
            try
            {
                ProgressIconParam progressIconParam = data as ProgressIconParam;
                
                if (_progressIcon != null)
                {
                    _progressIcon.UpdateText(progressIconParam.Message, progressIconParam.TotalElement);
                    _progressIcon.CancelEnabled = progressIconParam.CancelEnabled;

                    if (_showProgress && _progressIcon != null)
                    {
                        _progressIcon.ShowDialog();
                    }
                }
            }
            catch
            {
            }
        }

        private static void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        private delegate void SetProgressIconVisibilityDelegate(bool isVisible);

        private static void SetProgressIconVisibility(bool isVisible)
        {
            try
            {
                if (_progressIcon != null)
                {
                    if (_progressIcon.InvokeMethodRequired)
                    {
                        _progressIcon.InvokeMethod(new SetProgressIconVisibilityDelegate(SetProgressIconVisibility), new object[] { isVisible });
                    }
                    else
                    {
                        _progressIcon.Visible = isVisible;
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
