/*
 * Contract for the gap analysis options dialog. It edits a configuration model plus identification
 * and filter models, browses a reference library tree, and raises clicks for adding and deleting
 * identification fields and filter entries, and for OK and cancel. Changes of data filtering mode
 * and of the selected tab are reported with an ObjectEventArgs.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGapAnalysisOptionView : IBaseView
    {
        event EventHandler<EventArgs> ReferenceLibraryBrowse_Clicked;
        event EventHandler<EventArgs> ReferenceLibrary_NodeMouseClick;
        event EventHandler<EventArgs> AddIdentificationField_Clicked;
        event EventHandler<EventArgs> DeleteAllIdentificationField_Clicked;
        event EventHandler<EventArgs> AddHL7MessageComparisonFilterEntry_Clicked;
        event EventHandler<EventArgs> DeleteAddHL7MessageComparisonFilterEntry_Clicked;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<ObjectEventArgs> DataFilteringMode_Changing;
        event EventHandler<ObjectEventArgs> SelectedTabChanging;

        MessageGapAnalysisConfigModel Config { get; set; }
        HL7MessageComparisonIdentificationModel Identification { get; set; }
        HL7MessageComparisonFilterModel Filter { get; set; }
        /// <summary>
        /// Read-only: the tree model belongs to the view and callers cannot replace it.
        /// </summary>
        DocumentSelectionTreeModel ReferenceDocumentSelectionTree { get; }
        TreeNode SelectedReferenceLibraryNode { get; set; }
        /// <summary>
        /// Write-only, so the current mode cannot be read back through this view.
        /// </summary>
        DataFilteringMode DataFilteringMode { set; }


        void InitializeLibraryResources();

        void CloseMessageGapAnalysisOption();

        void ShowOptionsSection(MessageComparisonOptionsSection section);
    }
}
