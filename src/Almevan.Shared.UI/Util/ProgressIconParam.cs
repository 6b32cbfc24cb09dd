namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// What the thread showing the progress icon needs: its message, the number of elements and whether it can be cancelled.
    /// </summary>
    public class ProgressIconParam
    {
        #region Constructor

        public ProgressIconParam(string message, int totalElement, bool cancelEnabled)
        {
            Message = message;
            TotalElement = totalElement;
            CancelEnabled = cancelEnabled;
        }

        #endregion

        #region Properties

        public string Message { get; private set; }

        public int TotalElement { get; private set; }

        public bool CancelEnabled { get; private set; }

        #endregion
    }
}
