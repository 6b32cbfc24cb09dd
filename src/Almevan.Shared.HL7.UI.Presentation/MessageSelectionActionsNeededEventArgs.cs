using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Actions needed on an element of a message, selected in a text or in a tree; the actions added here are the
    /// ones the view shows for its text or node selection.
    /// </summary>
    public class MessageSelectionActionsNeededEventArgs : ActionsNeededEventArgs
    {
        #region Constructors

        public MessageSelectionActionsNeededEventArgs(MessageSelectionArgs messageSelection, TextSelectionActionsNeededEventArgs textSelection)
        {
            MessageSelection = messageSelection;
            TextSelection = textSelection;
        }

        public MessageSelectionActionsNeededEventArgs(MessageSelectionArgs messageSelection, NodeSelectionActionsNeededEventArgs nodeSelection)
        {
            MessageSelection = messageSelection;
            NodeSelection = nodeSelection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message element selected.
        /// </summary>
        public MessageSelectionArgs MessageSelection { get; private set; }

        /// <summary>
        /// Gets the text selection the actions are for, if any.
        /// </summary>
        public TextSelectionActionsNeededEventArgs TextSelection { get; private set; }

        /// <summary>
        /// Gets the node selection the actions are for, if any.
        /// </summary>
        public NodeSelectionActionsNeededEventArgs NodeSelection { get; private set; }

        /// <summary>
        /// Gets the actions of the selection.
        /// </summary>
        public new List<MenuEntry> Actions
        {
            get
            {
                if (TextSelection != null)
                {
                    return TextSelection.Actions;
                }
                return NodeSelection != null ? NodeSelection.Actions : base.Actions;
            }
        }

        #endregion
    }
}
