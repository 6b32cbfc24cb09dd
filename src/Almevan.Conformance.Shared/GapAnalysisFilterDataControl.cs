/*
 * A user control for picking filter elements: a checkable tree fills the control and a "Select All
 * / None" check box sits beneath it. A presenter assigns a GapAnalysisFilterModel, whose node
 * collection fills the tree. Ticking a node raises Data_CheckedChanged at once, but
 * Data_DataChanged waits until the mouse leaves the tree; the _specificationFilterDirty flag
 * carries that pending state between the two handlers. Handlers are detached while code sets the
 * check box or the nodes, so those changes do not trigger the user-action handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Resource = Almevan.Conformance.Shared.Resources.Resource;

namespace Almevan.Conformance.Shared
{
    public class GapAnalysisFilterDataControl : BaseControl, IGapAnalysisFilterDataControlView
    {
        #region private Members

        private GapAnalysisFilterDataControlPresenter _presenter;
        private GapAnalysisFilterModel _gapAnalysisFilter;
        /// <summary>
        /// Set by any node check change and cleared on mouse leave, so several ticks in a row raise
        /// Data_DataChanged only once, when the pointer leaves the tree.
        /// </summary>
        private bool _specificationFilterDirty;
        private CxTreeView trvElements;
        private CheckBox chkSelectAllElements;
        #endregion


        #region Initialization

        public GapAnalysisFilterDataControl(GapAnalysisFilterDataControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            //Specification treeview
            trvElements.LazyMode = true;

            // Registration runs after InitializeComponent, so a filter the presenter assigns
            // during registration finds trvElements already created.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Event Handlers

        private void chkSelectAllElements_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetFiltersSelection(chkSelectAllElements.Checked);
                OnData_DataChanged(sender, e);

                // Reads the resulting tree state back, so the box shows what the nodes actually
                // hold.
                ManageChkSelectAllElement();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvElements_NodeCheckedChanged(object sender, TreeNodeCheckedEventArgs e)
        {
            try
            {
                // Data_DataChanged is deferred here; trvElements_MouseLeave raises it.
                _specificationFilterDirty = true;
                ManageChkSelectAllElement();
                OnData_CheckedChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void trvElements_MouseLeave(object sender, EventArgs e)
        {
            if (_specificationFilterDirty)
            {
                _specificationFilterDirty = false ;
                OnData_DataChanged(sender, e);
            }
        }
        #endregion

        #region Interface Members

        public GapAnalysisFilterModel GapAnalysisFilter
        {
            get { return _gapAnalysisFilter; }
            set
            {
                try
                {
                    _gapAnalysisFilter = value;

                    // A null value is stored, but the tree keeps its previous nodes.
                    if (_gapAnalysisFilter != null)
                    {
                        trvElements.RootNodes = _gapAnalysisFilter.TableTypeNodes;
                        ManageChkSelectAllElement();
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                    // Unlike the event handlers, which log and swallow errors, this setter passes
                    // the failure on to the presenter.
                    throw;
                }
            }
        }

        
        public event EventHandler<EventArgs> Data_CheckedChanged;
        public event EventHandler<EventArgs> Data_DataChanged;

        protected void OnData_CheckedChanged(object sender, EventArgs e)
        {
            if (Data_CheckedChanged != null)
                Data_CheckedChanged(sender, e);
        }

        protected void OnData_DataChanged(object sender, EventArgs e)
        {
            if (Data_DataChanged != null)
                Data_DataChanged(sender, e);
        }

        #endregion
       
        #region Private methods

        /// <summary>
        /// Detaching first keeps this programmatic assignment from reaching SetFiltersSelection.
        /// For example, with one node unchecked, IsAllNodesChecked is false and the box clears; if
        /// the handler stayed attached, clearing the box would also uncheck every node.
        /// </summary>
        private void ManageChkSelectAllElement()
        {

            // Disable event for chkSelectAllCheckedEvent
            chkSelectAllElements.CheckedChanged -= chkSelectAllElements_CheckedChanged;
            chkSelectAllElements.Checked = trvElements.IsAllNodesChecked;
            chkSelectAllElements.CheckedChanged += chkSelectAllElements_CheckedChanged;
        }

        private void SetFiltersSelection(bool selected)
        {
            // Detached so per-node changes neither set the dirty flag nor raise
            // Data_CheckedChanged once per node. The loop sets only the top-level nodes;
            // TriStateMode is on for the tree.
            trvElements.NodeCheckedChanged -= trvElements_NodeCheckedChanged;

            foreach (RadTreeNode treenode in trvElements.Nodes)
            {
                treenode.CheckState = selected ? ToggleState.On : ToggleState.Off;
            }

            trvElements.NodeCheckedChanged += trvElements_NodeCheckedChanged;

            ManageChkSelectAllElement();
            // Raised immediately, because the dirty flag that trvElements_MouseLeave relies on was
            // never set here.
            OnData_DataChanged(this, EventArgs.Empty);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this control.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed and the presenter released only on explicit disposal, before
            // the base class disposes the child controls.
            if (disposing)
            {
                // Unsubscribe events
                trvElements.MouseLeave -= trvElements_MouseLeave;

                trvElements.NodeCheckedChanged -= trvElements_NodeCheckedChanged;
                chkSelectAllElements.CheckedChanged -= chkSelectAllElements_CheckedChanged;

                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.trvElements = new CxTreeView();
            this.chkSelectAllElements = new CheckBox();
            ((ISupportInitialize)(this.trvElements)).BeginInit();
            this.SuspendLayout();
            // 
            // trvElements
            // 
            this.trvElements.AccessibleName = "trvElements";
            this.trvElements.CheckBoxes = true;
            this.trvElements.Dock = DockStyle.Fill;
            this.trvElements.Location = new Point(0, 0);
            this.trvElements.Name = "trvElements";
            this.trvElements.Size = new Size(247, 228);
            this.trvElements.TabIndex = 0;
            this.trvElements.ThemeName = "AlmevanTheme";
            this.trvElements.TriStateMode = true;
            this.trvElements.MouseLeave += new EventHandler(this.trvElements_MouseLeave);
            this.trvElements.NodeCheckedChanged += new EventHandler<TreeNodeCheckedEventArgs>(this.trvElements_NodeCheckedChanged);
            ((RadTreeViewElement)(this.trvElements.GetChildAt(0))).NodeSpacing = 0;
            ((RadTreeViewElement)(this.trvElements.GetChildAt(0))).DrawBorder = false;
            // 
            // chkSelectAllElements
            // 
            this.chkSelectAllElements.AccessibleName = "chkSelectAllElements";
            this.chkSelectAllElements.BackColor = Color.White;
            this.chkSelectAllElements.Dock = DockStyle.Bottom;
            this.chkSelectAllElements.ForeColor = Color.Black;
            this.chkSelectAllElements.Location = new Point(0, 228);
            this.chkSelectAllElements.Margin = new Padding(0);
            this.chkSelectAllElements.Name = "chkSelectAllElements";
            this.chkSelectAllElements.Padding = new Padding(0, 6, 0, 0);
            this.chkSelectAllElements.Size = new Size(247, 23);
            this.chkSelectAllElements.TabIndex = 1;
            this.chkSelectAllElements.Text = "Select All / None";
            this.chkSelectAllElements.UseVisualStyleBackColor = false;
            this.chkSelectAllElements.CheckedChanged += new EventHandler(this.chkSelectAllElements_CheckedChanged);
            // 
            // GapAnalysisFilterDataControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.trvElements);
            this.Controls.Add(this.chkSelectAllElements);
            this.Name = "GapAnalysisFilterDataControl";
            this.Size = new Size(247, 251);
            ((ISupportInitialize)(this.trvElements)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
