/*
 * Shows the message, segment, data type or table filters of a specification in a checkable tree,
 * one kind at a time as set by SpecificationFilterType, and keeps each node's filter object in
 * sync with its check state. Assigning SpecificationFilter rebuilds the tree from the model, with
 * each leaf node's Tag holding the filter object it controls. User clicks, the select-all checkbox
 * and the SelectAll/UnselectAll methods set Selected on those filter objects and report the
 * changed filters through events that a presenter handles. The presenter is registered on
 * construction and unregistered on dispose.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.Table;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using SIL.FieldWorks.Common.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared {
    public partial class SpecificationFilterElementControl : BaseControl, ISpecificationFilterElementControlView {
        #region Fields

        /// <summary>
        /// Registered with this view in the constructor and unregistered in Dispose; a null
        /// presenter is skipped on dispose.
        /// </summary>
        private SpecificationFilterElementControlPresenter _presenter;
        /// <summary>
        /// Backing field for SpecificationFilter; the tree is rebuilt only when a non-null model is
        /// assigned.
        /// </summary>
        private SimpleSpecificationFilterModel _specificationFilter;

        #endregion Fields

        #region Constructors

        public SpecificationFilterElementControl(SpecificationFilterElementControlPresenter presenter) {
            _presenter = presenter;

            // Runs before RegisterView so the designer-created controls exist by the time the
            // presenter receives this view.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Only forwards the checkbox state to the presenter as a select-all or unselect-all
        /// request; the tree itself is not changed here.
        /// </summary>
        private void chkSelectAllElement_CheckedChanged(object sender, EventArgs e) {
            CheckBox chk = sender as CheckBox;
            if (chk == null)
                return;

            if (chk.Checked) {
                OnElements_SelectAllClicked(sender, e);
            } else {
                OnElements_UnselectAllClicked(sender, e);
            }
        }
        #region Events

        public event EventHandler<SpecificationFilterElementChangedEventArgs> Elements_SelectionChanged;
        public event EventHandler<EventArgs> Elements_SelectAllClicked;
        public event EventHandler<EventArgs> Elements_UnselectAllClicked;

        /// <summary>
        /// Reads the click position from the event args to find the node; any exception in this
        /// handler is logged rather than rethrown.
        /// </summary>
        private void trvElements_CheckedStateChanged(object sender, EventArgs e) {
            try {
                MouseEventArgs args = e as MouseEventArgs;
                TreeNode nodeClicked = trvElements.GetNodeAt(args.X, args.Y);


                if (nodeClicked != null) {
                    TreeNode nodeRoot = trvElements.GetMainSelectedNode(nodeClicked);
                    // Grey-checked counts as selected, so a partly checked parent is handled like
                    // a checked one.
                    bool selected = nodeClicked.SelectedImageIndex == (int)TriStateTreeView.CheckState.Checked
                        || nodeClicked.SelectedImageIndex == (int)TriStateTreeView.CheckState.GreyChecked;

                    List<TreeNode> nodes = new List<TreeNode>();
                    // Message and table trees are two levels deep. Clicking a group root such as a
                    // message type gives all of its children, and clicking a leaf gives just that
                    // leaf. Segment and data type trees are flat, so only the clicked node is
                    // used.
                    if (SpecificationFilterType == SpecificationFilterType.Message
                        || SpecificationFilterType == SpecificationFilterType.Table) {
                        nodes = nodeClicked == nodeRoot ? CollectionUtil.GetListFromEnumerator<TreeNode>(nodeRoot.Nodes.GetEnumerator()) : new List<TreeNode>() { nodeClicked };
                    } else {
                        nodes.Add(nodeClicked);
                    }

                    // Group roots hold a plain key in their Tag, not a filter, so
                    // ChangeNodeTagStatus skips them even if they end up in this list.
                    List<SimpleFilter> filter = ChangeNodeTagStatus(nodes, selected);

                    // The handler is detached while the checkbox is updated so that syncing it to
                    // the tree does not raise a select-all or unselect-all request. When the tree
                    // is only partly checked, the box keeps its current state.
                    chkSelectAllElement.CheckedChanged -= chkSelectAllElement_CheckedChanged;
                    if (trvElements.IsAllUnchecked()) {
                        chkSelectAllElement.Checked = false;
                    } else if (trvElements.IsAllChecked()) {
                        chkSelectAllElement.Checked = true;
                    }
                    chkSelectAllElement.CheckedChanged += chkSelectAllElement_CheckedChanged;

                    OnElements_SelectionChanged(this, new SpecificationFilterElementChangedEventArgs(filter, selected));
                }
            } 
            catch(Exception z) {
                ErrorUtil.LogError(z);
            }         
        }
        private void trvElements_SizeChanged(object sender, EventArgs e) {
            try {
                TreeViewUtil.UpdateTreeView(trvElements);
            } catch (Exception z) {
                ErrorUtil.LogError(z);
            }
        }
        #endregion

        /// <summary>
        /// Must be set before SpecificationFilter, since the setter picks the fill method from the
        /// current value.
        /// </summary>
        public SpecificationFilterType SpecificationFilterType {
            get; set;
        }

        public SimpleSpecificationFilterModel SpecificationFilter {
            get { return _specificationFilter; }
            set {
                _specificationFilter = value;
                // Assigning null stores it but leaves the existing tree nodes in place.
                if (_specificationFilter != null) {
                    switch (SpecificationFilterType) {
                        case SpecificationFilterType.Message:
                            FillMessageFilters(_specificationFilter.SimpleSpecificationFilter);
                            break;
                        case SpecificationFilterType.Segment:
                            FillSegmentFilters(_specificationFilter.SimpleSpecificationFilter);
                            break;
                        case SpecificationFilterType.DataType:
                            FillDataTypeFilters(_specificationFilter.SimpleSpecificationFilter);
                            break;
                        case SpecificationFilterType.Table:
                            FillTableFilters(_specificationFilter.SimpleSpecificationFilter);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the model into the tree. For each leaf, the node is re-checked or unchecked only
        /// where the filter's Selected value differs from the node's image state. Nodes without a
        /// SimpleFilter tag are left alone.
        /// </summary>
        public void UpdateSelection() {
            foreach (var node in trvElements.GetAllFinalNodes()) {
                SimpleFilter filter = node.Tag as SimpleFilter;
                bool selected = node.SelectedImageIndex == (int)TriStateTreeView.CheckState.Checked
                    || node.SelectedImageIndex == (int)TriStateTreeView.CheckState.GreyChecked;

                if (filter != null && selected != filter.Selected) {
                    trvElements.SetChecked(node, filter.Selected ? TriStateTreeView.CheckState.Checked : TriStateTreeView.CheckState.Unchecked);
                }
            }
        }

        /// <summary>
        /// Checks every node, marks every leaf filter as selected and reports all of them in one
        /// event. The checkbox handler stays attached here, so if the box was unchecked, setting it
        /// also raises Elements_SelectAllClicked.
        /// </summary>
        public void SelectAllElements() {
            trvElements.SelectAll();
            chkSelectAllElement.Checked = true;
            List<SimpleFilter> filter = ChangeNodeTagStatus(trvElements.GetAllFinalNodes(), true);
            OnElements_SelectionChanged(this, new SpecificationFilterElementChangedEventArgs(filter, true));
        }

        /// <summary>
        /// Mirror of SelectAllElements. If the box was checked, setting it also raises
        /// Elements_UnselectAllClicked.
        /// </summary>
        public void UnselectAllElements() {
            trvElements.UnselectAll();
            chkSelectAllElement.Checked = false;
            List<SimpleFilter> filter = ChangeNodeTagStatus(trvElements.GetAllFinalNodes(), false);
            OnElements_SelectionChanged(this, new SpecificationFilterElementChangedEventArgs(filter, false));
        }

        /// <summary>
        /// Raising with no subscribers does nothing; the same holds for the two raisers below.
        /// </summary>
        protected void OnElements_SelectionChanged(object sender, SpecificationFilterElementChangedEventArgs e) {
            if (Elements_SelectionChanged != null) {
                Elements_SelectionChanged(sender, e);
            }
        }

        protected void OnElements_SelectAllClicked(object sender, EventArgs e) {
            if (Elements_SelectAllClicked != null) {
                Elements_SelectAllClicked(sender, e);
            }
        }

        protected void OnElements_UnselectAllClicked(object sender, EventArgs e) {
            if (Elements_UnselectAllClicked != null) {
                Elements_UnselectAllClicked(sender, e);
            }
        }

        /// <summary>
        /// Sets Selected on each node's filter and returns those filters. A node counts only if its
        /// Tag has the filter class that matches SpecificationFilterType, so group roots and
        /// mismatched tags are dropped and the list can be empty. If the type is none of the four
        /// handled values, the list is always empty.
        /// </summary>
        private List<SimpleFilter> ChangeNodeTagStatus(List<TreeNode> nodes, bool selected) {
            List<SimpleFilter> filter = new List<SimpleFilter>();

            foreach (TreeNode node in nodes) {
                switch (SpecificationFilterType) {
                    case SpecificationFilterType.Message:
                        SimpleMessageFilter messageFilter = node.Tag as SimpleMessageFilter;
                        if (messageFilter != null) {
                            filter.Add(messageFilter);
                            messageFilter.Selected = selected;
                        }
                        break;
                    case SpecificationFilterType.Segment:
                        SimpleSegmentFilter segmentFilter = node.Tag as SimpleSegmentFilter;
                        if (segmentFilter != null) {
                            filter.Add(segmentFilter);
                            segmentFilter.Selected = selected;
                        }
                        break;
                    case SpecificationFilterType.DataType:
                        SimpleDataTypeFilter dataTypeFilter = node.Tag as SimpleDataTypeFilter;
                        if (dataTypeFilter != null) {
                            filter.Add(dataTypeFilter);
                            dataTypeFilter.Selected = selected;
                        }
                        break;
                    case SpecificationFilterType.Table:
                        SimpleTableFilter tableFilter = node.Tag as SimpleTableFilter;
                        if (tableFilter != null) {
                            filter.Add(tableFilter);
                            tableFilter.Selected = selected;
                        }
                        break;
                }
            }

            return filter;
        }

        private void FillMessageFilters(SimpleSpecificationFilter specificationFilter) {
            trvElements.Nodes.Clear();

            if (specificationFilter != null) {

                // Groups messages by MsgType and sorts the groups by type. For example, messages
                // typed ADT and ORU give two root nodes, ADT first, with each root's Tag being the
                // type string.
                foreach (var events in specificationFilter.Messages.Values.ToLookup(p => p.MsgType, p => p).OrderBy(p => p.Key)) {
                    TreeNode typeNode = new TreeNode(events.Key) { Tag = events.Key };
                    trvElements.Nodes.Add(typeNode);

                    // Children are sorted by MsgStructID and labelled "structure - description".
                    // Their initial check state comes from Selected.
                    foreach (SimpleMessageFilter message in events.OrderBy(p => p.MsgStructID)) {
                        TreeNode node = new TreeNode(string.Format(@"{0} - {1}", message.MsgStructID, message.EventDesc)) { Tag = message, Checked = message.Selected };
                        typeNode.Nodes.Add(node);
                    }
                }
            }

            trvElements.Tag = specificationFilter != null ? specificationFilter.Messages : null;
        }

        private void FillSegmentFilters(SimpleSpecificationFilter specificationFilter) {
            trvElements.Nodes.Clear();

            if (specificationFilter != null) {
                // Segments are sorted by ReportOrder, and segments with the same ReportOrder are
                // sorted by name. For example, ReportOrder values 1, 2, 2 with names PID, OBX, NTE
                // come out as PID, NTE, OBX.
                foreach (KeyValuePair<string, SimpleSegmentFilter> segment in specificationFilter.Segments.OrderBy(p => p.Value.ReportOrder).ThenBy(p => p.Key)) {
                    TreeNode node = new TreeNode(segment.Key) { Tag = segment.Value, Checked = segment.Value.Selected };
                    ((TreeView)trvElements).Nodes.Add(node);
                }
            }

            trvElements.Tag = specificationFilter != null ? specificationFilter.Segments : null;
        }

        private void FillDataTypeFilters(SimpleSpecificationFilter specificationFilter) {
            trvElements.Nodes.Clear();

            if (specificationFilter != null) {
                // Data types form a flat list sorted by key, with one node per filter.
                foreach (KeyValuePair<string, SimpleDataTypeFilter> dataType in specificationFilter.DataTypes.OrderBy(p => p.Key)) {
                    TreeNode node = new TreeNode(dataType.Key) { Tag = dataType.Value, Checked = dataType.Value.Selected };
                    trvElements.Nodes.Add(node);
                }
            }

            trvElements.Tag = specificationFilter != null ? specificationFilter.Segments : null;
        }

        private void FillTableFilters(SimpleSpecificationFilter specificationFilter) {
            trvElements.Nodes.Clear();

            if (specificationFilter != null) {

                // Tables are grouped by Type and shown under the type's display name, while the
                // root's Tag keeps the raw type key.
                foreach (var typeGroup in specificationFilter.Tables.Values.ToLookup(p => p.Type, p => p).OrderBy(p => p.Key)) {
                    TreeNode typeNode = new TreeNode(TableTypeUtil.GetDisplayName(typeGroup.Key)) { Tag = typeGroup.Key };
                    trvElements.Nodes.Add(typeNode);

                    // Within a group, tables are ordered by Id and labelled "Id - Name".
                    foreach (SimpleTableFilter table in typeGroup.OrderBy(p => p.Id)) {
                        TreeNode node = new TreeNode(string.Format(@"{0} - {1}", table.Id, table.Name)) { Tag = table, Checked = table.Selected };
                        typeNode.Nodes.Add(node);
                    }
                }

            }

            trvElements.Tag = specificationFilter != null ? specificationFilter.Messages : null;
        }

        #endregion

        /// <summary>
        /// Detaches the three event handlers and unregisters the presenter before the designer
        /// components are disposed. A failure in that step does not stop disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    chkSelectAllElement.CheckedChanged -= chkSelectAllElement_CheckedChanged;
                    trvElements.CheckedStateChanged -= trvElements_CheckedStateChanged;
                    trvElements.SizeChanged -= trvElements_SizeChanged;

                    if (_presenter != null)
                        _presenter.UnregisterView();
                } catch { }
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


    }
}
