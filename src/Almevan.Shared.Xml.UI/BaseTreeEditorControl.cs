/*
 * Builds the layout of a tree-based library editor in code and relays events from the tree, the
 * search box and the OK and Cancel buttons as its own events, with the control as sender. A
 * subclass passes its tree to InitializeEditor, which creates every other child control. Until
 * then all fields are null, so RootNodes, SelectedNodes, HideSearchResultsControl and
 * Dispose(true) would throw. The search results panel stays hidden until AddSearchResultsControl
 * fills it, and HideSearchResultsControl empties and hides it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Base of the editors of an XML library shown as a tree: the search box, the tree of nodes (with the actions of the
    /// selected ones as its right-click menu), the detail of the selected one, the search results below them and the
    /// OK and Cancel buttons. The hosting form's closing is raised as ParentForm_Closing (<see cref="GenericDialogControl"/>).
    /// </summary>
    public abstract class BaseTreeEditorControl : GenericDialogControl
    {
        #region Private Variables

        /// <summary>
        /// Supplied by the subclass through InitializeEditor; the panels, search box and buttons
        /// below are also created there.
        /// </summary>
        private CxTreeView _tree;
        private Panel panDetail;
        private Panel panSearchResults;
        private Panel panSearch;
        private SearchBox txtSearch;
        private FlowLayoutPanel flpDialogActions;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<SearchStringEventArgs> Search_Clicked;
        public event EventHandler<EventArgs> Search_Closed;
        public event EventHandler<EventArgs> Element_SelectionChanged;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Public Properties

        /// <summary>
        /// Only top-level tree nodes of type CxTreeNode are mapped to their BaseNode; other node
        /// types are skipped. Each read builds a new list.
        /// </summary>
        public List<BaseNode> RootNodes => _tree.Nodes.OfType<CxTreeNode>().Select(node => node.BaseNode).ToList();

        public List<BaseNode> SelectedNodes => _tree.SelectedBaseNodes;

        public void HideSearchResultsControl()
        {
            // Controls.Clear removes the results control without disposing it; the search text is
            // also emptied.
            panSearchResults.Controls.Clear();
            txtSearch.Clear();
            panSearchResults.Visible = false;
        }

        #endregion

        #region Methods

        internal void AddSearchResultsControl(SearchResultsControl control)
        {
            // At most one results control is shown at a time; a new one replaces the previous one.
            panSearchResults.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panSearchResults.Controls.Add(control);
            panSearchResults.Visible = true;
        }

        /// <summary>
        /// Shows the detail of the selected node.
        /// </summary>
        protected void SetDetailControl(Control control)
        {
            // Like the results panel, the detail panel holds one control at a time.
            panDetail.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panDetail.Controls.Add(control);
        }

        /// <summary>
        /// Lays out the tree of the editor with the detail, the search results and the buttons.
        /// </summary>
        /// <param name="tree">The tree of the nodes edited.</param>
        /// <param name="name">The name of the control.</param>
        protected void InitializeEditor(CxTreeView tree, string name)
        {
            _tree = tree;
            panDetail = new Panel { Dock = DockStyle.Fill, Name = "panDetail" };
            panSearchResults = new Panel { Dock = DockStyle.Bottom, Height = 150, Visible = false, Name = "panSearchResults" };
            txtSearch = new SearchBox { Dock = DockStyle.Fill, Name = "txtSearch", NullText = "Search", SearchButtonEnabled = true, ClearButtonEnabled = true };
            panSearch = new Panel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(4), Name = "panSearch" };
            panSearch.Controls.Add(txtSearch);
            btnOK = new System.Windows.Forms.Button { Name = "btnOK", Text = "OK" };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel" };
            flpDialogActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Name = "flpDialogActions" };
            // With RightToLeft flow, Cancel, added first, sits at the right edge and OK sits to
            // its left.
            flpDialogActions.Controls.AddRange(new Control[] { btnCancel, btnOK });
            _tree.SelectedNodeChanged += tree_SelectedNodeChanged;
            _tree.Actions_Needed += tree_Actions_Needed;
            txtSearch.Search_Clicked += txtSearch_Search_Clicked;
            txtSearch.Clear_Clicked += txtSearch_Clear_Clicked;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;
            // Add order matters. WinForms docks controls in reverse z-order, so the buttons and
            // search bar, added last, claim their edges first. The results panel then takes the
            // bottom above the buttons, and the Fill detail panel, added first, gets the space
            // left.
            Controls.Add(panDetail);
            Controls.Add(_tree);
            Controls.Add(panSearchResults);
            Controls.Add(panSearch);
            Controls.Add(flpDialogActions);
            Name = name;
        }

        private void tree_Actions_Needed(object sender, NodeSelectionActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(this, e);
        }

        private void txtSearch_Search_Clicked(object sender, SearchStringEventArgs e)
        {
            Search_Clicked?.Invoke(this, e);
        }

        private void txtSearch_Clear_Clicked(object sender, EventArgs e)
        {
            Search_Closed?.Invoke(this, e);
        }

        private void tree_SelectedNodeChanged(object sender, EventArgs e)
        {
            Element_SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OK_Clicked?.Invoke(this, e);
            // OK_Clicked handlers run before CloseForm is called; Cancel follows the same order.
            CloseForm();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
            CloseForm();
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handlers attached in InitializeEditor; this assumes that method has
                // run, since the fields are otherwise null.
                _tree.SelectedNodeChanged -= tree_SelectedNodeChanged;
                _tree.Actions_Needed -= tree_Actions_Needed;
                txtSearch.Search_Clicked -= txtSearch_Search_Clicked;
                txtSearch.Clear_Clicked -= txtSearch_Clear_Clicked;
                btnOK.Click -= btnOK_Click;
                btnCancel.Click -= btnCancel_Click;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
