/*
 * Declares the gap-analysis view, which shows compared HL7 messages with a left and a right side.
 * The view raises events for menu, configuration, paging, filtering, comparison, paste and
 * per-side drag-drop actions. It receives counts, header texts, page numbers and comparison
 * entries mostly through write-only properties. Its Show methods open transformation, option and
 * file-selector panels and return their presenters, while the warning, tip and link methods
 * display messages for one comparison side.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared.Entity;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGapAnalysisControlView : IBaseView
    {
        event EventHandler<EventArgs> MenuFile_DropDownOpening;
        event EventHandler<EventArgs> LoadConfiguration_Clicked;
        event EventHandler<EventArgs> SaveConfiguration_Clicked;
        event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        event EventHandler<ObjectEventArgs> CreateReport_Clicked;
        event EventHandler<EventArgs> Options_Clicked;
        event EventHandler<EventArgs> Page_SelectionChanged;
        event EventHandler<EventArgs> Compare_Clicked;
        event EventHandler<EventArgs> Messages_SelectionChanged;
        event EventHandler<EventArgs> Filter_Clicked;
        event EventHandler<MessageComparisonActionsNeededEventArgs> MessageComparison_Actions_Needed;
        event EventHandler<EventArgs> Refresh_Clicked;
        event EventHandler<MessageComparedTypeActionEventArgs> MessageComparedTypeAction_Clicked;
        event EventHandler<EventArgs> MessageComparisonWarning_LinkClicked;
        event EventHandler<MessageComparisonToolTipNeededEventArgs> MessageComparison_ToolTip_Needed;
        event EventHandler<MessageComparisonEventArgs> MessageComparison_Paste_Pressed;
        event EventHandler<LibraryDragDropEventArgs> MessageComparison_LeftDrag_Drop;
        event EventHandler<LibraryDragDropEventArgs> MessageComparison_RightDrag_Drop;

        /// <summary>
        /// Setter-only members such as this one and the counts below can be written through the
        /// interface but never read back through it, so any value a caller needs later must be kept
        /// on the caller's side.
        /// </summary>
        bool CreateReportEnabled { set; }
        List<string> RecentFiles { set; }

        LogReferenceSelectionModel LogReferenceSelection1 { get; set; }
        LogReferenceSelectionModel LogReferenceSelection2 { get; set; }
        List<HL7MessageComparisonEntry> MessageComparisonEntries { get; }
        HL7MessageComparisonEntry SelectedMessageComparisonEntry { get; }
        int SelectionIndex { get; set; }
        bool PageVisible { set; }
        /// <summary>
        /// TotalPage and CurrentPage are both readable and writable, and nothing in this contract
        /// keeps CurrentPage within TotalPage; PageVisible is a separate write-only switch.
        /// </summary>
        int TotalPage { get; set; }
        int CurrentPage { get; set; }
        int DisplayedMessagesCount { set; }
        int ChangedMessagesCount { set; }
        int UnmatchedMessagesCount { set; }
        int IdenticalMessagesCount { set; }
        bool HideChangedMessages { set; }
        bool HideUnmatchedMessages { set; }
        bool HideIdenticalMessages { set; }
        bool Filtered { get; set; }
        bool RefreshNeeded { set; }
        string LeftHeaderText { set; }
        string RightHeaderText { set; }
        int LeftMessageQuantity { set; }
        int RightMessageQuantity { set; }

        MessageGapAnalysisTransformationPresenter ShowMessageGapAnalysisTransformation(HL7MessageComparisonEntry data);
        MessageGapAnalysisOptionPresenter ShowMessageGapAnalysisOption(MessageGapAnalysisConfigModel data, MessageComparisonOptionsSection section);
        FileSelectorControlPresenter ShowFileSelectorControl1(string hintLabel);
        FileSelectorControlPresenter ShowFileSelectorControl2(string hintLabel);
        void AddMessageComparisons(List<HL7MessageComparisonEntry> comparisonEntries);
        bool CompareEnabled { get; set; }
        /// <summary>
        /// LinkArea gives the start and length of the clickable part of the text; for "Profile
        /// missing. Set profile", LinkArea(17, 11) makes only "Set profile" a link.
        /// </summary>
        void ShowMessageComparisonWarning(string text, LinkArea linkArea);
        void HideMessageComparisonWarning();
        void ShowTip(string message, MessageComparisonSide side);
        void ShowLinks(IEnumerable<LinkMenuEntry> links, MessageComparisonSide side);
    }

    /// <summary>
    /// Members run from None as 0 to Settings as 4; Reference and Comparison are aliases equal to 1
    /// and 2, so ToString on such a value may give either name, and parsing either name gives the
    /// same value.
    /// </summary>
    public enum MessageComparisonOptionsSection
    {
        None, ReferenceProfile, MessageComparisonIdentifier, Filter, Settings,
        Reference = ReferenceProfile, Comparison = MessageComparisonIdentifier
    }
}
