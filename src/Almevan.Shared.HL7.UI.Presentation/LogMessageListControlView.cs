namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log message list control view.
    /// </summary>
    public interface ILogMessageListControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks on show all messages.
        /// </summary>
        event EventHandler<EventArgs> ShowAll_Clicked;

        /// <summary>
        /// Occurs when user changed the position within the pagination.
        /// </summary>
        event EventHandler<EventArgs> PagePosition_SelectionChanged;

        /// <summary>
        /// Occurs when user clicks the go to first page of the pagination.
        /// </summary>
        event EventHandler<EventArgs> FirstPage_Clicked;

        /// <summary>
        /// Occurs when user clicks the go to previous page of the pagination.
        /// </summary>
        event EventHandler<EventArgs> PreviousPage_Clicked;

        /// <summary>
        /// Occurs when user clicks the go to next page of the pagination.
        /// </summary>
        event EventHandler<EventArgs> NextPage_Clicked;

        /// <summary>
        /// Occurs when user clicks the go to last page of the pagination.
        /// </summary>
        event EventHandler<EventArgs> LastPage_Clicked;

        /// <summary>
        /// Occurs when actions need to be executed from the text.
        /// </summary>
        event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Occurs when a help tip is needed for a point of the text.
        /// </summary>
        event EventHandler<ToolTipNeededEventArgs> ToolTip_Needed;

        /// <summary>
        /// Occurs when user changes the content of the text.
        /// </summary>
        event EventHandler<NumeredTextBoxSelectionEventArgs> Text_Changed;

        /// <summary>
        /// Occurs when user paste content while there is a selection.
        /// </summary>
        event EventHandler<PasteContentOnSelectionEventArgs> Content_Pasted;

        /// <summary>
        /// Occurs when messages are drag and drop in the list.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        /// <summary>
        /// Occurs when user clicks on cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when the selected part changes.
        /// </summary>
        event EventHandler<NumeredTextBoxSelectionEventArgs> SelectionChanged;

        /// <summary>
        /// Occurs when user clicks on load message(s) button.
        /// </summary>
        event EventHandler<EventArgs> LoadMessage_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets a value indicating whether the results can be saved.
        /// </summary>
        bool SaveResultAvailable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Show All button can be clicked.
        /// </summary>
        bool ShowAllEnabled { get; set; }

        /// <summary>
        /// Gets or sets the view's model.
        /// </summary>
        LogMessageListModel LogMessageList { get; set; }

        /// <summary>
        /// Gets or sets the displayed messages.
        /// </summary>
        string Messages { get; set; }

        /// <summary>
        /// Gets the stream of the displayed messages.
        /// </summary>
        Stream MessageStream { get; }

        /// <summary>
        /// Gets or sets the list of string part.
        /// </summary>
        List<StringPart> MessageParts { get; set; }

        /// <summary>
        /// Gets or sets the displayed message number within the pagination.
        /// </summary>
        int DisplayedMessageNumber { set; }

        /// <summary>
        /// Gets or sets the total pagination count.
        /// </summary>
        int TotalPage { get; set; }

        /// <summary>
        /// Gets or sets the current page within the pagination.
        /// </summary>
        int CurrentPage { get; set; }

        /// <summary>
        /// Gets the current position in the text displayed.
        /// </summary>
        int CurrentPosition { get; }

        /// <summary>
        /// Gets the selection start position in the text displayed.
        /// </summary>
        int SelectionStart { get; }

        /// <summary>
        /// Gets the selection end position in the text displayed.
        /// </summary>
        int SelectionEnd { get; }

        /// <summary>
        /// Gets the selected text.
        /// </summary>
        string SelectedText { get; }

        /// <summary>
        /// Gets a value indicating whether the text displayed in being searched.
        /// </summary>
        bool IsSearching { get; }

        /// <summary>
        /// Gets or sets a value indicating the no message loaded message.
        /// </summary>
        string NoMessageLoadedText { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the text displayed is read-only.
        /// </summary>
        bool TextReadOnly { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Writes the messages to be displayed in the text.
        /// </summary>
        /// <param name="textList">Message to be displayed in the text.</param>
        /// <param name="partTypeToDisplay">Type of messages to be displayed.</param>
        /// <param name="isEmptySource">Indicates whether source list is empty. This case happen with a dat access error.</param>
        void WriteMessageList(List<StringPart> textList, List<StringPartType> partTypeToDisplay, bool isEmptySource);

        /// <summary>
        /// Stops writing.
        /// </summary>
        void StopWriting();

        /// <summary>
        /// Brings up the structure control.
        /// </summary>
        /// <returns>Structure control presenter.</returns>
        MessageStructureControlPresenter ShowMessageStructure();

        /// <summary>
        /// Brings up the HL7 find/replace.
        /// </summary>
        /// <param name="afterLoad">True if search is occurs after loading a message; false otherwise.</param>
        /// <param name="replaceEnabled">True if no read only, false otherwise.</param>
        /// <param name="replaceSelected">True if replace selected is checked.</param>
        /// <param name="selectedText">The selected text in the raw hl7 panel.</param>
        /// <param name="data">Data for the HL7 find/replace.</param>
        /// <returns>HL7 find/replace.</returns>
        HL7FindReplacePresenter ShowHL7FindReplace(bool afterLoad, bool replaceEnabled, bool replaceSelected, string selectedText, FindInHL7MessageFilterModel data);

        /// <summary>
        /// Brings up the table editor.
        /// </summary>
        /// <param name="data">Data to be shared with the table editor.</param>
        /// <returns>Table editor control presenter.</returns>
        TableEditorPresenter ShowTableEditor(TableEditorModel data);

        /// <summary>
        /// Brings up the dialog of how the saved results are split.
        /// </summary>
        /// <param name="data">Split options.</param>
        /// <returns>Split results presenter.</returns>
        SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data);

        /// <summary>
        /// Replaces the HL7 message displayed in the raw hl7 with the new hl7 message passed in argument.
        /// </summary>
        /// <param name="indexStart">Start index of the replacement.</param>
        /// <param name="indexEnd">End index of the replacement.</param>
        /// <param name="newText">New hl7 message replacing the HL7 message displayed in the raw hl7.</param>
        void ReplaceText(int indexStart, int indexEnd, string newText);

        /// <summary>
        /// Underlines some indexes in the message.
        /// </summary>
        /// <param name="indexStart">Start index to be underlined.</param>
        /// <param name="indexEnd">End index to the underlined.</param>
        /// <param name="scrollToIndex">The scroll to index to display this index.</param>
        void UnderlineText(int indexStart, int indexEnd, int scrollToIndex);

        /// <summary>
        /// Highlights some indexes in the message.
        /// </summary>
        /// <param name="indexList">Indexes list to be highlighted.</param>
        void HighlightText(List<KeyValuePair<int, int>> indexList);

        /// <summary>
        /// Selects indexes in the message.
        /// </summary>
        /// <param name="indexStart">Start index to be selected.</param>
        /// <param name="indexEnd">End index to be selected.</param>
        /// <param name="scrollToIndex">The scroll to index to display this index.</param>
        void SelectText(int indexStart, int indexEnd, int scrollToIndex);

        /// <summary>
        /// Selects indexes in the message.
        /// </summary>
        /// <param name="indexStart">Start index to be selected.</param>
        /// <param name="indexEnd">End index to be selected.</param>
        /// <param name="keepOldSelection">If true keep the old text selection.</param>
        void SelectText(int indexStart, int indexEnd, bool keepOldSelection);

        /// <summary>
        /// Reset the old selection.
        /// </summary>
        void ResetOldSelection();
        #endregion Method
    }
}
