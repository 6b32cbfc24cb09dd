/*
 * Raised by a control hosted in a form: Closing carries CancelEventArgs, so a handler can stop the
 * form from closing, and Closed carries DialogResultEventArgs.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGenericDialogControlView
    {
        event EventHandler<CancelEventArgs> ParentForm_Closing;
        event EventHandler<DialogResultEventArgs> ParentForm_Closed;
    }
}
