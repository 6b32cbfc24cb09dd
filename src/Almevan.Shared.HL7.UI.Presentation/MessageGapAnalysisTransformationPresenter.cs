/*
 * Shows two HL7 messages side by side as trees for gap analysis, and keeps the two trees in step.
 * RegisterView subscribes to the view's events, passes the comparison entry to the view and builds
 * both trees through HL7MessageComparatorWriter. After that, expanding, collapsing or selecting in
 * one tree is repeated in the other. Clicking a difference finds its node, first by position and
 * then by entity, and expands and selects it in both trees. The Actions_Needed and close events
 * are raised again to this presenter's own subscribers, and UnregisterView removes the same eight
 * handlers that RegisterView adds.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Resources;

    using Almevan.Shared.UI.Presentation;

    public class MessageGapAnalysisTransformationPresenter : PresenterBase
    {
        /// <summary>
        /// Stays null until RegisterView assigns it; UnregisterView relies on that null check to
        /// skip detaching.
        /// </summary>
        private IMessageGapAnalysisTransformationView _view;

        private ResourceManager _resourceManager;

        /// <summary>
        /// Set only by the constructor and handed to the view in RegisterView; ShowTrees then reads
        /// the entry back from the view, not from this field.
        /// </summary>
        private HL7MessageComparisonEntry _data;

        public event EventHandler<MessageGapAnalysisTransformationActionsNeededEventArgs> Actions_Needed;

        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// Only stores the entry; nothing is shown until RegisterView runs.
        /// </summary>
        public MessageGapAnalysisTransformationPresenter(HL7MessageComparisonEntry data)
        {
            this._data = data;
        }

        public void RegisterView(IMessageGapAnalysisTransformationView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;
                this._view.Left_NodeExpanded += this.View_Sent_NodeExpanded;
                this._view.Right_NodeExpanded += this.View_Received_NodeExpanded;
                this._view.Left_NodeSelected += this.View_Sent_NodeSelected;
                this._view.Right_NodeSelected += this.View_Received_NodeSelected;
                this._view.Actions_Needed += this.View_Actions_Needed;
                this._view.Difference_Clicked += this.View_Difference_Clicked;
                this._view.Difference_SelectionChanged += this.View_Difference_SelectionChanged;
                this._view.Form_Closed += this.View_Form_Closed;
                // The view must hold the entry before ShowTrees runs, because ShowTrees reads it
                // from the view; with a null entry no trees are built.
                this._view.MessageComparisonEntry = this._data;
                this.ShowTrees();
            }
            catch (Exception ex)
            {
                // An exception here is reported as blocking, and any handlers after the failing
                // line stay unsubscribed.
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Any exception while detaching is swallowed, so closing the view never fails here.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.Left_NodeExpanded -= this.View_Sent_NodeExpanded;
                    this._view.Right_NodeExpanded -= this.View_Received_NodeExpanded;
                    this._view.Left_NodeSelected -= this.View_Sent_NodeSelected;
                    this._view.Right_NodeSelected -= this.View_Received_NodeSelected;
                    this._view.Actions_Needed -= this.View_Actions_Needed;
                    this._view.Difference_Clicked -= this.View_Difference_Clicked;
                    this._view.Difference_SelectionChanged -= this.View_Difference_SelectionChanged;
                    this._view.Form_Closed -= this.View_Form_Closed;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expanding or collapsing a node in the left tree does the same to the matching node in
        /// the right tree, chosen by e.Expanded.
        /// </summary>
        private void View_Sent_NodeExpanded(object sender, MessageTreeSelectionEventArgs e)
        {
            try
            {
                if (e.Expanded)
                {
                    this._view.ExpandRightTreeNode(e);
                }
                else
                {
                    this._view.CollapseRightTreeNode(e);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Mirror of the left-tree handler: changes in the right tree are applied to the left tree.
        /// </summary>
        private void View_Received_NodeExpanded(object sender, MessageTreeSelectionEventArgs e)
        {
            try
            {
                if (e.Expanded)
                {
                    this._view.ExpandLeftTreeNode(e);
                }
                else
                {
                    this._view.CollapseLeftTreeNode(e);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Sent_NodeSelected(object sender, MessageTreeSelectionListEventArgs e)
        {
            try
            {
                // The whole selection list from the left tree is applied to the right tree, so a
                // multi-node selection carries over as one set.
                this._view.SelectRightTreeNodes(e.SelectionList);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Received_NodeSelected(object sender, MessageTreeSelectionListEventArgs e)
        {
            try
            {
                this._view.SelectLeftTreeNodes(e.SelectionList);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Actions_Needed(object sender, MessageGapAnalysisTransformationActionsNeededEventArgs e)
        {
            // Forwarded without a try/catch, and the view's sender is kept rather than replaced
            // with the presenter.
            this.OnActions_Needed(sender, e);
        }

        private void View_Difference_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Events carrying any other object type are ignored.
                if (e.Object is HL7MessageDifference difference)
                {
                    BaseNode node = null;

                    // The first message's position wins; the second message is searched only when
                    // MessagePosition1 is null.
                    if (difference.MessagePosition1 != null)
                    {
                        // A missing index becomes -1, which makes FindNode stop descending at that
                        // level. For example, segment 2 and field 5 with no component resolve to
                        // field node 5 under segment 2.
                        int fieldIndex = difference.MessagePosition1.FieldAbsoluteIndex.HasValue ? difference.MessagePosition1.FieldAbsoluteIndex.Value : -1;
                        int component = difference.MessagePosition1.Component.HasValue ? difference.MessagePosition1.Component.Value : -1;
                        int subComponent = difference.MessagePosition1.SubComponent.HasValue ? difference.MessagePosition1.SubComponent.Value : -1;
                        // The most specific entity of the difference is used to check the node
                        // found by index, or to replace it.
                        object entity = FindEntityFromMessageElement(difference.MessageElement1);
                        node = FindNode(this._view.MessageNodes1, difference.MessagePosition1.SegmentIndex, fieldIndex, component, subComponent, entity);
                    }
                    else if (difference.MessagePosition2 != null)
                    {
                        int fieldIndex = difference.MessagePosition2.FieldAbsoluteIndex.HasValue ? difference.MessagePosition2.FieldAbsoluteIndex.Value : -1;
                        int component = difference.MessagePosition2.Component.HasValue ? difference.MessagePosition2.Component.Value : -1;
                        int subComponent = difference.MessagePosition2.SubComponent.HasValue ? difference.MessagePosition2.SubComponent.Value : -1;
                        object entity = FindEntityFromMessageElement(difference.MessageElement2);
                        node = FindNode(this._view.MessageNodes2, difference.MessagePosition2.SegmentIndex, fieldIndex, component, subComponent, entity);
                    }

                    // Only nodes tagged with MessageDefinitionTreeTag are acted on. Arguments
                    // built from that tag are sent to both trees, so the element is expanded and
                    // selected on both sides.
                    if (node != null && node.Tag is MessageDefinitionTreeTag tag)
                    {
                        MessageTreeSelectionEventArgs args = new MessageTreeSelectionEventArgs(tag.Position, tag.SegmentIndex, tag.FieldIndex, true);
                        this._view.ExpandLeftTreeNode(args);
                        this._view.ExpandRightTreeNode(args);
                        this._view.SelectLeftTreeNodes(new List<MessageTreeSelectionEventArgs>() { args });
                        this._view.SelectRightTreeNodes(new List<MessageTreeSelectionEventArgs>() { args });
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Difference_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The tooltip text is refreshed only while that tooltip is already visible; its
                // text comes from the resource manager.
                if (ToolTipUtil.IsToolTipVisible(ToolTipType.MessageGapAnalysisGoToDifference))
                {
                    this._view.ShowToolTip(ToolTipType.MessageGapAnalysisGoToDifference, Almevan.Shared.Util.ResourceUtil.GetResource(this._resourceManager, "lblMessageGapAnalysisTransformationToolTipType_MessageGapAnalysisGoToDifference"));
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Form_Closed(object sender, EventArgs e)
        {
            // The sender is replaced by this presenter.
            this.OnClosed(this, EventArgs.Empty);
        }

        protected void OnActions_Needed(object sender, MessageGapAnalysisTransformationActionsNeededEventArgs e)
        {
            this.Actions_Needed?.Invoke(sender, e);
        }

        protected void OnClosed(object sender, EventArgs e)
        {
            this.Closed?.Invoke(sender, e);
        }

        /// <summary>
        /// Shows a loading icon while the writer turns Message1, Message2 and Differences into two
        /// node lists, one per tree, then stores both lists on the view.
        /// </summary>
        private void ShowTrees()
        {
            try
            {
                if (this._view.MessageComparisonEntry != null)
                {
                    this._view.ShowLoadingIcon();
                    HL7MessageComparatorWriter.WriteMessages(this._view.MessageComparisonEntry.Message1, this._view.MessageComparisonEntry.Message2, this._view.MessageComparisonEntry.Differences, out List<BaseNode> messageNodes1, out List<BaseNode> messageNodes2);
                    this._view.MessageNodes1 = messageNodes1;
                    this._view.MessageNodes2 = messageNodes2;
                    this._view.HideLoadingIcon();
                }
            }
            catch (Exception ex)
            {
                // If the writer throws, the failure is reported as blocking and HideLoadingIcon is
                // not reached.
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Descends by index from segment to field, component and subcomponent. It goes one level
        /// deeper only while the index is non-negative and within that level's node count, so the
        /// result is the deepest node reached. For example, segmentIndex 1, fieldIndex 3 and
        /// component -1 give nodes[1].Nodes[3]. An out-of-range segment index leaves the node null.
        /// </summary>
        private static BaseNode FindNode(List<BaseNode> nodes, int segmentIndex, int fieldIndex, int component, int subComponent, object entity)
        {
            BaseNode node = null;

            if ((segmentIndex >= 0) && (nodes.Count > segmentIndex))
            {
                node = nodes[segmentIndex];

                if ((fieldIndex >= 0) && (node.Nodes.Count > fieldIndex))
                {
                    node = node.Nodes[fieldIndex] as BaseNode;

                    if ((component >= 0) && (node.Nodes.Count > component))
                    {
                        node = node.Nodes[component] as BaseNode;

                        if ((subComponent >= 0) && (node.Nodes.Count > subComponent))
                        {
                            node = node.Nodes[subComponent] as BaseNode;
                        }
                    }
                }
            }

            if (entity != null)
            {
                // The entity is compared by reference. A tree-wide search replaces the node when
                // no node was found or its tag holds a different entity, and a failed search
                // returns null even if the index path had found a node. A node whose tag is not a
                // MessageDefinitionTreeTag is kept as found.
                if ((node == null) || (node.Tag is MessageDefinitionTreeTag tag && entity != tag.Entity))
                {
                    node = FindNodeFromEntity(nodes, entity);
                }
            }

            return node;
        }

        /// <summary>
        /// Searches the root nodes in order and returns the first match found depth-first.
        /// </summary>
        private static BaseNode FindNodeFromEntity(List<BaseNode> nodes, object entity)
        {
            foreach (BaseNode node in nodes)
            {
                var nodeFound = FindNodeFromEntityRec(node, entity);
                if (nodeFound != null)
                {
                    return nodeFound;
                }
            }

            return null;
        }

        private static BaseNode FindNodeFromEntityRec(BaseNode currentNode, object entity)
        {
            // A node is tested before its children, so an ancestor that holds the entity wins over
            // any descendant. Children are visited only when ContainsNode is true.
            if ((currentNode.Tag is MessageDefinitionTreeTag tag) && (entity == tag.Entity))
            {
                return currentNode;
            }
            else if (currentNode.ContainsNode)
            {
                foreach (var subNode in currentNode.Nodes)
                {
                    var nodeFound = FindNodeFromEntityRec((BaseNode)subNode, entity);
                    if (nodeFound != null)
                    {
                        return nodeFound;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the most specific non-null part: subcomponent, then component, field, segment and
        /// message. It returns null when all five are null, and that turns off the entity check in
        /// FindNode.
        /// </summary>
        private static object FindEntityFromMessageElement(HL7MessageDifferenceElement messageElement)
        {
            if (messageElement.SubComponent != null)
            {
                return messageElement.SubComponent;
            }
            else if (messageElement.Component != null)
            {
                return messageElement.Component;
            }
            else if (messageElement.Field != null)
            {
                return messageElement.Field;
            }
            else if (messageElement.Segment != null)
            {
                return messageElement.Segment;
            }
            else if (messageElement.Message != null)
            {
                return messageElement.Message;
            }

            return null;
        }
    }
}
