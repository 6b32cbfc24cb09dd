/*
 * Editor for variable filter patterns. It raises a changing event before edits and a changed event
 * after them, along with add, single and bulk delete, OK, cancel and a cancellable form-closing
 * event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public interface IVariableFilterPatternEditorControlView : IBaseView
    {
        /// <summary>
        /// DataChangingEventArgs comes before the change, separate from the
        /// PropertyChangedEventArgs afterwards.
        /// </summary>
        event EventHandler<DataChangingEventArgs> VariableFilterPattern_PropertyChanging;
        event EventHandler<PropertyChangedEventArgs> VariableFilterPattern_PropertyChanged;
        event EventHandler<EventArgs> AddVariableFilterPatternEntry_Clicked;
        event EventHandler<ObjectEventArgs> DeleteVariableFilterPatternEntry_Clicked;
        event EventHandler<EventArgs> DeleteAllVariableFilterPatternEntry_Clicked;
        /// <summary>
        /// CancelEventArgs lets a handler stop the host form from closing.
        /// </summary>
        event EventHandler<CancelEventArgs> ParentForm_Closing;
        event EventHandler<EventArgs> OK_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        VariableFilterPatternEditorModel VariableFilterPattern { get; set; }

    }
}
