namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// An information shown to the user: a title, a message and, if wanted, a "don't ask me again" choice.
    /// </summary>
    public class InformationMessage
    {
        #region Constructors

        public InformationMessage()
        {
        }

        public InformationMessage(string messageTitle, string message)
        {
            MessageTitle = messageTitle;
            Message = message;
        }

        #endregion

        #region Properties

        public string MessageTitle { get; set; }

        public string Message { get; set; }

        public bool ShowDontAskMeAgain { get; set; }

        public string DontAskMeAgainText { get; set; }

        #endregion
    }
}
