/*
 * Cancelable event data carrying a Windows Forms DialogResult fixed at construction; handlers can
 * set the inherited Cancel flag.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public class QuitClickedEventArgs : CancelEventArgs
    {
        #region Constructor
        public QuitClickedEventArgs(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }
        #endregion

        #region Properties
        public DialogResult DialogResult { get; private set; }
        #endregion
    }
}
