/*
 * Declares the item editor view, which adds to the base editor view: node moves, breadcrumb
 * selection, OK and Cancel buttons, a cancellable closing event for the parent form, the items
 * model, and selecting a node by its text or its path.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IItemEditorControlView : IBaseEditorControlView {
        event EventHandler<NodeMovedEventArgs> Node_Moved;

        event EventHandler<CancelEventArgs> ParentForm_Closing;

        event EventHandler<ObjectEventArgs> Breadcrumb_SelectionChanged;
        event EventHandler<EventArgs> OK_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        #region Getter/Setter Methods
        ItemsModel Items { get; set; }
        #endregion

        void SelectNodeFromText(String text);
        void SelectNodeFromPath(String path);
    }
}
