/*
 * Shows one compared pair in a form, with the two messages as trees side by side and their
 * differences in a list below, all driven by MessageGapAnalysisTransformationPresenter. The
 * presenter sets MessageComparisonEntry and the two node lists, and the form relays list, tree and
 * closing events back to it. A difference clicked raises Difference_Clicked with that difference
 * object. The Select, Expand and Collapse methods take segment and field indices and find the tree
 * nodes through FindTreeNode. Context actions of either tree are collected by raising
 * Actions_Needed with that tree's selected node and its side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Detail of a compared pair of messages: the tree of each message side by side and the list of their
    /// differences; a difference clicked selects its elements in both trees.
    /// </summary>
    public class MessageGapAnalysisTransformation : BaseForm, IMessageGapAnalysisTransformationView
    {
        #region Members

        private readonly MessageGapAnalysisTransformationPresenter _presenter;
        private readonly CxTreeView _trvMessage1;
        private readonly CxTreeView _trvMessage2;
        private readonly ListBox _lstDifferences;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// This is the entry whose differences fill the list, changed only through the
        /// MessageComparisonEntry property.
        /// </summary>
        private HL7MessageComparisonEntry _messageComparisonEntry;

        #endregion

        #region Events

        public event EventHandler<MessageTreeSelectionEventArgs> Left_NodeExpanded;
        public event EventHandler<MessageTreeSelectionEventArgs> Right_NodeExpanded;
        public event EventHandler<MessageTreeSelectionListEventArgs> Left_NodeSelected;
        public event EventHandler<MessageTreeSelectionListEventArgs> Right_NodeSelected;
        public event EventHandler<MessageGapAnalysisTransformationActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<ObjectEventArgs> Difference_Clicked;
        public event EventHandler<EventArgs> Difference_SelectionChanged;
        public event EventHandler<EventArgs> Form_Closed;

        #endregion

        #region Constructors

        public MessageGapAnalysisTransformation(MessageGapAnalysisTransformationPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(1024, 768);
            Text = Resources.Resource.ttlMessageGapAnalysisTransformation;
            _toolTip = new ToolTip();

            _trvMessage1 = new CxTreeView { Dock = DockStyle.Fill };
            _trvMessage2 = new CxTreeView { Dock = DockStyle.Fill };
            // The items are the difference objects themselves, and the list displays their
            // description property.
            _lstDifferences = new ListBox { Dock = DockStyle.Bottom, Height = 150, DisplayMember = HL7MessageDifference.PROPERTY_DESCRIPTION };
            var tlpTrees = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            tlpTrees.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpTrees.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpTrees.Controls.Add(_trvMessage1, 0, 0);
            tlpTrees.Controls.Add(_trvMessage2, 1, 0);

            Controls.Add(tlpTrees);
            Controls.Add(_lstDifferences);

            _trvMessage1.Actions_Needed += (sender, e) => OnActions_Needed(_trvMessage1, MessageComparisonSide.Left, e);
            _trvMessage2.Actions_Needed += (sender, e) => OnActions_Needed(_trvMessage2, MessageComparisonSide.Right, e);
            _lstDifferences.SelectedIndexChanged += (sender, e) => Difference_SelectionChanged?.Invoke(this, EventArgs.Empty);
            // The click is handled apart from SelectedIndexChanged. Clicking the item already
            // selected raises Difference_Clicked again, while keyboard moves raise only
            // Difference_SelectionChanged.
            _lstDifferences.MouseClick += (sender, e) =>
            {
                // Nothing is raised when no item is selected.
                if (_lstDifferences.SelectedItem != null)
                {
                    Difference_Clicked?.Invoke(this, new ObjectEventArgs(_lstDifferences.SelectedItem));
                }
            };
            FormClosed += (sender, e) => Form_Closed?.Invoke(this, EventArgs.Empty);

            // Registration comes last so that the trees, the list and every handler exist before
            // the presenter uses the view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public HL7MessageComparisonEntry MessageComparisonEntry
        {
            get { return _messageComparisonEntry; }
            set
            {
                _messageComparisonEntry = value;
                // The list is cleared first, so a null entry, or one without differences, leaves
                // it empty.
                _lstDifferences.Items.Clear();
                if (_messageComparisonEntry != null && _messageComparisonEntry.Differences != null)
                {
                    _lstDifferences.Items.AddRange(_messageComparisonEntry.Differences.Cast<object>().ToArray());
                }
            }
        }

        public List<BaseNode> MessageNodes1
        {
            get { return _trvMessage1.RootNodes.OfType<BaseNode>().ToList(); }
            // Node texts are written before the tree receives the nodes.
            set { _trvMessage1.RootNodes = SetNodeTexts(value); }
        }

        public List<BaseNode> MessageNodes2
        {
            get { return _trvMessage2.RootNodes.OfType<BaseNode>().ToList(); }
            set { _trvMessage2.RootNodes = SetNodeTexts(value); }
        }

        #endregion

        #region Methods

        public void ExpandLeftTreeNode(MessageTreeSelectionEventArgs selectionArgs)
        {
            SetExpanded(_trvMessage1, selectionArgs, true);
        }

        public void CollapseLeftTreeNode(MessageTreeSelectionEventArgs selectionArgs)
        {
            SetExpanded(_trvMessage1, selectionArgs, false);
        }

        public void ExpandRightTreeNode(MessageTreeSelectionEventArgs selectionArgs)
        {
            SetExpanded(_trvMessage2, selectionArgs, true);
        }

        public void CollapseRightTreeNode(MessageTreeSelectionEventArgs selectionArgs)
        {
            SetExpanded(_trvMessage2, selectionArgs, false);
        }

        public void SelectLeftTreeNodes(List<MessageTreeSelectionEventArgs> selectionList)
        {
            SelectNodes(_trvMessage1, selectionList);
        }

        public void SelectRightTreeNodes(List<MessageTreeSelectionEventArgs> selectionList)
        {
            SelectNodes(_trvMessage2, selectionList);
        }

        /// <summary>
        /// Shows the tip of the type (its title from the resources) at the mouse, the selected difference's number in its text.
        /// </summary>
        public void ShowToolTip(ToolTipType type, string toolTipText)
        {
            // The title key is the fixed prefix plus the enum name of type.
            _toolTip.ToolTipTitle = Resources.Resource.ResourceManager.GetString("ttlMessageGapAnalysisTransformationToolTipType_" + type);
            // toolTipText is a format string whose {0} becomes the selected difference's 1-based
            // number; the third item gives 3. With nothing selected, SelectedIndex is -1 and {0}
            // becomes 0. The tip shows at the cursor, in this form's coordinates, for 3000 ms.
            _toolTip.Show(string.Format(toolTipText, _lstDifferences.SelectedIndex + 1), this, PointToClient(Cursor.Position), 3000);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gives each node of a message tree the text of its element: its position and its value (for a segment or a field
        /// of several components, the whole value).
        /// </summary>
        private static List<BaseNode> SetNodeTexts(List<BaseNode> nodes)
        {
            // A null list is walked as empty and handed back as it came, still null.
            foreach (BaseNode node in nodes ?? new List<BaseNode>())
            {
                var tag = node.Tag as MessageDefinitionTreeTag;
                if (tag != null)
                {
                    // ValueParts is preferred over CollapsedValueParts; if neither exists, the
                    // text is the position alone.
                    List<StringPart> parts = tag.ValueParts ?? tag.CollapsedValueParts ?? new List<StringPart>();
                    // Two spaces separate position and value, and trailing line breaks are cut.
                    // For example, position P with parts "12" and "34\r\n" gives "P  1234".
                    node.Text = tag.Position + "  " + string.Concat(parts.Select(part => part.Text)).TrimEnd('\r', '\n');
                }
                // Children are handled by recursion whether or not this node has a tag.
                SetNodeTexts(node.Nodes.OfType<BaseNode>().ToList());
            }
            return nodes;
        }

        /// <summary>
        /// Finds the tree node of a segment (index in the message, whose segments are the tree's roots) or of a field of the segment.
        /// </summary>
        private static RadTreeNode FindTreeNode(CxTreeView tree, MessageTreeSelectionEventArgs selection)
        {
            // A null selection, or a segment index outside the roots, finds nothing.
            if (selection == null || selection.SegmentIndex < 0 || selection.SegmentIndex >= tree.Nodes.Count)
            {
                return null;
            }
            RadTreeNode segmentNode = tree.Nodes[selection.SegmentIndex];
            // A field index out of range, such as -1, falls back to the segment. For example,
            // segment 2 with field 5, where the segment has 3 children, gives segment 2's node.
            if (selection.FieldIndex >= 0 && selection.FieldIndex < segmentNode.Nodes.Count)
            {
                return segmentNode.Nodes[selection.FieldIndex];
            }
            return segmentNode;
        }

        private static void SetExpanded(CxTreeView tree, MessageTreeSelectionEventArgs selection, bool expanded)
        {
            RadTreeNode node = FindTreeNode(tree, selection);
            if (node != null)
            {
                node.Expanded = expanded;
            }
        }

        private static void SelectNodes(CxTreeView tree, List<MessageTreeSelectionEventArgs> selectionList)
        {
            // Only the first selection that resolves to a node is used; if none does, the tree's
            // selection stays as it was.
            RadTreeNode node = (selectionList ?? new List<MessageTreeSelectionEventArgs>()).Select(entry => FindTreeNode(tree, entry)).FirstOrDefault(entry => entry != null);
            if (node != null)
            {
                tree.SelectedNode = node;
            }
        }

        private void OnActions_Needed(CxTreeView tree, MessageComparisonSide side, NodeSelectionActionsNeededEventArgs e)
        {
            BaseNode node = tree.SelectedBaseNode;
            // With no node selected, or no subscriber, the tree's action list is left unchanged.
            if (node != null && Actions_Needed != null)
            {
                var args = new MessageGapAnalysisTransformationActionsNeededEventArgs(node, side);
                Actions_Needed(this, args);
                // The actions the handler put on args are appended to those the tree's list
                // already holds.
                e.Actions.AddRange(args.Actions);
            }
        }

        #endregion
    }
}
