/*
 * Lays out the XML message editor. At the top are an optional file menu and a profile bar; below
 * them a split holds the message list above, and underneath a validation tab and a detail tab with
 * the selected element's attributes in an editable grid. Presenter-facing properties push state
 * into these controls. Clicks and grid edits are turned into events that carry the clicked entry,
 * the current attribute or the edited column's property name. The list and validation controls
 * come in through the Add methods, which replace whatever their target held. Dispose removes every
 * handler wired in InitializeComponent and unregisters the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// The XML message editor: the messages, their validation against a profile and the selected element with its attributes.
    /// </summary>
    public class MessageEditorControl : GenericDialogControl, IMessageEditorControlView
    {
        #region Private Variables

        private readonly MessageEditorControlPresenter _presenter;
        private SplitContainer sptMain;
        private Label lblSpecificationName;
        private System.Windows.Forms.Button btnBrowseProfile;
        private MenuStrip mnuMenu;
        private ToolStripMenuItem mnuMenuFile;
        private ToolStripMenuItem mnuMenuFileNew;
        private ToolStripMenuItem mnuMenuFileOpen;
        private ToolStripMenuItem mnuMenuFileSave;
        private ToolStripMenuItem mnuMenuFileSaveAs;
        private ToolStripSeparator mnuMenuFileSeparator1;
        private System.Windows.Forms.TabControl tabControlDetail;
        private System.Windows.Forms.TabPage tabPageValidation;
        private System.Windows.Forms.TabPage tabPageDetail;
        private Label lblElement;
        private DataGridView grdAttributes;
        private FlowLayoutPanel flpAttributeActions;
        private System.Windows.Forms.Button btnNewAttribute;
        private System.Windows.Forms.Button btnDeleteAttribute;
        private System.Windows.Forms.Button btnDeleteAllAttributes;
        private System.Windows.Forms.Button btnViewType;
        /// <summary>
        /// This field keeps the value last assigned, so the getter stays true even while a hidden
        /// parent makes the menu's own Visible read false.
        /// </summary>
        private bool _fileManagementAvailable;
        private MessageElementModel _messageElement;

        #endregion

        #region Constructors

        public MessageEditorControl(MessageEditorControlPresenter presenter)
        {
            _presenter = presenter;
            // Controls are built before registration, since most property setters here write
            // straight into them.
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<RecentFilesNeededEventArgs> RecentFiles_Needed;
        public event EventHandler<ObjectEventArgs> RecentFile_Clicked;
        public event EventHandler<EventArgs> New_Clicked;
        public event EventHandler<EventArgs> Open_Clicked;
        public event EventHandler<EventArgs> Save_Clicked;
        public event EventHandler<EventArgs> SaveAs_Clicked;
        public event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<EventArgs> BrowseProfile_Clicked;
        public event EventHandler<ObjectEventArgs> ViewType_Clicked;
        public event EventHandler<EventArgs> AddAttribute_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteAttribute_Clicked;
        public event EventHandler<EventArgs> DeleteAttributes_Clicked;
        public event EventHandler<PropertyChangingEventArgs> MessageElement_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> MessageElement_PropertyChanged;

        #endregion

        #region Public Properties

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        public string SpecificationName
        {
            get { return lblSpecificationName.Text; }
            set { lblSpecificationName.Text = value; }
        }

        public MessageElementModel MessageElement
        {
            get { return _messageElement; }
            set
            {
                _messageElement = value;
                MessageElement element = value != null ? value.Element : null;
                // Shows the XPath, falling back to the name only when XPath is null; an empty
                // XPath string is shown as an empty label.
                lblElement.Text = element != null ? element.XPath ?? element.Name : string.Empty;
                // BindingList wraps element.Attributes instead of copying it, so grid edits land
                // in the element's own list. Changes made to that list elsewhere show only after
                // this property is set again.
                grdAttributes.DataSource = element != null ? new BindingSource { DataSource = new BindingList<MessageAttribute>(element.Attributes) } : null;
                // All four attribute buttons are disabled while there is no element.
                flpAttributeActions.Enabled = element != null;
            }
        }

        public bool FileManagementAvailable
        {
            get { return _fileManagementAvailable; }
            set
            {
                _fileManagementAvailable = value;
                // The menu starts hidden, so the file commands appear only once this is set to
                // true.
                mnuMenu.Visible = value;
            }
        }

        public bool ProfileManagementAvailable
        {
            // This reads Visible, which WinForms reports as false while any parent is hidden, so a
            // value set to true can read back false before the control is shown.
            get { return btnBrowseProfile.Visible; }
            set { btnBrowseProfile.Visible = value; }
        }

        public List<string> Variables { get; set; }

        public MessageListControlPresenter ShowMessageList()
        {
            return NavigationManager.Instance.ShowMessageList(this);
        }

        public MessageValidationControlPresenter ShowMessageValidation()
        {
            return NavigationManager.Instance.ShowMessageValidation(this);
        }

        public ProfileEditorControlPresenter ShowProfileEditor()
        {
            return NavigationManager.Instance.ShowProfileEditor(TopForm, false);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Panel1 is cleared first, so a second call replaces the earlier list instead of stacking
        /// controls.
        /// </summary>
        internal void AddMessageListControl(MessageListControl control)
        {
            sptMain.Panel1.Controls.Clear();
            control.Dock = DockStyle.Fill;
            sptMain.Panel1.Controls.Add(control);
        }

        /// <summary>
        /// The validation page is cleared first, so the latest control replaces the earlier one.
        /// </summary>
        internal void AddMessageValidationControl(MessageValidationControl control)
        {
            tabPageValidation.Controls.Clear();
            control.Dock = DockStyle.Fill;
            tabPageValidation.Controls.Add(control);
        }

        #endregion

        #region Private Methods

        private void btnBrowseProfile_Click(object sender, EventArgs e)
        {
            BrowseProfile_Clicked?.Invoke(this, e);
        }

        private void btnNewAttribute_Click(object sender, EventArgs e)
        {
            AddAttribute_Clicked?.Invoke(this, e);
        }

        private void btnDeleteAttribute_Click(object sender, EventArgs e)
        {
            // Nothing is raised without a current row bound to an attribute; otherwise the bound
            // MessageAttribute itself is sent.
            if (grdAttributes.CurrentRow != null && grdAttributes.CurrentRow.DataBoundItem != null)
            {
                DeleteAttribute_Clicked?.Invoke(this, new ObjectEventArgs(grdAttributes.CurrentRow.DataBoundItem));
            }
        }

        private void btnDeleteAllAttributes_Click(object sender, EventArgs e)
        {
            DeleteAttributes_Clicked?.Invoke(this, e);
        }

        private void btnViewType_Click(object sender, EventArgs e)
        {
            // Sends the model's element, or null when no model is set.
            ViewType_Clicked?.Invoke(this, new ObjectEventArgs(_messageElement != null ? _messageElement.Element : null));
        }

        private void grdAttributes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A column index below zero is skipped. Otherwise the edited column's DataPropertyName
            // is sent, so editing a Value cell raises the event with "Value". These names must
            // match MessageAttribute properties, because AutoGenerateColumns is off and the
            // columns bind only by them.
            if (e.ColumnIndex >= 0)
            {
                MessageElement_PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(grdAttributes.Columns[e.ColumnIndex].DataPropertyName));
            }
        }

        private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
        {
            // Recent files are requested on every opening, so the menu reflects changes made since
            // it was last shown. MenuUtil receives the returned list together with
            // mnuMenuFile_RecentFile_Clicked as the handler for those entries.
            var args = new RecentFilesNeededEventArgs();
            RecentFiles_Needed?.Invoke(this, args);
            MenuUtil.UpdateRecentFiles(mnuMenuFile, args.RecentFiles, mnuMenuFile_RecentFile_Clicked, mnuMenuFileSaveAs, mnuMenuFileSeparator1);
        }

        private void mnuMenuFile_RecentFile_Clicked(object sender, EventArgs e)
        {
            // The clicked entry's Tag is forwarded; sender must be a ToolStripMenuItem or the cast
            // throws.
            RecentFile_Clicked?.Invoke(this, new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
        }

        private void mnuMenuFileNew_Click(object sender, EventArgs e)
        {
            New_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuFileOpen_Click(object sender, EventArgs e)
        {
            Open_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuFileSave_Click(object sender, EventArgs e)
        {
            Save_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void mnuMenuFileSaveAs_Click(object sender, EventArgs e)
        {
            SaveAs_Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Docking follows z-order, with the control added last docking first. So mnuMenu takes the
        /// very top, panProfile sits under it and sptMain fills the rest. Inside tabPageDetail the
        /// Fill grid is added first, so it gets only the space left by the bottom button bar and
        /// the top element label. In panProfile, the button added after the label docks at the left
        /// edge and the label fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            sptMain = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "sptMain" };
            lblSpecificationName = new Label { Dock = DockStyle.Fill, Name = "lblSpecificationName" };
            btnBrowseProfile = new System.Windows.Forms.Button { Dock = DockStyle.Left, AutoSize = true, Name = "btnBrowseProfile", Text = "Profile..." };
            Panel panProfile = new Panel { Dock = DockStyle.Top, Height = 28, Name = "panProfile" };
            panProfile.Controls.Add(lblSpecificationName);
            panProfile.Controls.Add(btnBrowseProfile);
            btnBrowseProfile.Click += btnBrowseProfile_Click;
            mnuMenuFileNew = new ToolStripMenuItem("New", null, mnuMenuFileNew_Click) { Name = "mnuMenuFileNew" };
            mnuMenuFileOpen = new ToolStripMenuItem("Open...", null, mnuMenuFileOpen_Click) { Name = "mnuMenuFileOpen" };
            mnuMenuFileSave = new ToolStripMenuItem("Save", null, mnuMenuFileSave_Click) { Name = "mnuMenuFileSave" };
            mnuMenuFileSaveAs = new ToolStripMenuItem("Save As...", null, mnuMenuFileSaveAs_Click) { Name = "mnuMenuFileSaveAs" };
            mnuMenuFileSeparator1 = new ToolStripSeparator { Name = "mnuMenuFileSeparator1", Visible = false };
            mnuMenuFile = new ToolStripMenuItem("FILE") { Name = "mnuMenuFile" };
            mnuMenuFile.DropDownItems.AddRange(new ToolStripItem[] { mnuMenuFileNew, mnuMenuFileOpen, mnuMenuFileSave, mnuMenuFileSaveAs, mnuMenuFileSeparator1 });
            mnuMenuFile.DropDownOpening += mnuMenuFile_DropDownOpening;
            lblElement = new Label { Dock = DockStyle.Top, Height = 24, Name = "lblElement" };
            grdAttributes = new DataGridView { Dock = DockStyle.Fill, Name = "grdAttributes", AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AutoGenerateColumns = false };
            grdAttributes.Columns.AddRange(new DataGridViewColumn[]
            {
                new DataGridViewTextBoxColumn { Name = "colPrefix", DataPropertyName = "Prefix", HeaderText = "Prefix" },
                new DataGridViewTextBoxColumn { Name = "colName", DataPropertyName = "Name", HeaderText = "Name" },
                new DataGridViewTextBoxColumn { Name = "colValue", DataPropertyName = "Value", HeaderText = "Value" }
            });
            btnNewAttribute = new System.Windows.Forms.Button { Name = "btnNewAttribute", Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageEditorControl_NewAttribute"), AutoSize = true };
            btnDeleteAttribute = new System.Windows.Forms.Button { Name = "btnDeleteAttribute", Text = "Delete attribute", AutoSize = true };
            btnDeleteAllAttributes = new System.Windows.Forms.Button { Name = "btnDeleteAllAttributes", Text = "Delete all attributes", AutoSize = true };
            btnViewType = new System.Windows.Forms.Button { Name = "btnViewType", Text = "View type", AutoSize = true };
            flpAttributeActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Enabled = false, Name = "flpAttributeActions" };
            flpAttributeActions.Controls.AddRange(new Control[] { btnNewAttribute, btnDeleteAttribute, btnDeleteAllAttributes, btnViewType });
            btnNewAttribute.Click += btnNewAttribute_Click;
            btnDeleteAttribute.Click += btnDeleteAttribute_Click;
            btnDeleteAllAttributes.Click += btnDeleteAllAttributes_Click;
            btnViewType.Click += btnViewType_Click;
            grdAttributes.CellValueChanged += grdAttributes_CellValueChanged;
            tabPageValidation = new System.Windows.Forms.TabPage { Name = "tabPageValidation", Text = "Validation" };
            tabPageDetail = new System.Windows.Forms.TabPage { Name = "tabPageDetail", Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblMessageEditorControl_TabDetailText") };
            tabPageDetail.Controls.Add(grdAttributes);
            tabPageDetail.Controls.Add(flpAttributeActions);
            tabPageDetail.Controls.Add(lblElement);
            tabControlDetail = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill, Name = "tabControlDetail" };
            tabControlDetail.TabPages.AddRange(new System.Windows.Forms.TabPage[] { tabPageValidation, tabPageDetail });
            sptMain.Panel2.Controls.Add(tabControlDetail);
            mnuMenu = new MenuStrip { Name = "mnuMenu", Visible = false };
            mnuMenu.Items.Add(mnuMenuFile);
            Controls.Add(sptMain);
            Controls.Add(panProfile);
            Controls.Add(mnuMenu);
            Name = "MessageEditorControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handlers added in InitializeComponent, the menu item clicks
                // included, before the base disposes the controls.
                btnBrowseProfile.Click -= btnBrowseProfile_Click;
                btnNewAttribute.Click -= btnNewAttribute_Click;
                btnDeleteAttribute.Click -= btnDeleteAttribute_Click;
                btnDeleteAllAttributes.Click -= btnDeleteAllAttributes_Click;
                btnViewType.Click -= btnViewType_Click;
                grdAttributes.CellValueChanged -= grdAttributes_CellValueChanged;
                // The recent-file items were built by MenuUtil, so MenuUtil is asked to detach
                // mnuMenuFile_RecentFile_Clicked from them.
                MenuUtil.UnbindEvent(mnuMenuFile, mnuMenuFile_RecentFile_Clicked);
                mnuMenuFile.DropDownOpening -= mnuMenuFile_DropDownOpening;
                mnuMenuFileNew.Click -= mnuMenuFileNew_Click;
                mnuMenuFileOpen.Click -= mnuMenuFileOpen_Click;
                mnuMenuFileSave.Click -= mnuMenuFileSave_Click;
                mnuMenuFileSaveAs.Click -= mnuMenuFileSaveAs_Click;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
