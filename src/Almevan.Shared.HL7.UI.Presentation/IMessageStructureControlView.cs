/*
 * Declares the message-structure view, which shows a message as a tree of editor nodes. It raises
 * selection, double-click, action and property-change events, exposes its root nodes read-only,
 * and can refresh the whole tree or one message node given a new message and its index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageStructureControlView : IBaseView, IGenericDialogControlView
    {
        event EventHandler<CxTreeViewEventArgs> Element_SelectionChanged;
        event EventHandler<CxTreeViewEventArgs> Element_DoubleClicked;
        event EventHandler<NodeSelectionActionsNeededEventArgs> Actions_Needed;
        event EventHandler<PropertyChangedEventArgs> MessageStructure_PropertyChanged;

        MessageStructureModel MessageStructure { get; set; }
        List<BaseEditorNode> RootNodes { get; }

        void RefreshMessageStructure(bool recreateTree);
        void RefreshMessageNode(Almevan.Shared.HL7.Message.Message newMessage, int indexOfNewMessage);
    }

    /// <summary>
    /// Values run from 0 to 3; each Show name is an alias of one of the first four, so ShowEmpty
    /// equals MissingElement, which is 1.
    /// </summary>
    public enum MessageStructureFilterType
    {
        MessageContent,
        MissingElement,
        RequiredElement,
        NonRequiredElement,
        ShowContent = MessageContent,
        ShowEmpty = MissingElement,
        ShowRequired = RequiredElement,
        ShowOptional = NonRequiredElement
    }
}
