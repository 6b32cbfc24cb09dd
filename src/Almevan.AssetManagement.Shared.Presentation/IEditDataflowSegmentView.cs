/*
 * Defines the contract for a dialog that edits a dataflow segment. It works like the segment item
 * editor but handles only documents, which can be added, deleted one at a time or all together,
 * and then confirmed or cancelled.
 */
using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IEditDataflowSegmentView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> AddDocument_Clicked;

        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteDocument_Clicked;

        event EventHandler<EventArgs> DeleteDocuments_Clicked;

        event EventHandler<EventArgs> Ok_Clicked;

        event EventHandler<EventArgs> Cancel_Clicked;
        
        #endregion

        DataflowSegmentInformationModel DataflowSegmentInformation { get; set; }

        void CloseEditDataflowSegment();

        void InitializeDisplay();
    }
}
