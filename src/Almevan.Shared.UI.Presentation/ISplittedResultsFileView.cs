/*
 * Save dialog backed by SplittedResultsFileModel, with save, cancel and data-change events, and a
 * close call.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ISplittedResultsFileView : IBaseView
    {
        event EventHandler<EventArgs> Save_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> SplittedResultsFile_DataChanged;

        SplittedResultsFileModel SplittedResultsFileData { get; set; }


        void CloseSplittedResultsFile();
    }
}
