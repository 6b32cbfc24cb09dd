/*
 * Contract for the message editor view. It raises user clicks for new, open, save, save as,
 * options, de-identify, apply changes and profile browsing, asks subscribers for recent files and
 * actions, and reports switches between basic and advanced mode. It carries the specification
 * document and definition, the editor model, the selected bottom tab and a few editing flags. Each
 * Show method returns a presenter for a child view, so the caller works with that child through
 * the presenter it gets back.
 */
using Almevan.Shared.UI.Presentation;
using System;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageEditorControlView : IBaseView, IGenericDialogControlView
    {
        event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;
        event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> Open_Clicked;
        event EventHandler<EventArgs> Save_Clicked;
        event EventHandler<EventArgs> SaveAs_Clicked;
        event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        event EventHandler<EventArgs> Options_Clicked;
        event EventHandler<EventArgs> DeIdentify_Clicked;
        event EventHandler<EventArgs> ApplyChanges_Clicked;
        event EventHandler<EventArgs> BrowseProfile_Clicked;
        event EventHandler<BasicAdvancedModeSelectionChangedEventArgs> BasicAdvancedMode_SelectionChanged;

        LibraryDocument SpecificationDocument { get; set; }
        SpecificationDefinition SpecificationDefinition { get; set; }
        MessageEditorModel MessageEditor { get; set; }
        TabMessageEditorBottom SelectedTabBottom { get; set; }
        bool AutoApplyChanges { get; set; }
        /// <summary>
        /// Write-only: callers can turn apply changes on or off, but cannot read that state back
        /// through this view.
        /// </summary>
        bool ApplyChangesEnabled { set; }
        bool DataOrderEnabled { get; set; }
        BasicAdvancedMode BasicAdvancedMode { get; set; }

        MessageStructureControlPresenter ShowMessageStructure();
        LogMessageListControlPresenter ShowMessageList();
        HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data);
        MessageValidationControlPresenter ShowMessageValidation();
        DataFilterControlPresenter ShowDataFilter();
        DataOrderControlPresenter ShowDataOrder();
        HL7ContentEditorPresenter ShowHL7ContentEditor(HL7ContentEditorModel data);
        TableEditorPresenter ShowTableEditor(TableEditorModel data);
        SelectMessagePresenter ShowSelectMessage(string selectedSpecification);
        DeIdentificationProcessControlPresenter ShowDeIdentificationProcess();
        HL7MessageSenderControlPresenter ShowHL7MessageSender();
        MessageEditorOptionPresenter ShowMessageEditorOption();
    }
}
