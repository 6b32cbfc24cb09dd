using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IElementChildrenControlView : IBaseView
    {
        #region Properties
        /// <summary>
        /// Gets/Sets the element children to display
        /// </summary>
        ElementChildrenModel ElementChildren { get; set; }

        /// <summary>
        /// Gets the current element children entry
        /// </summary>
        ElementChildrenEntryModel CurrentElementChildren { get; }

        /// <summary>
        /// Gets the selected element children entries
        /// </summary>
        IEnumerable<ElementChildrenEntryModel> SelectedElementChildrenEntries { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Refreshes the selected rows
        /// </summary>
        void RefreshSelectedRows();
        #endregion

        #region Events
        /// <summary>
        /// When the add button is clicked
        /// </summary>
        event EventHandler<EventArgs> ElementChildren_Add_Clicked;

        /// <summary>
        /// When the delete button is clicked
        /// </summary>
        event EventHandler<EventArgs> ElementChildren_Delete_Clicked;

        /// <summary>
        /// When the delete all button is clicked
        /// </summary>
        event EventHandler<EventArgs> ElementChildren_DeleteAll_Clicked;

        /// <summary>
        /// When the import button is clicked
        /// </summary>
        event EventHandler<EventArgs> ElementChildren_Import_Clicked;

        /// <summary>
        /// When entry data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> ElementChildren_EntryDataChanged;

        /// <summary>
        /// When data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> ElementChildren_DataChanged;

        /// <summary>
        /// When the selected entries have changed
        /// </summary>
        event EventHandler<ObjectEventArgs> SelectedElementChildrenEntries_ValueChanged;

        /// <summary>
        /// When the segment editor open button is clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenSegmentEditor_Clicked;

        /// <summary>
        /// When the datatype editor open button is clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenDataTypeEditor_Clicked;

        /// <summary>
        /// When the table editor open button is clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenTableEditor_Clicked;
        #endregion
    }
}
