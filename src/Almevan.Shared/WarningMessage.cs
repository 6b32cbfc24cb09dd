namespace Almevan.Shared
{
    /// <summary>
    /// A warning shown to the user: a title and a message.
    /// </summary>
    public class WarningMessage
    {
        #region Constructors

        public WarningMessage()
        {
        }

        public WarningMessage(string messageTitle, string message)
        {
            MessageTitle = messageTitle;
            Message = message;
        }

        #endregion

        #region Properties

        public string MessageTitle { get; set; }

        public string Message { get; set; }

        #endregion
    }
}
