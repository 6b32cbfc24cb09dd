using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Specifies whether to replace in the selected documents or current selection.
    /// </summary>
    public enum MessageFindReplaceSourceType
    {
        /// <summary>
        /// Replaces in all documents.
        /// </summary>
        AllDocuments,
        /// <summary>
        /// Replaces in the current document.
        /// </summary>
        CurrentDocument,
        /// <summary>
        /// Replaces among the selected items.
        /// </summary>
        Selection,
    }
    /// <summary>
    /// Specifies what should be displayed in the Message Data Filtering tab.
    /// </summary>
    public enum MessageFilterTab
    {
        /// <summary>
        /// The DataFilter if to be displayed.
        /// </summary>
        DataFilter,
        /// <summary>
        /// The ReportField is to be displayed.
        /// </summary>
        ReportField,
    }
    /// <summary>
    /// Specifies what should be displayed in the Message List control.
    /// </summary>
    public enum MessageFilterResultTab
    {
        /// <summary>
        /// The message list is to be displayed.
        /// </summary>
        MessageList,
        /// <summary>
        /// The report is to be displayed.
        /// </summary>
        Report,
    }
    /// <summary>
    /// Interface for a view that supports message browsing and manipulation.
    /// </summary>
    public interface IMessageListControlView : IBaseView
    {
        /// <summary>
        /// Called when load message is clicked.
        /// </summary>
        event EventHandler<EventArgs> LoadMessage_Clicked;
        /// <summary>
        /// Called when elements are dragged and dropped into the message list.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;
        /// <summary>
        /// Called when the ML needs actions for certain events.
        /// </summary>
        event EventHandler<MessageListActionsNeededEventArgs> Actions_Needed;
        /// <summary>
        /// Called when an element in the view is selected.
        /// </summary>
        event EventHandler<EventArgs> Element_SelectionChanged;
        /// <summary>
        /// Called when an element tool tip is needed.
        /// </summary>
        event EventHandler<MessageElementToolTipNeededEventArgs> Element_ToolTipNeeded;
        /// <summary>
        /// Called when the status of an error is changed in the view.
        /// </summary>
        event EventHandler<NodeStatusChangedEventArgs> NodeStatus_Changed;
        /// <summary>
        /// Called when the visible area of the view is moved by the user.
        /// </summary>
        event EventHandler<CxScrollEventArgs> Messages_Scroll;
        /// <summary>
        /// Called when all messages in the are to be displayed.
        /// </summary>
        event EventHandler<EventArgs> ShowAll_Clicked;
        /// <summary>
        /// Called when the current page has changed.
        /// </summary>
        event EventHandler<EventArgs> PagePosition_SelectionChanged;
        /// <summary>
        /// Called when the view needs to display the first page.
        /// </summary>
        event EventHandler<EventArgs> FirstPage_Clicked;
        /// <summary>
        /// Called when the view needs to display the previous page.
        /// </summary>
        event EventHandler<EventArgs> PreviousPage_Clicked;
        /// <summary>
        /// Called when the view needs to display the next page.
        /// </summary>
        event EventHandler<EventArgs> NextPage_Clicked;
        /// <summary>
        /// Called when the view needs to display the last page.
        /// </summary>
        event EventHandler<EventArgs> LastPage_Clicked;
        /// <summary>
        /// Sets the specification definition for the view.
        /// </summary>
        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        /// <summary>
        /// Sets the messages to display in the view.
        /// </summary>
        MessageListModel MessageList { get; set;  }
        /// <summary>
        /// Gets rootnodes in the view.
        /// </summary>
        List<BaseNode> RootNodes { get; }
        /// <summary>
        /// Gets selected nodes in the view.
        /// </summary>
        List<BaseNode> SelectedNodes { get; }
        /// <summary>
        /// Enables most paging controls in the view.
        /// </summary>
        bool PageNavigationEnabled { get; set; }
        /// <summary>
        /// Sets the total number of pages in the message list.
        /// </summary>
        int TotalPage { get; set; }
        /// <summary>
        /// Sets the current page in the message list.
        /// </summary>
        int CurrentPage { get; set; }
        /// <summary>
        /// Returns true if all selected items in the view support being replaced.
        /// </summary>
        bool ReplaceEnabled { get; }
        /// <summary>
        /// Updates the view, forcing a display of the latest messages.
        /// </summary>
        void RefreshDisplayedMessages();
        /// <summary>
        /// Shows the view for setting Find Replace properties.
        /// </summary>
        /// <param name="data">The search and results settings to display.</param>
        /// <returns>The MessageFindReplacePresenter associated with the MessageFindReplaceView.</returns>
        MessageFindReplacePresenter ShowMessageFindReplace(MessageFindReplaceModel data);
        /// <summary>
        /// Sets the position of the positional scrolling in the view.
        /// </summary>
        /// <param name="e">The new position of the scrolling.</param>
        void SetMessagesScrollPosition(CxScrollEventArgs e);
        /// <summary>
        /// Gets a list of currently expanded nodes in the view.
        /// </summary>
        /// <returns>A list of identifiers for currently expanded nodes.</returns>
        Dictionary<string, List<string>> GetExpandedNodes();
        /// <summary>
        /// Expands the specified nodes in the view.
        /// </summary>
        /// <param name="nodeToExpandDictionary">The identifiers for nodes that are to be expanded.</param>
        void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary);
    }
}
