using System;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of a question to ask the user; the handler sets the answer.
    /// </summary>
    public class ShowQuestionEventArgs : EventArgs
    {
        public ShowQuestionEventArgs(QuestionMessage questionMessage)
        {
            QuestionMessage = questionMessage;
            Result = DialogResult.None;
        }

        public QuestionMessage QuestionMessage { get; private set; }

        /// <summary>
        /// Gets or sets the answer of the user.
        /// </summary>
        public DialogResult Result { get; set; }
    }
}
