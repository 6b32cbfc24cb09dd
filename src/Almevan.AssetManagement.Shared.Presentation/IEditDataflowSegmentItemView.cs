/*
 * Defines the contract for a dialog that edits a dataflow segment item. It lets the user add
 * properties and documents, and delete them one at a time or all together, then confirm with Ok or
 * leave with Cancel. The edited data is exchanged through the DataflowSegmentItemInformation
 * property.
 */
using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IEditDataflowSegmentItemView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> AddProperty_Clicked;

        /// <summary>
        /// ObjectEventArgs carries the one property to delete, while DeleteProperties_Clicked
        /// carries no target.
        /// </summary>
        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteProperty_Clicked;

        event EventHandler<EventArgs> DeleteProperties_Clicked;

        event EventHandler<EventArgs> AddDocument_Clicked;

        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteDocument_Clicked;

        event EventHandler<EventArgs> DeleteDocuments_Clicked;

        event EventHandler<EventArgs> Ok_Clicked;

        event EventHandler<EventArgs> Cancel_Clicked;
                
        #endregion

        DataflowSegmentItemInformationModel DataflowSegmentItemInformation { get; set; }

        void CloseEditDataflowSegmentItem();
        
        /// <summary>
        /// Declared apart from the model setter, so the display can be built again on its own.
        /// </summary>
        void InitializeDisplay();
    }
}
