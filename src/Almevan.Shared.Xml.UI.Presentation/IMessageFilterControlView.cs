/*
 * Declares the message filter view. It manages a list of message files through add, check-all,
 * delete, delete-all and drag-drop events, switches data filtering between basic and advanced
 * mode, opens and saves search and filter rules, and refreshes results. Properties carry the
 * filter model, the selected tabs and the auto-apply setting, and the view opens data filter,
 * report field, message list, report and message editor controls.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {
    public interface IMessageFilterControlView : IBaseView {
        event EventHandler<EventArgs> Files_Changed;

        event EventHandler<EventArgs> AddFile_Clicked;

        event EventHandler<ObjectEventArgs> CheckAllFiles_Clicked;
        event EventHandler<ObjectEventArgs> DeleteFile_Clicked;
        event EventHandler<EventArgs> DeleteAllFiles_Clicked;

        event EventHandler<LibraryDragDropEventArgs> Files_DragDrop;

        event EventHandler<EventArgs> DataFilterModeBasic_Clicked;
        event EventHandler<EventArgs> DataFilterModeAdvanced_Clicked;

        event EventHandler<EventArgs> OpenSearchAndFilterRules_Clicked;
        event EventHandler<EventArgs> SaveSearchAndFilterRules_Clicked;

        event EventHandler<EventArgs> Refresh_Clicked;

        #region Getter/Setter Methods
        MessageFilterTab SelectedMessageFilterTab { get; set; }

        MessageFilterResultTab SelectedMessageFilterResultTab { get; set; }

        MessageFilterModel MessageFilter { get; set; }

        /// <summary>
        /// Write-only, like RefreshEnabled: the presenter pushes the count text and the button
        /// state without reading them back.
        /// </summary>
        String DisplayedMessageCount { set; }

        Boolean AdvancedDataFilteringMode { get; set; }

        Boolean AutoApplyChanges { get; set; }

        Boolean RefreshEnabled { set; }
        #endregion

        DataFilterControlPresenter ShowDataFilter();
        ReportFieldControlPresenter ShowReportField();
        MessageListControlPresenter ShowMessageList();
        ReportControlPresenter ShowReport();
        MessageEditorControlPresenter ShowMessageEditor();
    }
}
