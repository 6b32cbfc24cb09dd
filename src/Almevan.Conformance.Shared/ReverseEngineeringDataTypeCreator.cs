/*
 * A Windows Forms dialog that acts as a passive view and hands each user action to a presenter.
 * The constructor stores the presenter, builds the controls and waits for the first Load to
 * register itself. Clicks, selection changes and tree edits go from private control handlers
 * through protected On methods to public events that subscribers handle. State flows the other way
 * through setters for menu enablement, the combo box data source and the tree model whose main
 * node is the preview tree's root. Dispose detaches the handlers, unregisters the view from the
 * presenter and disposes the preview page's controls.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Summary description for ReverseEngineeringDataTypeCreator.
    /// </summary>
    public class ReverseEngineeringDataTypeCreator : BaseForm, IReverseEngineeringDataTypeCreatorView
    {
        #region View component fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.TabControl tabGeneratedPreview;
        private Almevan.Shared.UI.TabPage tabGeneratedPreviewPage;
        /// <summary>
        /// Holds at most one root node at a time, which is the main node of the current
        /// DataTypeCreationTreeModel; both tree accessors and ExpendDataTypeCreationTree work only
        /// on Nodes[0].
        /// </summary>
        private CtxTreeView trvGeneratedPreview;
        private ComboBox cbxExistingDataType;
        private Label lblExistingDataType;
        private ContextMenuStrip ctxGeneratedPreview;
        /// <summary>
        /// Parent item of AddNew and AddFromSpecification; it has no click handler, and its Enabled
        /// state is derived from both child flags rather than set directly.
        /// </summary>
        private ToolStripMenuItem ctxGeneratedPreviewAdd;
        private ToolStripMenuItem ctxGeneratedPreviewAddNew;
        private ToolStripMenuItem ctxGeneratedPreviewAddFromSpecification;
        private ToolStripMenuItem ctxGeneratedPreviewChange;
        private ToolStripSeparator sptGeneratedPreviewContext1;
        private ToolStripMenuItem ctxGeneratedPreviewRename;
        private ToolStripMenuItem ctxGeneratedPreviewDelete;
        private Label lblDescription;
        #endregion

        #region Events declaration

        public event EventHandler<EventArgs> Ok_Clicked;

        public event EventHandler<EventArgs> Cancel_Clicked;

        public event EventHandler<System.EventArgs> ExistingDataType_SelectionChanged;

        /// <summary>
        /// Raised after the clicked node has been made the selected node, so handlers can read
        /// SelectedDataTypeCreationNode.
        /// </summary>
        public event EventHandler<TreeNodeMouseClickEventArgs> GeneratedPreview_NodeMouseClick;

        /// <summary>
        /// Handlers receive the arguments with CancelEdit already true, so the typed label is
        /// dropped unless a handler resets the flag or sets the node text itself.
        /// </summary>
        public event EventHandler<NodeLabelEditEventArgs> GeneratedPreview_AfterLabelEdit;

        public event EventHandler<System.EventArgs> GeneratedPreview_AddNew;

        public event EventHandler<System.EventArgs> GeneratedPreview_AddFromSpecification;

        public event EventHandler<System.EventArgs> GeneratedPreview_Change;

        public event EventHandler<System.EventArgs> GeneratedPreview_Rename;

        public event EventHandler<System.EventArgs> GeneratedPreview_Delete;

        #endregion

        #region Model Context

        /// <summary>
        /// Set once in the constructor, registered with the view on the first Load and unregistered
        /// in Dispose.
        /// </summary>
        private ReverseEngineeringDataTypeCreatorPresenter _presenter;
        private ReverseEngineeringDataTypeCreatorModel _reverseEngineeringDataTypeCreation;
        /// <summary>
        /// Created lazily by the DataTypeCreationTree getter when nothing has been assigned.
        /// </summary>
        private DataTypeCreationTreeModel _dataTypeCreationTree;

        public ReverseEngineeringDataTypeCreator(ReverseEngineeringDataTypeCreatorPresenter presenter)
        {
            _presenter = presenter;

            // Must run before the renderer lines, because ctxGeneratedPreview is only created
            // inside InitializeComponent.
            InitializeComponent();

            this.ctxGeneratedPreview.RenderMode = ToolStripRenderMode.Professional;
            this.ctxGeneratedPreview.Renderer = MenuRenderer.Instance;

            Load += new System.EventHandler(View_Load);
        }
        ///////////////////////////////////////////////////////////////////////////
        private void View_Load(object sender, System.EventArgs e)
        {
            // The handler detaches itself first, so the presenter is registered only once even if
            // Load is raised again.
            Load -= new System.EventHandler(View_Load);

            // Passes this view together with the resource manager to the presenter.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        ///////////////////////////////////////////////////////////////////////////

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        private void cbxExistingDataType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnExistingDataType_SelectionChanged(sender, e);
        }

        private void trvGeneratedPreview_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selection moves only when a real node was clicked, but the event below is still
            // raised either way, so handlers must allow for a null node.
            if ((e != null) && (e.Node != null))
            {
                this.SelectedDataTypeCreationNode = e.Node;
            }

            OnGeneratedPreview_NodeMouseClick(sender, e);
        }

        private void trvGeneratedPreview_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Cancelling here keeps the tree from committing the label on its own; any rename goes
            // through subscribers.
            e.CancelEdit = true;
            OnGeneratedPreview_AfterLabelEdit(sender, e);
        }

        private void ctxGeneratedPreviewAddNew_Click(object sender, System.EventArgs e)
        {
            OnGeneratedPreview_AddNew(sender, e);
        }

        private void ctxGeneratedPreviewAddFromSpecification_Click(object sender, System.EventArgs e)
        {
            OnGeneratedPreview_AddFromSpecification(sender, e);
        }

        private void ctxGeneratedPreviewChange_Click(object sender, System.EventArgs e)
        {
            OnGeneratedPreview_Change(sender, e);
        }

        private void ctxGeneratedPreviewRename_Click(object sender, System.EventArgs e)
        {
            OnGeneratedPreview_Rename(sender, e);
        }

        private void ctxGeneratedPreviewDelete_Click(object sender, System.EventArgs e)
        {
            OnGeneratedPreview_Delete(sender, e);
        }
        #endregion


        public ReverseEngineeringDataTypeCreatorModel ReverseEngineeringDataTypeCreation
        {
            get { return _reverseEngineeringDataTypeCreation;  }
            set { _reverseEngineeringDataTypeCreation = value; }
        }

        /// <summary>
        /// Kept in a field because the setter-only property has no getter, and the parent Add item
        /// needs this flag alongside the other one.
        /// </summary>
        private bool _generatedPreview_AddNewEnabled;

        public bool GeneratedPreview_AddNewEnabled
        {
            set
            {
                _generatedPreview_AddNewEnabled   = value;

                ctxGeneratedPreviewAddNew.Enabled = value;
                // Example: AddNew set to false while AddFromSpecification is true leaves Add
                // enabled; once both are false, Add is disabled.
                ctxGeneratedPreviewAdd.Enabled    = _generatedPreview_AddNewEnabled || _generatedPreview_AddFromSpecificationEnabled;
            }
        }

        private bool _generatedPreview_AddFromSpecificationEnabled;

        public bool GeneratedPreview_AddFromSpecificationEnabled
        {
            set
            {
                _generatedPreview_AddFromSpecificationEnabled   = value;

                ctxGeneratedPreviewAddFromSpecification.Enabled = value;
                ctxGeneratedPreviewAdd.Enabled                  = _generatedPreview_AddNewEnabled || _generatedPreview_AddFromSpecificationEnabled;
            }
        }

        public bool GeneratedPreview_ChangeEnabled
        {
            set { ctxGeneratedPreviewChange.Enabled = value; }
        }

        public bool GeneratedPreview_DeleteEnabled
        {
            set { ctxGeneratedPreviewDelete.Enabled = value; }
        }

        public DataTypeCreationTreeModel DataTypeCreationTree
        {
            get
            {
                // With no model assigned, the getter clears the tree, adds an empty root and wraps
                // it in a new model, so reading this property discards any nodes already shown.
                if (_dataTypeCreationTree == null)
                {
                    this.trvGeneratedPreview.Nodes.Clear();
                    this.trvGeneratedPreview.Nodes.Add(new TreeNode());

                    _dataTypeCreationTree = new DataTypeCreationTreeModel(this.trvGeneratedPreview.Nodes[0]);
                }

                return _dataTypeCreationTree;
            }

            set
            {
                _dataTypeCreationTree = value;

                // The root is replaced only when the tree is empty or holds a different node than
                // value.MainNode; assigning a model whose main node is already the root leaves the
                // tree untouched. A null value throws here.
                if ((this.trvGeneratedPreview.Nodes.Count <= 0) || (!Object.ReferenceEquals(this.trvGeneratedPreview.Nodes[0], value.MainNode)))
                {
                    this.trvGeneratedPreview.Nodes.Clear();
                    this.trvGeneratedPreview.Nodes.Add(value.MainNode);
                }
            }
        }

        public TreeNode SelectedDataTypeCreationNode
        {
            get { return trvGeneratedPreview.SelectedNode; }
            set { trvGeneratedPreview.SelectedNode = value; }
        }

        public List<FieldDefinition> ExistingDataTypes
        {
            // Returns null when the data source is unset or is not a List<FieldDefinition>.
            get { return this.cbxExistingDataType.DataSource as List<FieldDefinition>; }
            set
            {
                this.cbxExistingDataType.DataSource    = value;
                // The combo box shows each item's DataTypeAndName property and uses its DataType
                // property as the value.
                this.cbxExistingDataType.DisplayMember = "DataTypeAndName";
                this.cbxExistingDataType.ValueMember   = "DataType";
            }
        }

        public FieldDefinition SelectedExistingDataType
        {
            // Returns null when nothing is selected; with the DropDownList style, only items from
            // the bound list can be chosen.
            get { return this.cbxExistingDataType.SelectedItem as FieldDefinition; }
            set { this.cbxExistingDataType.SelectedItem = value; }
        }

        public void CloseReverseEngineeringDataTypeCreator()
        {
            this.Close();
        }

        /// <summary>
        /// Opens the selector owned by TopForm and returns the presenter it hands back; virtual so
        /// derived views can replace how the selector is shown.
        /// </summary>
        public virtual LibraryElementSelectorPresenter ShowLibraryElementSelector(LibraryElementSelectorModel data)
        {
            return NavigationManager.Instance.ShowLibraryElementSelector(this.TopForm, data);
        }

        public void ExpendDataTypeCreationTree()
        {
            // Expands only the root's first level; descendants keep their own expanded state. Does
            // nothing when the tree is empty.
            if (this.trvGeneratedPreview.Nodes.Count > 0)
            {
                this.trvGeneratedPreview.Nodes[0].Expand();
            }
        }

        #region OnEvent methods

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            // Raising with no subscribers does nothing; the same null check guards every On method
            // below.
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        protected void OnExistingDataType_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.ExistingDataType_SelectionChanged != null)
            {
                this.ExistingDataType_SelectionChanged(sender, e);
            }
        }

        protected void OnGeneratedPreview_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Receives the original arguments, so e.Node may be null when the click did not hit a
            // node.
            if (this.GeneratedPreview_NodeMouseClick != null)
            {
                this.GeneratedPreview_NodeMouseClick(sender, e);
            }
        }

        protected void OnGeneratedPreview_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (this.GeneratedPreview_AfterLabelEdit != null)
            {
                // Passes the same argument object whose CancelEdit was set to true, so a handler's
                // change to it reaches the tree view.
                this.GeneratedPreview_AfterLabelEdit(sender, e);
            }
        }
        
        protected void OnGeneratedPreview_AddNew(object sender, EventArgs e)
        {
            if (this.GeneratedPreview_AddNew != null)
            {
                this.GeneratedPreview_AddNew(sender, e);
            }
        }

        protected void OnGeneratedPreview_AddFromSpecification(object sender, EventArgs e)
        {
            if (this.GeneratedPreview_AddFromSpecification != null)
            {
                this.GeneratedPreview_AddFromSpecification(sender, e);
            }
        }

        protected void OnGeneratedPreview_Change(object sender, EventArgs e)
        {
            if (this.GeneratedPreview_Change != null)
            {
                this.GeneratedPreview_Change(sender, e);
            }
        }

        protected void OnGeneratedPreview_Rename(object sender, EventArgs e)
        {
            if (this.GeneratedPreview_Rename != null)
            {
                this.GeneratedPreview_Rename(sender, e);
            }
        }

        protected void OnGeneratedPreview_Delete(object sender, EventArgs e)
        {
            if (this.GeneratedPreview_Delete != null)
            {
                this.GeneratedPreview_Delete(sender, e);
            }
        }

        #endregion

        #region Windows.Forms designer code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The managed cleanup runs only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                //implemented in try/catch to make sure we perform all cleanups, no matter what
                try
                {
                    // Detaches every handler that InitializeComponent attached, so disposed
                    // controls no longer call into this form.
                    this.btnOk.Click                                      -= new System.EventHandler(this.btnOk_Click);
                    this.btnCancel.Click                                  -= new System.EventHandler(this.btnCancel_Click);
                    this.cbxExistingDataType.SelectedIndexChanged         -= new System.EventHandler(this.cbxExistingDataType_SelectedIndexChanged);
                    this.trvGeneratedPreview.NodeMouseClick               -= new TreeNodeMouseClickEventHandler(this.trvGeneratedPreview_NodeMouseClick);
                    this.trvGeneratedPreview.AfterLabelEdit               -= new NodeLabelEditEventHandler(this.trvGeneratedPreview_AfterLabelEdit);
                    this.ctxGeneratedPreviewAddNew.Click                  -= new System.EventHandler(this.ctxGeneratedPreviewAddNew_Click);
                    this.ctxGeneratedPreviewAddFromSpecification.Click    -= new System.EventHandler(this.ctxGeneratedPreviewAddFromSpecification_Click);
                    this.ctxGeneratedPreviewChange.Click                  -= new System.EventHandler(this.ctxGeneratedPreviewChange_Click);
                    this.ctxGeneratedPreviewRename.Click                  -= new System.EventHandler(this.ctxGeneratedPreviewRename_Click);
                    this.ctxGeneratedPreviewDelete.Click                  -= new System.EventHandler(this.ctxGeneratedPreviewDelete_Click);

                    // May be null if the form was created without a presenter; UnregisterView
                    // pairs with the RegisterView call made on Load.
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    // The controls are copied into a list before being disposed, because disposing
                    // a control removes it from its parent's Controls collection and would change
                    // the collection during enumeration.
                    foreach(Control ctrl in CollectionUtil.GetListFromEnumerator<Control>(this.tabGeneratedPreviewPage.Controls.GetEnumerator()))
                    {
                        ctrl.Dispose();
                    }
                }

                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {}

                // Sits outside the try block, so the container is disposed even if an earlier
                // cleanup step threw.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Always called, for both managed and finalizer disposal, so the base form releases
            // its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseEngineeringDataTypeCreator));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabGeneratedPreview = new Almevan.Shared.UI.TabControl();
            this.tabGeneratedPreviewPage = new Almevan.Shared.UI.TabPage();
            this.trvGeneratedPreview = new Almevan.Shared.UI.CtxTreeView();
            this.ctxGeneratedPreview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxGeneratedPreviewAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxGeneratedPreviewAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxGeneratedPreviewAddFromSpecification = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxGeneratedPreviewChange = new System.Windows.Forms.ToolStripMenuItem();
            this.sptGeneratedPreviewContext1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxGeneratedPreviewRename = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxGeneratedPreviewDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cbxExistingDataType = new System.Windows.Forms.ComboBox();
            this.lblExistingDataType = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tabGeneratedPreview.SuspendLayout();
            this.tabGeneratedPreviewPage.SuspendLayout();
            this.ctxGeneratedPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.LittleDotNet;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabGeneratedPreview
            // 
            resources.ApplyResources(this.tabGeneratedPreview, "tabGeneratedPreview");
            this.tabGeneratedPreview.Controls.Add(this.tabGeneratedPreviewPage);
            this.tabGeneratedPreview.Name = "tabGeneratedPreview";
            this.tabGeneratedPreview.SelectedIndex = 0;
            this.tabGeneratedPreview.SelectedTab = this.tabGeneratedPreviewPage;
            // 
            // tabGeneratedPreviewPage
            // 
            resources.ApplyResources(this.tabGeneratedPreviewPage, "tabGeneratedPreviewPage");
            this.tabGeneratedPreviewPage.BackColor = System.Drawing.Color.White;
            this.tabGeneratedPreviewPage.Controls.Add(this.trvGeneratedPreview);
            this.tabGeneratedPreviewPage.Displayed = true;
            this.tabGeneratedPreviewPage.ImageIndex = -1;
            this.tabGeneratedPreviewPage.IsHighlighted = false;
            this.tabGeneratedPreviewPage.Name = "tabGeneratedPreviewPage";
            // 
            // trvGeneratedPreview
            // 
            resources.ApplyResources(this.trvGeneratedPreview, "trvGeneratedPreview");
            this.trvGeneratedPreview.BackColor = System.Drawing.Color.White;
            this.trvGeneratedPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvGeneratedPreview.ContextMenuStrip = this.ctxGeneratedPreview;
            this.trvGeneratedPreview.DrawDefault = true;
            this.trvGeneratedPreview.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.trvGeneratedPreview.EnabledMultiSelection = false;
            this.trvGeneratedPreview.HideSelection = false;
            this.trvGeneratedPreview.LabelEdit = true;
            this.trvGeneratedPreview.Name = "trvGeneratedPreview";
            this.trvGeneratedPreview.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvGeneratedPreview_AfterLabelEdit);
            this.trvGeneratedPreview.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvGeneratedPreview_NodeMouseClick);
            // 
            // ctxGeneratedPreview
            // 
            resources.ApplyResources(this.ctxGeneratedPreview, "ctxGeneratedPreview");
            this.ctxGeneratedPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxGeneratedPreviewAdd,
            this.ctxGeneratedPreviewChange,
            this.sptGeneratedPreviewContext1,
            this.ctxGeneratedPreviewRename,
            this.ctxGeneratedPreviewDelete});
            this.ctxGeneratedPreview.Name = "ctxGeneratedPreview";
            // 
            // ctxGeneratedPreviewAdd
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewAdd, "ctxGeneratedPreviewAdd");
            this.ctxGeneratedPreviewAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxGeneratedPreviewAddNew,
            this.ctxGeneratedPreviewAddFromSpecification});
            this.ctxGeneratedPreviewAdd.Name = "ctxGeneratedPreviewAdd";
            // 
            // ctxGeneratedPreviewAddNew
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewAddNew, "ctxGeneratedPreviewAddNew");
            this.ctxGeneratedPreviewAddNew.Name = "ctxGeneratedPreviewAddNew";
            this.ctxGeneratedPreviewAddNew.Click += new System.EventHandler(this.ctxGeneratedPreviewAddNew_Click);
            // 
            // ctxGeneratedPreviewAddFromSpecification
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewAddFromSpecification, "ctxGeneratedPreviewAddFromSpecification");
            this.ctxGeneratedPreviewAddFromSpecification.Name = "ctxGeneratedPreviewAddFromSpecification";
            this.ctxGeneratedPreviewAddFromSpecification.Click += new System.EventHandler(this.ctxGeneratedPreviewAddFromSpecification_Click);
            // 
            // ctxGeneratedPreviewChange
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewChange, "ctxGeneratedPreviewChange");
            this.ctxGeneratedPreviewChange.Name = "ctxGeneratedPreviewChange";
            this.ctxGeneratedPreviewChange.Click += new System.EventHandler(this.ctxGeneratedPreviewChange_Click);
            // 
            // sptGeneratedPreviewContext1
            // 
            resources.ApplyResources(this.sptGeneratedPreviewContext1, "sptGeneratedPreviewContext1");
            this.sptGeneratedPreviewContext1.Name = "sptGeneratedPreviewContext1";
            // 
            // ctxGeneratedPreviewRename
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewRename, "ctxGeneratedPreviewRename");
            this.ctxGeneratedPreviewRename.Name = "ctxGeneratedPreviewRename";
            this.ctxGeneratedPreviewRename.Click += new System.EventHandler(this.ctxGeneratedPreviewRename_Click);
            // 
            // ctxGeneratedPreviewDelete
            // 
            resources.ApplyResources(this.ctxGeneratedPreviewDelete, "ctxGeneratedPreviewDelete");
            this.ctxGeneratedPreviewDelete.Name = "ctxGeneratedPreviewDelete";
            this.ctxGeneratedPreviewDelete.Click += new System.EventHandler(this.ctxGeneratedPreviewDelete_Click);
            // 
            // cbxExistingDataType
            // 
            resources.ApplyResources(this.cbxExistingDataType, "cbxExistingDataType");
            this.cbxExistingDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExistingDataType.FormattingEnabled = true;
            this.cbxExistingDataType.Name = "cbxExistingDataType";
            this.cbxExistingDataType.SelectedIndexChanged += new System.EventHandler(this.cbxExistingDataType_SelectedIndexChanged);
            // 
            // lblExistingDataType
            // 
            resources.ApplyResources(this.lblExistingDataType, "lblExistingDataType");
            this.lblExistingDataType.Name = "lblExistingDataType";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // ReverseEngineeringDataTypeCreator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblExistingDataType);
            this.Controls.Add(this.cbxExistingDataType);
            this.Controls.Add(this.tabGeneratedPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "ReverseEngineeringDataTypeCreator";
            this.tabGeneratedPreview.ResumeLayout(false);
            this.tabGeneratedPreviewPage.ResumeLayout(false);
            this.ctxGeneratedPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
