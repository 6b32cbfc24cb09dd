namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for basic HL7 message editor presentation.
    /// </summary>
    public interface IHL7MessageEditorView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when the HL7 message data is changed.
        /// </summary>
        event EventHandler<EventArgs> HL7Message_DataChanged;

        /// <summary>
        /// Occurs when user clicks the Ok button.
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// Occurs when user clicks the cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when view is closed.
        /// </summary>
        event EventHandler<EventArgs> Form_Closed;

        /// <summary>
        /// Occurs when user right-clicks a node in the HL7 message tree.
        /// </summary>
        event EventHandler<NodeSelectionActionsNeededEventArgs> HL7Message_Actions_Needed;

        /// <summary>
        /// Occurs when user double-clicks a node in the HL7 message tree.
        /// </summary>
        event EventHandler<EventArgs> HL7Message_NodeMouseDoubleClicked;

        /// <summary>
        /// Occurs when user selects a new node in the HL7 message tree.
        /// </summary>
        event EventHandler<EventArgs> HL7Message_SelectionChanged;

        /// <summary>
        /// Occurs when user selects a new message validation error.
        /// </summary>
        event EventHandler<EventArgs> Validator_SelectionChanged;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the HL7 message.
        /// </summary>
        HL7MessageEditorModel HL7Message { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the HL7 message tree can be edited.
        /// </summary>
        bool HL7MessageTreeEnabled { get; set; }

        /// <summary>
        /// Gets the structure tree.
        /// </summary>
        List<BaseEditorNode> RootNodes { get; }

        /// <summary>
        /// Gets or sets the selected structure tree node.
        /// </summary>
        BaseNode SelectedHL7MessageNode { get; set; }

        /// <summary>
        /// Gets or sets the selected message validation error.
        /// </summary>
        HL7MessageValidationError SelectedValidationError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide empty elements in the tree.
        /// </summary>
        bool HideEmptyElements { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Refreshes the HL7 message tree nodes.
        /// </summary>
        /// <param name="messages">Displayed messages.</param>
        /// <param name="specificationDefinition">Specification definition.</param>
        void RefreshMessagesTree(List<Message> messages, SpecificationDefinition specificationDefinition);

        /// <summary>
        /// Brings up the HL7 Content editor.
        /// </summary>
        /// <param name="data">Data shared with HL7 Content editor.</param>
        /// <returns>HL7 Content editor presenter.</returns>
        HL7ContentEditorPresenter ShowContentEditor(HL7ContentEditorModel data);

        /// <summary>
        /// Closes the HL7 message editor.
        /// </summary>
        void CloseHL7MessageEditor();

        /// <summary>
        /// Selects text of the raw HL7 message.
        /// </summary>
        /// <param name="indexStart">The selection start index.</param>
        /// <param name="indexEnd">The selection end indey.</param>
        /// <param name="scrollToIndex">The scroll to this index index.</param>
        void SelectText(int indexStart, int indexEnd, int scrollToIndex);

        /// <summary>
        /// Underlines text of the raw HL7 message.
        /// </summary>
        /// <param name="indexStart">The selection start index.</param>
        /// <param name="indexEnd">The selection end indey.</param>
        void UnderlineText(int indexStart, int indexEnd);

        /// <summary>
        /// Clears all current selections.
        /// </summary>
        void ClearAllSelection();

        /// <summary>
        /// Clears the validation errors from the message.
        /// </summary>
        void ClearValidationErrorSelection();

        #endregion Method
    }
}
