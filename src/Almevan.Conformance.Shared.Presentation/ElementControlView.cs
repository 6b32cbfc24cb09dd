using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IElementControlView : IBaseView
    {
        #region Properties
        /// <summary>
        /// Sets the element data to display
        /// </summary>
        ElementModel Element { get; set; }

        /// <summary>
        /// Returns the element entry that is selected
        /// </summary>
        ElementEntryModel SelectedElement { get; }
        #endregion 


        #region Events

        /// <summary>
        /// When data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> Element_EntryDataChanged;

        /// <summary>
        /// When data has changed
        /// </summary>
        event EventHandler<DataChangedEventArgs> Element_DataChanged;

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
