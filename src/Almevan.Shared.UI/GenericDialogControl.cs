using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Base of the controls shown as the content of a <see cref="GenericDialog"/> (or of a program's main form):
    /// the hosting form asks it whether it may close and tells it when it has closed.
    /// </summary>
    public class GenericDialogControl : BaseControl, IGenericDialogControlView
    {
        #region Events

        /// <summary>
        /// Raised when the hosting form is about to close; a handler may cancel the closing.
        /// </summary>
        public event EventHandler<CancelEventArgs> ParentForm_Closing;

        /// <summary>
        /// Raised when the hosting form has closed, with the form's dialog result.
        /// </summary>
        public event EventHandler<DialogResultEventArgs> ParentForm_Closed;

        #endregion

        #region Methods

        /// <summary>
        /// Called by the hosting form while closing.
        /// </summary>
        /// <returns>true when the form may close, false when a handler cancelled it</returns>
        public bool Closing()
        {
            CancelEventArgs args = new CancelEventArgs();
            ParentForm_Closing?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// Called by the hosting form once it has closed.
        /// </summary>
        public void Closed()
        {
            Form form = ParentForm;
            ParentForm_Closed?.Invoke(this, new DialogResultEventArgs { DialogResult = form != null ? form.DialogResult : DialogResult.None });
        }

        #endregion
    }
}
