/*
 * Implements the Find and Replace dialog as a passive view. It turns clicks and selection changes
 * into events that the presenter handles, and it exposes properties the presenter reads and
 * writes. The Find and Replace tabs each have their own type combo, object combo and results grid.
 * Setters write both copies so the tabs stay in step, while getters read whichever tab is
 * selected. Registration with the presenter waits until the first idle after loading, and closing
 * is always routed through the Quit_Clicked event. The window only really closes when the
 * presenter calls CloseFindAndReplace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using System.Drawing;
using Telerik.WinControls.UI;


namespace Almevan.Conformance.Shared {
    /// <summary>
    /// This form handles display and interaction for Find and Replace
    /// </summary>
    public class FindAndReplace : BaseForm, IFindAndReplaceView {
        #region Member Variables
        /// <summary>
        /// Column names compared against the clicked column in grdFoundElement_CellClick; they
        /// match the Name values given to the grid columns in InitializeComponent.
        /// </summary>
        public const string COLUMN_PARENT = "Parent";
        public const string COLUMN_PARENT_TYPE = "ParentType";
        public const string COLUMN_ELEMENT = "Element";
        public const string COLUMN_POSITION = "Position";
        /// <summary>
        /// Member reference to the presenter associated with this view.
        /// </summary>
        private FindAndReplacePresenter _presenter;
        /// <summary>
        /// Member variable that contains the data associated with the view.
        /// </summary>
        private FindAndReplaceModel _findAndReplace;
        #endregion

        #region Event Handlers
        /// <summary>
        /// This event is raizes when the user clicks on the Find button on the form.
        /// </summary>
        public event EventHandler<EventArgs> Find_Clicked;
        /// <summary>
        /// This event is raizes when the user clicks on the Replace button on the form.
        /// </summary>
        public event EventHandler<EventArgs> Replace_Clicked;
        /// <summary>
        /// This event is raizes when the FindObjectType drop down selected index is changed on the form.
        /// </summary>
        public event EventHandler<EventArgs> FindObjectType_SelectedIndexChanged;
        /// <summary>
        /// This event is raizes when the FindObject drop down selected index is changed on the form.
        /// </summary>
        public event EventHandler<EventArgs> FindObject_SelectedIndexChanged;
        /// <summary>
        /// This event is raizes when the SelectAll button is clicked on the form.
        /// </summary>
        public event EventHandler<EventArgs> SelectAll_Clicked;
        /// <summary>
        /// This event is raizes when the UnSelectAll button is clicked on the form.
        /// </summary>
        public event EventHandler<EventArgs> UnselectAll_Clicked;
        /// <summary>
        /// This event is raizes when a GoToDefinition link is clicked on the form.
        /// </summary>
        public event EventHandler<ObjectEventArgs> GoToDefinition_Clicked;
        /// <summary>
        /// This event is raizes when the Close button is clicked on the form.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Quit_Clicked;
        #endregion

        #region Constructors

        /// <summary>
        /// The constructor
        /// </summary>
        public FindAndReplace(FindAndReplacePresenter presenter) {
            // The presenter is only stored here; RegisterView runs later, on the first idle after
            // OnLoad, and Dispose calls UnregisterView on it.
            _presenter = presenter;

            InitializeComponent();
        }
        #endregion

        #region Form Events

        /// <summary>
        /// Subscribe to the On_Load event to do presenter registering so the form gets proper rendering
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Runs before registration so the type combos already have data sources and the
            // Replace tab is hidden by the time the presenter starts setting view properties.
            InitializeDisplay();
            // Defers RegisterView until the message queue has drained once after loading.
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Use this event to register the presenter so all initial setup is done before
        /// user has a chance to see the form
        /// </summary>
        private void Application_Idle(object sender, EventArgs e) {
            try {
                // Unsubscribe first because Application.Idle fires repeatedly; without this the
                // view would be registered on every idle.
                Application.Idle -= Application_Idle;

                // Always call the register last because it calls the ViewLoading on the presenter.
                _presenter.RegisterView(this, Resource.ResourceManager);
            } catch (Exception ex) {
                // Failures are logged and swallowed, so the form can stay open with no presenter
                // attached.
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Triggered when the Find button is clicked
        /// </summary>
        private void btnFind1_Click(object sender, EventArgs e) {
            // Both Find buttons raise the same event; the presenter tells the tabs apart through
            // FindAndReplaceType and the tab-aware getters.
            OnFind_Clicked(sender, e);
        }

        /// <summary>
        /// Triggered when the Find button is clicked
        /// </summary>
        private void btnFind2_Click(object sender, EventArgs e) {
            // Same handler path as btnFind1 for the Replace tab's Find button.
            OnFind_Clicked(sender, e);
        }

        /// <summary>
        /// Triggered when the Replace button is clicked
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e) {
            // The Replace tab's only action button; the presenter reads SelectedReplaceObject and
            // the grid's Selected flags.
            OnReplace_Clicked(sender, e);
        }

        /// <summary>
        /// Triggered when the find object type drop down selection is changed
        /// </summary>
        private void cbxFindObjectType1_SelectedIndexChanged(object sender, EventArgs e) {
            // The sender is whichever type combo changed. Setting SelectedFindObjectType writes
            // both combos, so one programmatic change can raise this event more than once.
            OnFindObjectType_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Triggered when the find object type drop down selection is changed
        /// </summary>
        private void cbxFindObjectType2_SelectedIndexChanged(object sender, EventArgs e) {
            OnFindObjectType_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Triggered when the selection is changed
        /// </summary>
        private void cbxFindObject1_SelectedIndexChanged(object sender, EventArgs e) {
            // Both object combos forward to one event, just like the type combos.
            OnFindObject_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Triggered when the selection is changed
        /// </summary>
        private void cbxFindObject2_SelectedIndexChanged(object sender, EventArgs e) {
            OnFindObject_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Triggered when the user clicks the column header check box to select / deselect all
        /// </summary>
        private void grdFoundElement2_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e) {
            // The header checkbox state picks the event: checked raises SelectAll_Clicked,
            // unchecked raises UnselectAll_Clicked, and the same args are passed on.
            if (e.IsChecked)
                OnSelectAll_Clicked(sender, e);
            else
                OnUnselectAll_Clicked(sender, e);
        }

        /// <summary>
        /// Triggered when the grid element gets clicked
        /// </summary>
        private void grdFoundElement_CellClick(object sender, GridViewCellEventArgs e)
        {
            try {
                // Only clicks in the Parent hyperlink column navigate. The payload is
                // CurrentFindAndReplace, which reads the grid of the selected tab rather than the
                // sender.
                if (e.Column.Name == COLUMN_PARENT)
                    OnGoToDefinition_Clicked(sender, new ObjectEventArgs(CurrentFindAndReplace));
            } catch(Exception ex) {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Triggered when the OK button is clicked
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {
            // OK and Cancel do not close the form; they report a DialogResult through Quit_Clicked
            // and leave closing to the presenter.
            OnQuit_Clicked(new ObjectEventArgs(DialogResult.OK));
        }

        /// <summary>
        /// Triggered when the cancel button is clicked
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            OnQuit_Clicked(new ObjectEventArgs(DialogResult.Cancel));
        }

        /// <summary>
        /// Triggered when the form is closed
        /// </summary>
        private void FindAndReplace_FormClosing(object sender, FormClosingEventArgs e) {
            //When user clicks the X, we want to raise an event to let the Presenter know before we close
            e.Cancel = true;
            // Abort marks a close via the title bar, as distinct from OK or Cancel.
            OnQuit_Clicked(new ObjectEventArgs(DialogResult.Abort));
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the data model whose entries are displayed in the found element grids.
        /// </summary>
        public FindAndReplaceModel FindAndReplaceData {
            // Returns the last model passed to the setter, or null before the first assignment.
            get { return _findAndReplace; }
            set {
                // It is expected for the presenter to call this setter with a new model whenever the 
                // UI needs to refresh.
                _findAndReplace = value;

                // A new BindingSource on each assignment replaces the previous binding; a null
                // model throws when FindAndReplaceEntries is read.
                BindingSource source = new BindingSource();
                source.DataSource = _findAndReplace.FindAndReplaceEntries;
                grdFoundElement1.DataSource = source;
                // Both grids share one BindingSource, so they show the same entries and ticks in
                // grdFoundElement2's Selected column land on the same entry objects.
                grdFoundElement2.DataSource = source;

            }
        }

        /// <summary>
        /// The row under the cursor in the active tab's grid, or null when there is no current row.
        /// </summary>
        public FindAndReplaceEntryModel CurrentFindAndReplace
        {
            get
            {
                // Find selects grdFoundElement1 and any other type selects grdFoundElement2; the
                // `as` cast gives null for items of another type.
                return (this.FindAndReplaceType == FindAndReplaceType.Find ? grdFoundElement1.GetCurrentDataBoundItem() as FindAndReplaceEntryModel : grdFoundElement2.GetCurrentDataBoundItem() as FindAndReplaceEntryModel);
            }
        }

        public FindAndReplaceType FindAndReplaceType {
            // Casts the tab index directly, so tab order must match the enum: index 0 is the Find
            // tab and index 1 is the Replace tab.
            get { return (FindAndReplaceType)this.tabFindAndReplace.SelectedIndex; }
            set { tabFindAndReplace.SelectedIndex = (int)value; }
        }

        public bool ReplaceEnabled {
            // Reflects whether the Replace tab is currently displayed.
            get { return tabReplace.Displayed; }
            set
            {
                // The window title is switched from resources at the same time as the Replace tab
                // is shown or hidden.
                if (value)
                    this.Text = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFindAndReplaceFindReplace");
                else
                    this.Text = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFindAndReplaceFind");
                tabReplace.Displayed = value; }
        }

        public FindObjectType SelectedFindObjectType {
            get {
                // Reads the combo on the visible tab. The unboxing cast throws if that combo has
                // no SelectedValue.
                if (tabFindAndReplace.SelectedTab == tabFind)
                    return (FindObjectType)this.cbxFindObjectType1.SelectedValue;
                else
                    return (FindObjectType)this.cbxFindObjectType2.SelectedValue;
            }
            set {
                // Writes both combos so switching tabs keeps the same type selected.
                this.cbxFindObjectType1.SelectedValue = value;
                this.cbxFindObjectType2.SelectedValue = value;
            }
        }

        public List<KeyValuePair<string, string>> FindObjects {
            set {
                // One list feeds both object combos; each item shows its Key and yields its Value
                // as SelectedValue.
                this.cbxFindObject1.DataSource = value;
                this.cbxFindObject2.DataSource = value;                
                this.cbxFindObject1.DisplayMember = "Key";
                this.cbxFindObject1.ValueMember = "Value";
                this.cbxFindObject2.DisplayMember = "Key";
                this.cbxFindObject2.ValueMember = "Value";

            }
        }

        public string SelectedFindObject {            
            get {
                // Returns the Value string of the active tab's selection, or null when nothing is
                // selected.
                if (tabFindAndReplace.SelectedTab == tabFind)
                    return this.cbxFindObject1.SelectedValue == null ? null : this.cbxFindObject1.SelectedValue.ToString();
                else
                    return this.cbxFindObject2.SelectedValue == null ? null : this.cbxFindObject2.SelectedValue.ToString();
            }
            set {
                // Sets both combos so the Find and Replace tabs agree.
                this.cbxFindObject1.SelectedValue = value;
                this.cbxFindObject2.SelectedValue = value;
            }
        }

        public List<KeyValuePair<string, string>> ReplaceObjects {
            set {
                // Only the Replace tab has this combo; it uses the same Key/Value convention as
                // FindObjects.
                this.cbxReplaceObject.DataSource = value;
                this.cbxReplaceObject.DisplayMember = "Key";
                this.cbxReplaceObject.ValueMember = "Value";
            }
        }

        public string SelectedReplaceObject{
            // Null when nothing is chosen, otherwise the Value of the selected pair as a string.
            get { return this.cbxReplaceObject.SelectedValue == null ? null : this.cbxReplaceObject.SelectedValue.ToString(); }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Closes the Dialog
        /// </summary>
        public void CloseFindAndReplace()
        {
            // The closing handler must be detached first, otherwise it would cancel this Close and
            // raise Quit_Clicked again.
            this.FormClosing -= FindAndReplace_FormClosing;
            Close();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// This is the method that raises OnFind_Clicked event
        /// </summary>
        protected void OnFind_Clicked(object sender, EventArgs e) {
            // The null check lets clicks that happen before registration, or with no subscriber,
            // do nothing instead of throwing.
            if (Find_Clicked != null)
                Find_Clicked(sender, e);
        }

        /// <summary>
        /// This is the method that raises OnReplace_Clicked event
        /// </summary>
        protected void OnReplace_Clicked(object sender, EventArgs e) {
            // Raised only when the presenter has subscribed.
            if (Replace_Clicked != null)
                Replace_Clicked(sender, e);
        }

        /// <summary>
        /// This is the method that raises the OnFindObjectType_SelectedIndexChanged event
        /// </summary>
        protected void OnFindObjectType_SelectedIndexChanged(object sender, EventArgs e) {
            // Forwards the originating combo as sender.
            if (FindObjectType_SelectedIndexChanged != null)
                FindObjectType_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// This is the method that raises the OnFindObject_SelectedIndexChanged event
        /// </summary>
        protected void OnFindObject_SelectedIndexChanged(object sender, EventArgs e) {
            // Forwards the originating combo as sender.
            if (FindObject_SelectedIndexChanged != null)
                FindObject_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// This is the method that raises SelectAll_Clicked event
        /// </summary>
        protected void OnSelectAll_Clicked(object sender, EventArgs e) {
            // Passes on the grid as sender and the check-all args as plain EventArgs.
            if (SelectAll_Clicked != null)
                SelectAll_Clicked(sender, e);
        }

        /// <summary>
        /// This is the method that raises UnselectAll_Clicked event
        /// </summary>
        protected void OnUnselectAll_Clicked(object sender, EventArgs e) {
            // Same pattern as OnSelectAll_Clicked for the unchecked case.
            if (UnselectAll_Clicked != null)
                UnselectAll_Clicked(sender, e);
        }

        /// <summary>
        /// This is the method that raises OnGoToDefinition_Clicked event
        /// </summary>
        protected void OnGoToDefinition_Clicked(object sender, ObjectEventArgs e)
        {
            // The ObjectEventArgs carries the current entry, which may be null.
            if (GoToDefinition_Clicked != null)
                GoToDefinition_Clicked(sender, e);
        }

        /// <summary>
        /// This is the method that raises the OnQuit_Clicked event
        /// </summary>
        protected void OnQuit_Clicked(ObjectEventArgs e)
        {
            // Unlike the other raisers, the sender is always the form itself, not the clicked
            // control.
            if (Quit_Clicked != null)
                Quit_Clicked(this, e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the form to the correct property values by default.
        /// </summary>
        private void InitializeDisplay() {
            // Starts on the Find tab with the Replace tab hidden; the presenter can turn Replace
            // on later through ReplaceEnabled.
            tabFindAndReplace.SelectedTab = tabFind;
            ReplaceEnabled = false;

            // Builds one (display name, enum value) pair per FindObjectType value, in the order
            // EnumUtil.GetAll returns them.
            List<KeyValuePair<string, FindObjectType>> types = EnumUtil.GetAll<FindObjectType>().Select(entry => 
              new KeyValuePair<string, FindObjectType>(FindObjectTypeUtil.GetDisplayName(entry), entry)).ToList();
            // DisplayMember and ValueMember are set before DataSource so the items show display
            // names and return enum values straight away.
            cbxFindObjectType1.DataBindings.Clear();
            cbxFindObjectType1.DisplayMember = "Key";
            cbxFindObjectType1.ValueMember = "Value";
            cbxFindObjectType1.DataSource = types;
            // The Replace tab's type combo gets the same list instance.
            cbxFindObjectType2.DataBindings.Clear();
            cbxFindObjectType2.DisplayMember = "Key";
            cbxFindObjectType2.ValueMember = "Value";
            cbxFindObjectType2.DataSource = types;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Detaches every handler wired in InitializeComponent and unregisters the presenter;
            // the empty catch lets disposal continue if any step throws.
            if (disposing) {
                try {
                    this.FormClosing -= FindAndReplace_FormClosing;                    
                    btnFind1.Click -= btnFind1_Click;
                    btnFind2.Click -= btnFind2_Click;
                    btnReplace.Click -= btnReplace_Click;
                    btnOk.Click -= btnOk_Click;
                    btnCancel.Click -= btnCancel_Click;
                    cbxFindObjectType1.SelectedIndexChanged -= cbxFindObjectType1_SelectedIndexChanged;
                    cbxFindObjectType2.SelectedIndexChanged -= cbxFindObjectType2_SelectedIndexChanged;
                    cbxFindObject1.SelectedIndexChanged -= cbxFindObject1_SelectedIndexChanged;
                    cbxFindObject2.SelectedIndexChanged -= cbxFindObject2_SelectedIndexChanged;
                    grdFoundElement1.CellClick -= grdFoundElement_CellClick;
                    grdFoundElement2.CheckAll_Clicked -= grdFoundElement2_CheckAll_Clicked;
                    if (_presenter != null)
                        _presenter.UnregisterView();
                } catch { }

                // Releases designer-created components held in the container.
                if (components != null) {
                    components.Dispose();
                }
            }
            // The base class disposal runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewHyperlinkColumn grdColField1Link = new Telerik.WinControls.UI.GridViewHyperlinkColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind1ParentType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind1Element = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind1Position = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn gridViewCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewHyperlinkColumn grdColField2Link = new Telerik.WinControls.UI.GridViewHyperlinkColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind2ParentType = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind2Element = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn grdFind2Position = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindAndReplace));
            this.btnOk = new Almevan.Shared.UI.Button();
            this.cbxFindObject1 = new Almevan.Shared.UI.CxComboBox();
            this.cbxFindObjectType1 = new Almevan.Shared.UI.CxComboBox();
            this.grdFoundElement1 = new Almevan.Shared.UI.CxGridView();
            this.btnFind1 = new Almevan.Shared.UI.Button();
            this.lblFind1 = new System.Windows.Forms.Label();
            this.cbxReplaceObject = new Almevan.Shared.UI.CxComboBox();
            this.cbxFindObject2 = new Almevan.Shared.UI.CxComboBox();
            this.cbxFindObjectType2 = new Almevan.Shared.UI.CxComboBox();
            this.btnReplace = new Almevan.Shared.UI.Button();
            this.lblReplace = new System.Windows.Forms.Label();
            this.grdFoundElement2 = new Almevan.Shared.UI.CxGridView();
            this.btnFind2 = new Almevan.Shared.UI.Button();
            this.lblFind2 = new System.Windows.Forms.Label();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabFindAndReplace = new Almevan.Shared.UI.TabControl();
            this.tabFind = new Almevan.Shared.UI.TabPage();
            this.tabFoundElement1 = new Almevan.Shared.UI.TabControl();
            this.tabFoundElementPage1 = new Almevan.Shared.UI.TabPage();
            this.tabReplace = new Almevan.Shared.UI.TabPage();
            this.tabFoundElement2 = new Almevan.Shared.UI.TabControl();
            this.tabFoundElementPage2 = new Almevan.Shared.UI.TabPage();
            this.tabFindAndReplace.SuspendLayout();
            this.tabFind.SuspendLayout();
            this.tabFoundElement1.SuspendLayout();
            this.tabFoundElementPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement1.MasterTemplate)).BeginInit();
            this.tabReplace.SuspendLayout();
            this.tabFoundElement2.SuspendLayout();
            this.tabFoundElementPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement2.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Dialog;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(512, 390);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbxFindObject1
            // 
            this.cbxFindObject1.AccessibleName = "cbxFindObject1";
            this.cbxFindObject1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxFindObject1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFindObject1.FormattingEnabled = true;
            this.cbxFindObject1.Location = new System.Drawing.Point(171, 15);
            this.cbxFindObject1.Name = "cbxFindObject1";
            this.cbxFindObject1.Size = new System.Drawing.Size(185, 21);
            this.cbxFindObject1.TabIndex = 10;
            this.cbxFindObject1.SelectedIndexChanged += new System.EventHandler(this.cbxFindObject1_SelectedIndexChanged);
            // 
            // cbxFindObjectType1
            // 
            this.cbxFindObjectType1.AccessibleName = "cbxFindObjectType1";
            this.cbxFindObjectType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxFindObjectType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFindObjectType1.FormattingEnabled = true;
            this.cbxFindObjectType1.Location = new System.Drawing.Point(44, 15);
            this.cbxFindObjectType1.Name = "cbxFindObjectType1";
            this.cbxFindObjectType1.Size = new System.Drawing.Size(121, 21);
            this.cbxFindObjectType1.TabIndex = 9;
            this.cbxFindObjectType1.SelectedIndexChanged += new System.EventHandler(this.cbxFindObjectType1_SelectedIndexChanged);
            // 
            // tabFoundElement1
            // 
            this.tabFoundElement1.AccessibleName = "tabFoundElement1";
            this.tabFoundElement1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabFoundElement1.Controls.Add(this.tabFoundElementPage1);
            this.tabFoundElement1.Location = new System.Drawing.Point(0, 58);
            this.tabFoundElement1.Margin = new System.Windows.Forms.Padding(0);
            this.tabFoundElement1.Name = "tabFoundElement1";
            this.tabFoundElement1.SelectedIndex = 0;
            this.tabFoundElement1.SelectedTab = this.tabFoundElementPage1;
            this.tabFoundElement1.Size = new System.Drawing.Size(586, 269);
            this.tabFoundElement1.TabIndex = 8;
            this.tabFoundElement1.Text = "tabControl1";
            // 
            // tabFoundElementPage1
            // 
            this.tabFoundElementPage1.AccessibleName = "tabFoundElementPage1";
            this.tabFoundElementPage1.BackColor = System.Drawing.Color.White;
            this.tabFoundElementPage1.Controls.Add(this.grdFoundElement1);
            this.tabFoundElementPage1.Displayed = true;
            this.tabFoundElementPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFoundElementPage1.ImageIndex = -1;
            this.tabFoundElementPage1.IsHighlighted = false;
            this.tabFoundElementPage1.Location = new System.Drawing.Point(4, 30);
            this.tabFoundElementPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabFoundElementPage1.Name = "tabFoundElementPage1";
            this.tabFoundElementPage1.Size = new System.Drawing.Size(578, 235);
            this.tabFoundElementPage1.TabIndex = 0;
            this.tabFoundElementPage1.Text = "Found element(s)";
            // 
            // grdFoundElement1
            // 
            this.grdFoundElement1.AccessibleName = "grdFoundElement1";
            this.grdFoundElement1.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFoundElement1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFoundElement1.Location = new System.Drawing.Point(0, 0);
            this.grdFoundElement1.Margin = new System.Windows.Forms.Padding(0);
            // 
            // 
            // 
            this.grdFoundElement1.MasterTemplate.AllowAddNewRow = false;
            this.grdFoundElement1.MasterTemplate.AllowCellContextMenu = false;
            this.grdFoundElement1.MasterTemplate.AllowColumnReorder = false;
            this.grdFoundElement1.MasterTemplate.AllowRowResize = false;
            this.grdFoundElement1.MasterTemplate.AutoGenerateColumns = false;
            this.grdFoundElement1.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            grdColField1Link.FieldName = "Parent";
            grdColField1Link.HeaderText = "PARENT";
            grdColField1Link.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdColField1Link.MinWidth = 100;
            grdColField1Link.Name = "Parent";
            grdColField1Link.Width = 250;
            grdFind1ParentType.AllowResize = false;
            grdFind1ParentType.FieldName = "ParentTypeDisplayValue";
            grdFind1ParentType.HeaderText = "PARENT TYPE";
            grdFind1ParentType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind1ParentType.MinWidth = 110;
            grdFind1ParentType.Name = "ParentType";
            grdFind1ParentType.Width = 110;
            grdFind1Element.AllowResize = false;
            grdFind1Element.FieldName = "Element";
            grdFind1Element.HeaderText = "ELEMENT";
            grdFind1Element.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind1Element.MinWidth = 110;
            grdFind1Element.Name = "Element";
            grdFind1Element.Width = 110;
            grdFind1Position.AllowResize = false;
            grdFind1Position.FieldName = "Position";
            grdFind1Position.HeaderText = "POSITION";
            grdFind1Position.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind1Position.MinWidth = 110;
            grdFind1Position.Name = "Position";
            grdFind1Position.Width = 110;
            this.grdFoundElement1.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            grdColField1Link,
            grdFind1ParentType,
            grdFind1Element,
            grdFind1Position});
            this.grdFoundElement1.MasterTemplate.EnableFiltering = true;
            this.grdFoundElement1.MasterTemplate.EnableGrouping = false;
            this.grdFoundElement1.MasterTemplate.ShowFilteringRow = false;
            this.grdFoundElement1.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdFoundElement1.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFoundElement1.Name = "grdFoundElement1";
            this.grdFoundElement1.ReadOnly = true;
            this.grdFoundElement1.ShowHeaderCellButtons = true;
            this.grdFoundElement1.Size = new System.Drawing.Size(578, 235);
            this.grdFoundElement1.TabIndex = 0;
            this.grdFoundElement1.Text = "cxGridView1";
            this.grdFoundElement1.ThemeName = "AlmevanTheme";
            this.grdFoundElement1.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFoundElement_CellClick);
            // 
            // btnFind1
            // 
            this.btnFind1.AccessibleName = "btnFind1";
            this.btnFind1.BackColor = System.Drawing.Color.White;
            this.btnFind1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFind1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnFind1.FlatAppearance.BorderSize = 0;
            this.btnFind1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFind1.ForeColor = System.Drawing.Color.White;
            this.btnFind1.Location = new System.Drawing.Point(362, 13);
            this.btnFind1.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnFind1.Name = "btnFind1";
            this.btnFind1.Size = new System.Drawing.Size(74, 24);
            this.btnFind1.TabIndex = 7;
            this.btnFind1.Text = "Find";
            this.btnFind1.UseVisualStyleBackColor = true;
            this.btnFind1.Click += new System.EventHandler(this.btnFind1_Click);
            // 
            // lblFind1
            // 
            this.lblFind1.AccessibleName = "lblFind1";
            this.lblFind1.AutoSize = true;
            this.lblFind1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFind1.Location = new System.Drawing.Point(8, 18);
            this.lblFind1.Name = "lblFind1";
            this.lblFind1.Size = new System.Drawing.Size(30, 14);
            this.lblFind1.TabIndex = 2;
            this.lblFind1.Text = "Find:";
            // 
            // tabReplace
            // 
            this.tabReplace.AccessibleName = "tabReplace";
            this.tabReplace.BackColor = System.Drawing.Color.White;
            this.tabReplace.Controls.Add(this.cbxReplaceObject);
            this.tabReplace.Controls.Add(this.cbxFindObject2);
            this.tabReplace.Controls.Add(this.cbxFindObjectType2);
            this.tabReplace.Controls.Add(this.btnReplace);
            this.tabReplace.Controls.Add(this.lblReplace);
            this.tabReplace.Controls.Add(this.tabFoundElement2);
            this.tabReplace.Controls.Add(this.btnFind2);
            this.tabReplace.Controls.Add(this.lblFind2);
            this.tabReplace.Displayed = true;
            this.tabReplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabReplace.ImageIndex = -1;
            this.tabReplace.IsHighlighted = false;
            this.tabReplace.Location = new System.Drawing.Point(4, 30);
            this.tabReplace.Name = "tabReplace";
            this.tabReplace.Size = new System.Drawing.Size(586, 327);
            this.tabReplace.TabIndex = 1;
            this.tabReplace.Text = "Replace";
            // 
            // cbxReplaceObject
            // 
            this.cbxReplaceObject.AccessibleName = "cbxReplaceObject";
            this.cbxReplaceObject.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxReplaceObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReplaceObject.FormattingEnabled = true;
            this.cbxReplaceObject.Location = new System.Drawing.Point(87, 296);
            this.cbxReplaceObject.Name = "cbxReplaceObject";
            this.cbxReplaceObject.Size = new System.Drawing.Size(269, 21);
            this.cbxReplaceObject.TabIndex = 15;
            // 
            // cbxFindObject2
            // 
            this.cbxFindObject2.AccessibleName = "cbxFindObject2";
            this.cbxFindObject2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxFindObject2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFindObject2.FormattingEnabled = true;
            this.cbxFindObject2.Location = new System.Drawing.Point(171, 15);
            this.cbxFindObject2.Name = "cbxFindObject2";
            this.cbxFindObject2.Size = new System.Drawing.Size(185, 21);
            this.cbxFindObject2.TabIndex = 14;
            this.cbxFindObject2.SelectedIndexChanged += new System.EventHandler(this.cbxFindObject2_SelectedIndexChanged);
            // 
            // cbxFindObjectType2
            // 
            this.cbxFindObjectType2.AccessibleName = "cbxFindObjectType2";
            this.cbxFindObjectType2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxFindObjectType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFindObjectType2.FormattingEnabled = true;
            this.cbxFindObjectType2.Location = new System.Drawing.Point(44, 15);
            this.cbxFindObjectType2.Name = "cbxFindObjectType2";
            this.cbxFindObjectType2.Size = new System.Drawing.Size(121, 21);
            this.cbxFindObjectType2.TabIndex = 13;
            this.cbxFindObjectType2.SelectedIndexChanged += new System.EventHandler(this.cbxFindObjectType2_SelectedIndexChanged);
            // 
            // btnReplace
            // 
            this.btnReplace.AccessibleName = "btnReplace";
            this.btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReplace.BackColor = System.Drawing.Color.White;
            this.btnReplace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReplace.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnReplace.FlatAppearance.BorderSize = 0;
            this.btnReplace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReplace.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReplace.ForeColor = System.Drawing.Color.White;
            this.btnReplace.Location = new System.Drawing.Point(362, 295);
            this.btnReplace.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(74, 24);
            this.btnReplace.TabIndex = 12;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // lblReplace
            // 
            this.lblReplace.AccessibleName = "lblReplace";
            this.lblReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplace.AutoSize = true;
            this.lblReplace.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReplace.Location = new System.Drawing.Point(8, 300);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Size = new System.Drawing.Size(73, 14);
            this.lblReplace.TabIndex = 10;
            this.lblReplace.Text = "Replace with:";
            // 
            // tabFoundElement2
            // 
            this.tabFoundElement2.AccessibleName = "tabFoundElement2";
            this.tabFoundElement2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabFoundElement2.Controls.Add(this.tabFoundElementPage2);
            this.tabFoundElement2.Location = new System.Drawing.Point(0, 58);
            this.tabFoundElement2.Margin = new System.Windows.Forms.Padding(0);
            this.tabFoundElement2.Name = "tabFoundElement2";
            this.tabFoundElement2.SelectedIndex = 0;
            this.tabFoundElement2.SelectedTab = this.tabFoundElementPage2;
            this.tabFoundElement2.Size = new System.Drawing.Size(586, 229);
            this.tabFoundElement2.TabIndex = 9;
            this.tabFoundElement2.Text = "tabControl1";
            // 
            // tabFoundElementPage2
            // 
            this.tabFoundElementPage2.AccessibleName = "tabFoundElementPage2";
            this.tabFoundElementPage2.BackColor = System.Drawing.Color.White;
            this.tabFoundElementPage2.Controls.Add(this.grdFoundElement2);
            this.tabFoundElementPage2.Displayed = true;
            this.tabFoundElementPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFoundElementPage2.ImageIndex = -1;
            this.tabFoundElementPage2.IsHighlighted = false;
            this.tabFoundElementPage2.Location = new System.Drawing.Point(4, 30);
            this.tabFoundElementPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabFoundElementPage2.Name = "tabFoundElementPage2";
            this.tabFoundElementPage2.Size = new System.Drawing.Size(578, 195);
            this.tabFoundElementPage2.TabIndex = 0;
            this.tabFoundElementPage2.Text = "Found element(s)";
            // 
            // grdFoundElement2
            // 
            this.grdFoundElement2.AccessibleName = "grdFoundElement2";
            this.grdFoundElement2.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFoundElement2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFoundElement2.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdFoundElement2.MasterTemplate.AllowAddNewRow = false;
            this.grdFoundElement2.MasterTemplate.AllowCellContextMenu = false;
            this.grdFoundElement2.MasterTemplate.AllowColumnReorder = false;
            this.grdFoundElement2.MasterTemplate.AllowRowResize = false;
            this.grdFoundElement2.MasterTemplate.AutoGenerateColumns = false;
            this.grdFoundElement2.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn1.AllowFiltering = false;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.AllowSort = false;
            gridViewCheckBoxColumn1.FieldName = "Selected";
            gridViewCheckBoxColumn1.HeaderText = "";
            gridViewCheckBoxColumn1.MaxWidth = 33;
            gridViewCheckBoxColumn1.MinWidth = 33;
            gridViewCheckBoxColumn1.Name = "Selected";
            gridViewCheckBoxColumn1.Width = 33;
            grdColField2Link.FieldName = "Parent";
            grdColField2Link.HeaderText = "PARENT";
            grdColField2Link.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdColField2Link.MinWidth = 100;
            grdColField2Link.Name = "Parent";
            grdColField2Link.Width = 218;
            grdFind2ParentType.AllowResize = false;
            grdFind2ParentType.FieldName = "ParentTypeDisplayValue";
            grdFind2ParentType.HeaderText = "PARENT TYPE";
            grdFind2ParentType.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind2ParentType.MinWidth = 110;
            grdFind2ParentType.Name = "ParentType";
            grdFind2ParentType.ReadOnly = true;
            grdFind2ParentType.Width = 110;
            grdFind2Element.AllowResize = false;
            grdFind2Element.FieldName = "Element";
            grdFind2Element.HeaderText = "ELEMENT";
            grdFind2Element.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind2Element.MinWidth = 110;
            grdFind2Element.Name = "Element";
            grdFind2Element.ReadOnly = true;
            grdFind2Element.Width = 110;
            grdFind2Position.AllowResize = false;
            grdFind2Position.FieldName = "Position";
            grdFind2Position.HeaderText = "POSITION";
            grdFind2Position.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            grdFind2Position.MinWidth = 110;
            grdFind2Position.Name = "Position";
            grdFind2Position.ReadOnly = true;
            grdFind2Position.Width = 110;
            this.grdFoundElement2.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewCheckBoxColumn1,
            grdColField2Link,
            grdFind2ParentType,
            grdFind2Element,
            grdFind2Position});
            this.grdFoundElement2.MasterTemplate.EnableFiltering = true;
            this.grdFoundElement2.MasterTemplate.EnableGrouping = false;
            this.grdFoundElement2.MasterTemplate.ShowFilteringRow = false;
            this.grdFoundElement2.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdFoundElement2.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFoundElement2.Name = "grdFoundElement2";
            this.grdFoundElement2.ShowHeaderCellButtons = true;
            this.grdFoundElement2.Size = new System.Drawing.Size(578, 195);
            this.grdFoundElement2.TabIndex = 0;
            this.grdFoundElement2.Text = "cxGridView1";
            this.grdFoundElement2.ThemeName = "AlmevanTheme";
            this.grdFoundElement2.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdFoundElement2_CheckAll_Clicked);
            this.grdFoundElement2.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFoundElement_CellClick);
            // 
            // btnFind2
            // 
            this.btnFind2.AccessibleName = "btnFind2";
            this.btnFind2.BackColor = System.Drawing.Color.White;
            this.btnFind2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFind2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnFind2.FlatAppearance.BorderSize = 0;
            this.btnFind2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFind2.ForeColor = System.Drawing.Color.White;
            this.btnFind2.Location = new System.Drawing.Point(362, 13);
            this.btnFind2.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnFind2.Name = "btnFind2";
            this.btnFind2.Size = new System.Drawing.Size(74, 24);
            this.btnFind2.TabIndex = 2;
            this.btnFind2.Text = "Find";
            this.btnFind2.UseVisualStyleBackColor = true;
            this.btnFind2.Click += new System.EventHandler(this.btnFind2_Click);
            // 
            // lblFind2
            // 
            this.lblFind2.AccessibleName = "lblFind2";
            this.lblFind2.AutoSize = true;
            this.lblFind2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFind2.Location = new System.Drawing.Point(8, 18);
            this.lblFind2.Name = "lblFind2";
            this.lblFind2.Size = new System.Drawing.Size(30, 14);
            this.lblFind2.TabIndex = 3;
            this.lblFind2.Text = "Find:";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(432, 390);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabFindAndReplace
            // 
            this.tabFindAndReplace.AccessibleName = "tabFindAndReplace";
            this.tabFindAndReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabFindAndReplace.Controls.Add(this.tabFind);
            this.tabFindAndReplace.Controls.Add(this.tabReplace);
            this.tabFindAndReplace.Location = new System.Drawing.Point(0, 20);
            this.tabFindAndReplace.Margin = new System.Windows.Forms.Padding(0);
            this.tabFindAndReplace.Name = "tabFindAndReplace";
            this.tabFindAndReplace.SelectedIndex = 0;
            this.tabFindAndReplace.SelectedTab = this.tabFind;
            this.tabFindAndReplace.Size = new System.Drawing.Size(594, 361);
            this.tabFindAndReplace.TabIndex = 1;
            this.tabFindAndReplace.Text = "tabControl1";
            // 
            // tabFind
            // 
            this.tabFind.AccessibleName = "tabFind";
            this.tabFind.BackColor = System.Drawing.Color.White;
            this.tabFind.Controls.Add(this.cbxFindObject1);
            this.tabFind.Controls.Add(this.cbxFindObjectType1);
            this.tabFind.Controls.Add(this.tabFoundElement1);
            this.tabFind.Controls.Add(this.btnFind1);
            this.tabFind.Controls.Add(this.lblFind1);
            this.tabFind.Displayed = true;
            this.tabFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFind.ImageIndex = -1;
            this.tabFind.IsHighlighted = false;
            this.tabFind.Location = new System.Drawing.Point(4, 30);
            this.tabFind.Name = "tabFind";
            this.tabFind.Size = new System.Drawing.Size(586, 327);
            this.tabFind.TabIndex = 0;
            this.tabFind.Text = "Find";
            // 
            // FindAndReplace
            // 
            this.AccessibleName = "FindAndReplace";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 422);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabFindAndReplace);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindAndReplace";
            this.Text = "Find & Replace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindAndReplace_FormClosing);
            this.tabFindAndReplace.ResumeLayout(false);
            this.tabFind.ResumeLayout(false);
            this.tabFind.PerformLayout();
            this.tabFoundElement1.ResumeLayout(false);
            this.tabFoundElementPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement1)).EndInit();
            this.tabReplace.ResumeLayout(false);
            this.tabReplace.PerformLayout();
            this.tabFoundElement2.ResumeLayout(false);
            this.tabFoundElementPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement2.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFoundElement2)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer container for components; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.TabControl tabFindAndReplace;
        private Almevan.Shared.UI.TabPage tabFind;
        private System.Windows.Forms.Label lblFind1;
        /// <summary>
        /// Hidden or shown through its Displayed flag by ReplaceEnabled.
        /// </summary>
        private Almevan.Shared.UI.TabPage tabReplace;
        private System.Windows.Forms.Label lblFind2;
        private Almevan.Shared.UI.TabControl tabFoundElement1;
        private Almevan.Shared.UI.Button btnFind1;
        private Almevan.Shared.UI.Button btnFind2;
        private Almevan.Shared.UI.TabPage tabFoundElementPage1;
        private Almevan.Shared.UI.TabControl tabFoundElement2;
        private Almevan.Shared.UI.TabPage tabFoundElementPage2;
        private Almevan.Shared.UI.Button btnReplace;
        private System.Windows.Forms.Label lblReplace;
        private Almevan.Shared.UI.Button btnCancel;
        /// <summary>
        /// The Find tab's read-only results grid; it shares its BindingSource with
        /// grdFoundElement2.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdFoundElement1;
        /// <summary>
        /// The Replace tab's grid, which adds the Selected checkbox column and header check-all.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdFoundElement2;
        /// <summary>
        /// Each of the four find combos has a twin on the other tab, kept in sync by the property
        /// setters.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox cbxFindObject1;
        private Almevan.Shared.UI.CxComboBox cbxFindObjectType1;
        private Almevan.Shared.UI.CxComboBox cbxFindObject2;
        private Almevan.Shared.UI.CxComboBox cbxFindObjectType2;
        private Almevan.Shared.UI.CxComboBox cbxReplaceObject;
        #endregion
        #endregion
    }
}
