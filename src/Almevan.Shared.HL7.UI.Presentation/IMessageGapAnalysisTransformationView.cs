/*
 * Contract for a view that shows one comparison entry as two message node lists in left and right
 * trees. It reports node expansion and selection for each side, clicks on and selection changes of
 * differences, and the form closing, and asks subscribers for actions. Callers expand, collapse or
 * select nodes on either side and can show a tooltip.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGapAnalysisTransformationView : IBaseView
    {
        event EventHandler<MessageTreeSelectionEventArgs> Left_NodeExpanded;
        event EventHandler<MessageTreeSelectionEventArgs> Right_NodeExpanded;
        event EventHandler<MessageTreeSelectionListEventArgs> Left_NodeSelected;
        event EventHandler<MessageTreeSelectionListEventArgs> Right_NodeSelected;
        event EventHandler<MessageGapAnalysisTransformationActionsNeededEventArgs> Actions_Needed;
        event EventHandler<ObjectEventArgs> Difference_Clicked;
        event EventHandler<EventArgs> Difference_SelectionChanged;
        event EventHandler<EventArgs> Form_Closed;

        HL7MessageComparisonEntry MessageComparisonEntry { get; set; }
        List<BaseNode> MessageNodes1 { get; set; }
        List<BaseNode> MessageNodes2 { get; set; }

        void ExpandLeftTreeNode(MessageTreeSelectionEventArgs selectionArgs);
        void CollapseLeftTreeNode(MessageTreeSelectionEventArgs selectionArgs);
        void ExpandRightTreeNode(MessageTreeSelectionEventArgs selectionArgs);
        void CollapseRightTreeNode(MessageTreeSelectionEventArgs selectionArgs);
        /// <summary>
        /// Takes a list so several nodes can be selected in one call; the selection events also
        /// carry lists.
        /// </summary>
        void SelectLeftTreeNodes(List<MessageTreeSelectionEventArgs> selectionList);
        void SelectRightTreeNodes(List<MessageTreeSelectionEventArgs> selectionList);
        void ShowToolTip(ToolTipType type, string toolTipText);
    }
}
