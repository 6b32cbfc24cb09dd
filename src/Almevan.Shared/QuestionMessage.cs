/*
 * Holds the settings for a question shown to the user: title, message, button set, scroll bar and
 * "don't ask me again" flags, and optional button and option texts. The shorter constructors chain
 * to the longest one, which defaults to Yes/No buttons with both flags off.
 */
namespace Almevan.Shared
{
    /// <summary>
    /// A question asked to the user: a title, a message, the buttons (with optional texts),
    /// and the "don't ask me again" option.
    /// </summary>
    public class QuestionMessage
    {
        #region Constructors

        /// <summary>
        /// Even without arguments the button set starts as YesNo, so every constructor gives the
        /// same default unless buttons are passed.
        /// </summary>
        public QuestionMessage()
        {
            Buttons = MessageBoxButton.YesNo;
        }

        public QuestionMessage(string messageTitle, string message)
            : this(messageTitle, message, MessageBoxButton.YesNo)
        {
        }

        public QuestionMessage(string messageTitle, string message, MessageBoxButton buttons)
            : this(messageTitle, message, buttons, false, false)
        {
        }

        public QuestionMessage(string messageTitle, string message, MessageBoxButton buttons, bool showScrollBar, bool showDontAskMeAgain)
        {
            MessageTitle = messageTitle;
            Message = message;
            Buttons = buttons;
            ShowScrollBar = showScrollBar;
            ShowDontAskMeAgain = showDontAskMeAgain;
        }

        #endregion

        #region Properties

        public string MessageTitle { get; set; }

        public string Message { get; set; }

        public MessageBoxButton Buttons { get; set; }

        public bool ShowScrollBar { get; set; }

        public bool ShowDontAskMeAgain { get; set; }

        /// <summary>
        /// No constructor sets these texts; they stay null until a caller assigns them.
        /// </summary>
        public string DontAskMeAgainText { get; set; }

        public string Button1Text { get; set; }

        public string Button2Text { get; set; }

        public string Button3Text { get; set; }

        #endregion
    }
}
