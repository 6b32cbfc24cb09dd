/*
 * Dialog for the stored versions of a document. Click events carry no data, so the presenter reads
 * the version list from SelectedDocumentVersions and reacts to Selection_Changed. It pushes button
 * availability back through set-only flags and closes the dialog with CloseManageDocumentVersion.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IManageDocumentVersionView : IBaseView
    {
        event EventHandler<EventArgs> Close_Clicked;
        event EventHandler<EventArgs> View_Clicked;
        event EventHandler<EventArgs> Restore_Clicked;
        event EventHandler<EventArgs> SaveAs_Clicked;
        event EventHandler<EventArgs> CompareWithWorkingCopy_Clicked;
        event EventHandler<EventArgs> CompareVersions_Clicked;
        event EventHandler<EventArgs> Delete_Clicked;
        event EventHandler<EventArgs> DeleteAll_Clicked;
        event EventHandler<EventArgs> Selection_Changed;
        event EventHandler<EventArgs> View_Closed;


        /// <summary>
        /// Write-only flags: the presenter works out availability and cannot read it back from the
        /// view.
        /// </summary>
        bool CompareWithWorkingCopyEnabled { set; }
        bool CompareVersionsEnabled { set; }
        bool ViewEnabled { set; }
        bool RestoreEnabled { set; }
        ManageDocumentVersionModel ManageDocumentVersionData { get; set; }
        /// <summary>
        /// Returns a list, so more than one version can be selected at once.
        /// </summary>
        List<DocumentVersionModel> SelectedDocumentVersions { get; }


        void CloseManageDocumentVersion();
    }
}
