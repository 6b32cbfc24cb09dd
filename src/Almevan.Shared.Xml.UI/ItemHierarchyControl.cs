/*
 * A dialog control that shows an item's place in a schema hierarchy as a tree and reports the
 * user's choice through Close_Clicked. The constructor builds the child controls, loads node
 * images keyed by entity type name, and then registers the control with the presenter. Setting
 * ItemHierarchy fills the tree, selects the node whose text equals the item's name, and expands
 * every node. Double-clicking a node or pressing OK raises Close_Clicked with a base node, and
 * Cancel raises it with empty arguments. Dispose detaches the handlers and unregisters from the
 * presenter.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.UI.Properties;

namespace Almevan.Shared.Xml.UI
{
    public class ItemHierarchyControl : GenericDialogControl, IItemHierarchyControlView
    {
        #region Private Variables
        
        private ItemHierarchyControlPresenter _presenter;
        private ItemHierarchyModel _itemHierarchy;
        
        #endregion

        #region Constructors

        public ItemHierarchyControl(ItemHierarchyControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();
            // Registration comes last, so the presenter receives a view whose tree and image list
            // already exist.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Private Methods

        private void trvItemHierarchy_NodeMouseDoubleClick(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            // Exceptions from the handler are logged rather than left to escape into the WinForms
            // message loop.
            try
            {
                // Only a CxTreeNode exposes a BaseNode, so double-clicks on any other node type
                // raise nothing.
                if (e.Node is CxTreeNode)
                {
                    OnClose_Clicked(sender, new ObjectEventArgs(((CxTreeNode)e.Node).BaseNode));
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                OnClose_Clicked(sender, new ObjectEventArgs(trvItemHierarchy.SelectedBaseNode));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel sends ObjectEventArgs.Empty instead of a node, which lets listeners tell it
            // apart from OK.
            OnClose_Clicked(sender, ObjectEventArgs.Empty);
        }
        
        #endregion

        #region Public Properties

        public event EventHandler<ObjectEventArgs> Close_Clicked;

        public ItemHierarchyModel ItemHierarchy
        {
            get { return _itemHierarchy; }
            set
            {
                _itemHierarchy = value;
                // Assigning null stores null but leaves the nodes from the previous hierarchy in
                // the tree.
                if (_itemHierarchy != null)
                {
                    trvItemHierarchy.RootNodes = _itemHierarchy.GetItemHierarchyRepresentation();

                    // Expand the nodes that comprise the path to the item selected in the Tree View
                    var nodeToSelect = trvItemHierarchy.Find(entry => entry.Text.Equals(_itemHierarchy.Item.Name, StringComparison.InvariantCulture));
                    // If no node's text matches the item name exactly (invariant culture), the
                    // tree's existing selection is left unchanged.
                    if (nodeToSelect != null)
                    {
                        trvItemHierarchy.SelectedNode = nodeToSelect;
                    }
                    // ExpandAll opens every node, not only the nodes on the path to the selected
                    // one.
                    trvItemHierarchy.ExpandAll();
                }
            }
        }

        #endregion
        
        #region Events
        
        private void OnClose_Clicked(object sender, ObjectEventArgs e)
        {
            // With no subscribers the event is null, so this check prevents a
            // NullReferenceException.
            if (Close_Clicked != null)
            {
                Close_Clicked(sender, e);
            }
        }
        
        #endregion
        
        #region Private Methods - Initialization
        
        private void InitializeDisplay()
        {
            // Each image's key is the enum member's name, such as "Choice".
            trvItemHierarchy.ImageList = new ImageList();
            trvItemHierarchy.ImageList.Images.Add(SpecificationSchemaEntityType.ElementGroupReference.ToString(), Properties.Resources.ElementGroupReference);
            trvItemHierarchy.ImageList.Images.Add(SpecificationSchemaEntityType.Choice.ToString(), Properties.Resources.Choice);
            trvItemHierarchy.ImageList.Images.Add(SpecificationSchemaEntityType.Sequence.ToString(), Properties.Resources.Sequence);
            trvItemHierarchy.ImageList.Images.Add(SpecificationSchemaEntityType.Element.ToString(), Properties.Resources.Element);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // If any step here throws, the steps after it are skipped, but components and the
                // base class are still disposed.
                try
                {
                    trvItemHierarchy.NodeMouseDoubleClick -= trvItemHierarchy_NodeMouseDoubleClick;
                    btnOK.Click -= btnOK_Click;
                    btnCancel.Click -= btnCancel_Click;

                    if (_presenter != null)
                        _presenter.UnregisterView();
                }
                catch
                {
                    // Control never fully initialized. No events to remove.
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree fills the area above a button panel docked to the bottom. Because that panel
        /// flows right to left, OK, which is added first, ends up to the right of Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trvItemHierarchy = new Almevan.Shared.UI.CxTreeView();
            this.flpDialogActions = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.object_6e2b7795_7273_4771_a38f_2840049b2cfe = new Telerik.WinControls.RootRadElement();
            ((System.ComponentModel.ISupportInitialize)(this.trvItemHierarchy)).BeginInit();
            this.flpDialogActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvItemHierarchy
            // 
            this.trvItemHierarchy.AccessibleName = "trvItemHierarchy";
            this.trvItemHierarchy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvItemHierarchy.Location = new System.Drawing.Point(0, 0);
            this.trvItemHierarchy.Name = "trvItemHierarchy";
            this.trvItemHierarchy.Size = new System.Drawing.Size(387, 285);
            this.trvItemHierarchy.SpacingBetweenNodes = -1;
            this.trvItemHierarchy.TabIndex = 0;
            this.trvItemHierarchy.Text = "cxTreeView1";
            this.trvItemHierarchy.NodeMouseDoubleClick += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.trvItemHierarchy_NodeMouseDoubleClick);
            ((Telerik.WinControls.UI.RadTreeViewElement)(this.trvItemHierarchy.GetChildAt(0))).NodeSpacing = -1;
            // 
            // flpDialogActions
            // 
            this.flpDialogActions.AccessibleName = "flpDialogActions";
            this.flpDialogActions.AutoSize = true;
            this.flpDialogActions.Controls.Add(this.btnOK);
            this.flpDialogActions.Controls.Add(this.btnCancel);
            this.flpDialogActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpDialogActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpDialogActions.Location = new System.Drawing.Point(0, 285);
            this.flpDialogActions.Name = "flpDialogActions";
            this.flpDialogActions.Size = new System.Drawing.Size(387, 39);
            this.flpDialogActions.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(226, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleName = "btnOK";
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOK.Location = new System.Drawing.Point(304, 8);
            this.btnOK.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // object_6e2b7795_7273_4771_a38f_2840049b2cfe
            // 
            this.object_6e2b7795_7273_4771_a38f_2840049b2cfe.Name = "object_6e2b7795_7273_4771_a38f_2840049b2cfe";
            this.object_6e2b7795_7273_4771_a38f_2840049b2cfe.StretchHorizontally = true;
            this.object_6e2b7795_7273_4771_a38f_2840049b2cfe.StretchVertically = true;
            // 
            // ItemHierarchyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.trvItemHierarchy);
            this.Controls.Add(this.flpDialogActions);
            this.Name = "ItemHierarchyControl";
            this.Size = new System.Drawing.Size(387, 324);
            ((System.ComponentModel.ISupportInitialize)(this.trvItemHierarchy)).EndInit();
            this.flpDialogActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.CxTreeView trvItemHierarchy;
        private System.Windows.Forms.FlowLayoutPanel flpDialogActions;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnOK;
        private Telerik.WinControls.RootRadElement object_6e2b7795_7273_4771_a38f_2840049b2cfe;

        #endregion
    }
}
