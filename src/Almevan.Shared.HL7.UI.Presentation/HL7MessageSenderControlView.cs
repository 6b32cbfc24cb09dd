namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message sender control view.
    /// </summary>
    public interface IHL7MessageSenderControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when the HL7 message sender has changed.
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> HL7MessageSender_PropertyChanged;

        /// <summary>
        /// Occurs when the user clicks on edit network connection.
        /// </summary>
        event EventHandler<EventArgs> EditNetworkConnection_Clicked;

        /// <summary>
        /// Occurs when the message comparison tool tip is needed.
        /// </summary>
        event EventHandler<MessageComparisonToolTipNeededEventArgs> MessageComparison_ToolTip_Needed;

        /// <summary>
        /// Occurs when actions are needed for the message comparison.
        /// </summary>
        event EventHandler<MessageComparisonActionsNeededEventArgs> MessageComparison_Actions_Needed;

        /// <summary>
        /// Occurs when a message comparison editor is dropped in the HL7 message sender.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> MessageComparison_Drag_Drop;

        /// <summary>
        /// Occurs when the message comparison text changed.
        /// </summary>
        event EventHandler<MessageComparisonTextChangedEventArgs> MessageComparison_Text_Changed;

        /// <summary>
        /// Occurs when the message comparison page selection changed.
        /// </summary>
        event EventHandler<PageSelectionChangedEventArgs> Page_SelectionChanged;

        /// <summary>
        /// Occurs when the user clicks on send selected message.
        /// </summary>
        event EventHandler<ObjectEventArgs> SendSelected_Clicked;

        /// <summary>
        /// Occurs when the user clicks on send all messages.
        /// </summary>
        event EventHandler<EventArgs> SendAll_Clicked;

        /// <summary>
        /// Occurs when user clicks the close button.
        /// </summary>
        event EventHandler<EventArgs> Close_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the HL7 message sender model.
        /// </summary>
        HL7MessageSenderModel HL7MessageSender { get; set; }

        /// <summary>
        /// Gets or sets the network connections defined in the network connection editor.
        /// </summary>
        List<NetworkConnection> NetworkConnections { get; set; }

        /// <summary>
        /// Gets or sets the number of pages on the control.
        /// </summary>
        int PageCount { get; set; }

        /// <summary>
        /// Gets the selected page of the control.
        /// </summary>
        int SelectedPage { get; }

        #endregion Property

        #region Method

        /// <summary>
        /// Shows the message comparisons in the HL7 message sender.
        /// </summary>
        /// <param name="messageComparisons">Registred message comparison in the HL7 message sender.</param>
        void ShowMessageComparisons(List<HL7MessageComparisonEntry> messageComparisons);

        /// <summary>
        /// Update the message comparison in the HL7 message sender.
        /// </summary>
        /// <param name="messageComparison">Message comparison that must be updated.</param>
        /// <param name="index">Index of the message comparison</param>
        void UpdateMessageComparison(HL7MessageComparisonEntry messageComparison, int index);

        /// <summary>
        /// Closes the HL7 message sender.
        /// </summary>
        void CloseHL7MessageSender();

        /// <summary>
        /// Brings up the network connection editor.
        /// </summary>
        /// <returns>Network connection editor presenter.</returns>
        NetworkConnectionEditorPresenter ShowNetworkConnectionEditor();

        #endregion Method
    }
}
