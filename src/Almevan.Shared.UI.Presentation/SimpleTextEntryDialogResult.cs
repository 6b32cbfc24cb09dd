/*
 * Result pair of a Windows Forms DialogResult and a UserText string, both set once in the
 * constructor and read-only from outside.
 */
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public class SimpleTextEntryDialogResult
    {
        #region Construtor

        public SimpleTextEntryDialogResult(DialogResult dialogResult, string userText)
        {
            DialogResult = dialogResult;
            UserText = userText;
        }

        #endregion

        #region Properties
        public DialogResult DialogResult { get; private set; }
        public string UserText { get; private set; }

        #endregion
    }
}
