/*
 * Declares the view that shows an item hierarchy model, with a close event and a cancellable event
 * raised when its parent form closes.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IItemHierarchyControlView : IBaseView {
        event EventHandler<CancelEventArgs> ParentForm_Closing;

        event EventHandler<ObjectEventArgs> Close_Clicked;

        #region Getter/Setter Methods
        ItemHierarchyModel ItemHierarchy { get; set; }
        #endregion
    }
}
