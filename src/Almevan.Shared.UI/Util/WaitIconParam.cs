namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// What the thread showing the wait icon needs: its message and whether it can be cancelled.
    /// </summary>
    public class WaitIconParam
    {
        #region Constructor

        public WaitIconParam(string message, bool cancelEnabled)
        {
            Message = message;
            CancelEnabled = cancelEnabled;
        }

        #endregion

        #region Properties

        public string Message { get; private set; }

        public bool CancelEnabled { get; private set; }

        /// <summary>
        /// Gets or sets the icon this thread shows (the one current when the wait began).
        /// </summary>
        public WaitIcon WaitIcon { get; set; }

        #endregion
    }
}
