/*
 * Shows a WinForms control for choosing a table and setting how values are drawn from it: randomly
 * or in sequence, within an optional min and max, with optional blanks, and with a sequence either
 * started fresh or continued. The presenter given to the constructor registers itself with the
 * control. The control passes link and button clicks and model changes back to it as events.
 * Assigning GeneratorSettings rebuilds every data binding against the new model and subscribes to
 * its PropertyChanged. Assigning Tables fills the combo box with name and id pairs, and the
 * combo's SelectedValue is bound to the model's TableId. Dispose undoes all of these hooks.
 */
namespace Almevan.Shared.UI
{
    using Almevan.Shared.Table;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.UI.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Serves as the view side of its presenter. It holds no generation logic and only moves values
    /// between the controls and a GeneratorSettingsTableModel through bindings, events and the
    /// combo box.
    /// </summary>
    public class GeneratorSettingsTableControl : BaseControl, IGeneratorSettingsTableControlView
    {
        #region Variables

        /// <summary>
        /// Set once in the constructor and unregistered from in Dispose.
        /// </summary>
        private GeneratorSettingsTableControlPresenter _presenter;
        /// <summary>
        /// Backing field for GeneratorSettings. It is replaced only in that setter, so the
        /// PropertyChanged subscription always follows the model held here.
        /// </summary>
        private GeneratorSettingsTableModel _generatorSettings;

        /// <summary>
        /// Created in InitializeComponent, where it is passed to btnRefresh. Disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblTable;
        private CxComboBox cbxTable;
        private System.Windows.Forms.Label lblCharacters;
        private System.Windows.Forms.CheckBox chkUseLimitation;
        private System.Windows.Forms.Panel panSequence;
        private System.Windows.Forms.Panel panRandom;
        private System.Windows.Forms.CheckBox chkAllowNulls;
        private System.Windows.Forms.Panel panGeneral;
        private System.Windows.Forms.Label lblAnd;
        private CxValidationTextBox txtLimitationMin;
        private CxValidationTextBox txtLimitationMax;
        private LinkLabel btnEditTable;
        private System.Windows.Forms.Label lblGenerateValue;
        private System.Windows.Forms.RadioButton rdbSequentially;
        private System.Windows.Forms.RadioButton rdbRandomly;
        private System.Windows.Forms.Panel panPreviousValue;
        private LinkLabel btnResetSequence;
        private System.Windows.Forms.Panel panIsSequenceContinue;
        private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
        private System.Windows.Forms.Panel panIsSequenceNew;
        private System.Windows.Forms.RadioButton rdbIsSequenceNew;
        private System.Windows.Forms.Panel panSequentially;
        private System.Windows.Forms.Panel panRandomly;
        private System.Windows.Forms.Panel panTableLibrary;
        private System.Windows.Forms.Label lblFilePath;
        private CommonActionButton btnBrowse;
        private System.Windows.Forms.TextBox txtFilePath;
        private PictureBox btnRefresh;

        #endregion

        #region Events

        /// <summary>
        /// Each of these events is raised by its matching On* method further down. Nothing is
        /// raised when there are no subscribers.
        /// </summary>
        public event EventHandler<EventArgs> EditTable_Clicked;
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> ResetSequence_Clicked;
        public event EventHandler<EventArgs> Browse_Clicked;
        public event EventHandler<EventArgs> Refresh_Clicked;

        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent runs before RegisterView, so every child control exists by the time
        /// the presenter attaches to this view.
        /// </summary>
        public GeneratorSettingsTableControl(GeneratorSettingsTableControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);

            this.txtLimitationMin.KeyDown += textBox_KeyDown;
            this.txtLimitationMax.KeyDown += textBox_KeyDown;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Pressing Enter in either limitation box sends a Tab keystroke, which moves focus to the
        /// next control as Tab would. Other keys are left alone.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SendKeys.Send("{TAB}");
            }
        }
        /// <summary>
        /// Runs for each change on the current model. Bound controls are refreshed first, and only
        /// then is the change forwarded to this control's own subscribers.
        /// </summary>
        private void generatorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(txtFilePath, rdbRandomly, rdbSequentially, btnEditTable, chkUseLimitation, txtLimitationMin, txtLimitationMax, panRandom, chkAllowNulls, panSequence, rdbIsSequenceNew, rdbIsSequenceContinue, panPreviousValue);
            OnGeneratorSettings_PropertyChanged(sender, e);
        }
        /// <summary>
        /// An index of -1 means the combo has no selection, for example after its list is emptied.
        /// TableId is then set to an empty string so the model does not keep an id the combo no
        /// longer shows.
        /// </summary>
        private void cbxTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxTable.SelectedIndex < 0)
            {
                GeneratorSettings.TableId = string.Empty;
            }
        }
        private void btnEditTable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnEditTable_Clicked(sender, e);
        }
        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetSequence_Clicked(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBrowse_Clicked(sender, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh_Click(sender, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter unhooks the old model, stores the new one, rebuilds the bindings and then
        /// subscribes. A null value is allowed: all bindings are cleared, nothing is rebound, and
        /// Enabled keeps its previous value.
        /// </summary>
        public GeneratorSettingsTableModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            set
            {
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
                }

                _generatorSettings = value;
                ResetGeneratorSettingsBindings();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += generatorSettings_PropertyChanged;
                }
            }
        }
        /// <summary>
        /// The getter returns the list kept in the combo's Tag. It returns null when no list was
        /// assigned or null was assigned.
        /// </summary>
        public List<TableMetadata> Tables
        {
            get
            {
                return cbxTable.Tag as List<TableMetadata>;
            }
            set
            {
                // Detached while the data source is swapped, so that intermediate selection
                // changes cannot clear TableId through cbxTable_SelectedIndexChanged.
                cbxTable.SelectedIndexChanged -= cbxTable_SelectedIndexChanged;
                // Removes the TableId binding before DataSource is replaced. It is added back
                // afterwards in ResetTableBindings.
                ClearTableBindings();

                // A null value becomes an empty list, so the combo always gets a data source. A
                // table with LongName "Cities" and Id "t1" becomes the pair ("Cities", "t1"): the
                // combo shows "Cities", and SelectedValue is "t1".
                List<KeyValuePair<string, string>> entries = (value != null) ?
                    (from entry in value
                     select new KeyValuePair<string, string>(entry.LongName, entry.Id)).ToList() :
                     new List<KeyValuePair<string, string>>();

                // The original list is kept in the same order as the entries, which SelectedTable
                // relies on when it indexes by position.
                cbxTable.Tag = value;
                cbxTable.DisplayMember = "Key";
                cbxTable.ValueMember = "Value";
                cbxTable.DataSource = entries;

                // The binding is added back only after the new source is set, so SelectedValue can
                // pick the entry whose id matches the model's TableId.
                ResetTableBindings();
                cbxTable.SelectedIndexChanged += cbxTable_SelectedIndexChanged;
            }
        }
        /// <summary>
        /// Maps the combo's index onto Tables by position. It returns null when nothing is
        /// selected, no list is set, or the index is out of range. For example, index 2 with two
        /// tables gives null.
        /// </summary>
        public TableMetadata SelectedTable
        {
            get
            {
                if (cbxTable.SelectedIndex >= 0 && Tables != null && Tables.Count > cbxTable.SelectedIndex)
                {
                    return Tables[cbxTable.SelectedIndex];
                }

                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the table editor over TopForm with null as the second argument and returns that
        /// editor's presenter.
        /// </summary>
        public TableEditorPresenter ShowTableEditor()
        {
            return NavigationManager.Instance.ShowTableEditor(TopForm, null);
        }
        /// <summary>
        /// Rebuilds every binding against the model already held, without touching the
        /// PropertyChanged subscription.
        /// </summary>
        public void ResetBinding()
        {
            ResetGeneratorSettingsBindings();
        }
        #endregion

        #region IGeneratorSettingsTableControlView Members
        #region Events
        protected void OnEditTable_Clicked(object sender, EventArgs e)
        {
            if (EditTable_Clicked != null)
            {
                EditTable_Clicked(sender, e);
            }
        }
        protected void OnGeneratorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (GeneratorSettings_PropertyChanged != null)
            {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }
        protected void OnResetSequence_Clicked(object sender, EventArgs e)
        {
            if (ResetSequence_Clicked != null)
            {
                ResetSequence_Clicked(sender, e);
            }
        }
        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }
        protected void OnRefresh_Click(object sender, EventArgs e)
        {
            if (Refresh_Clicked != null)
            {
                Refresh_Clicked(sender, e);
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Removes every binding that ResetGeneratorSettingsBindings adds, including the panel
        /// visibility bindings, and drops both validation constraints. The combo's binding is
        /// handled separately by ClearTableBindings.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            txtFilePath.DataBindings.Clear();

            rdbRandomly.DataBindings.Clear();
            rdbSequentially.DataBindings.Clear();
            btnEditTable.DataBindings.Clear();

            chkUseLimitation.DataBindings.Clear();
            txtLimitationMin.DataBindings.Clear();
            txtLimitationMax.DataBindings.Clear();

            panRandom.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();

            panSequence.DataBindings.Clear();
            rdbIsSequenceNew.DataBindings.Clear();
            rdbIsSequenceContinue.DataBindings.Clear();

            panPreviousValue.DataBindings.Clear();
            panIsSequenceNew.DataBindings.Clear();
            panIsSequenceContinue.DataBindings.Clear();

            txtLimitationMin.ValidationConstraint = null;
            txtLimitationMax.ValidationConstraint = null;
        }
        /// <summary>
        /// Clearing comes first because DataBindings.Add throws if the same control property is
        /// already bound. The table binding is rebuilt even when the model is null, in which case
        /// it is only cleared.
        /// </summary>
        private void ResetGeneratorSettingsBindings()
        {
            ClearGeneratorSettingsBindings();
            ResetTableBindings();

            if (GeneratorSettings != null)
            {
                // Bindings with OnPropertyChanged write user edits back to the model. Bindings
                // with Never only display model state, as for the Enabled and Visible bindings
                // below.
                txtFilePath.DataBindings.Add("Text", GeneratorSettings, "DisplayFilePath", false, DataSourceUpdateMode.OnPropertyChanged);

                rdbRandomly.DataBindings.Add("Checked", GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.OnPropertyChanged);
                rdbSequentially.DataBindings.Add("Checked", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.OnPropertyChanged);
                btnEditTable.DataBindings.Add("Enabled", GeneratorSettings, "IsEditTableEnabled", false, DataSourceUpdateMode.Never);

                chkUseLimitation.DataBindings.Add("Checked", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.OnPropertyChanged);
                txtLimitationMin.DataBindings.Add("Enabled", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.Never);
                txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "LimitationMin", false, DataSourceUpdateMode.OnPropertyChanged);
                txtLimitationMax.DataBindings.Add("Enabled", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.Never);
                txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "LimitationMax", false, DataSourceUpdateMode.OnPropertyChanged);

                // Exactly one of panRandom and panSequence is shown, matching IsRandom or
                // IsSequence.
                panRandom.DataBindings.Add("Visible", GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.Never);
                chkAllowNulls.DataBindings.Add("Checked", GeneratorSettings, "AllowNull", false, DataSourceUpdateMode.OnPropertyChanged);

                panSequence.DataBindings.Add("Visible", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.Never);
                rdbIsSequenceNew.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceNew", false, DataSourceUpdateMode.OnPropertyChanged);
                rdbIsSequenceContinue.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.OnPropertyChanged);

                // panPreviousValue has two bindings. IsSequenceContinue controls its Enabled, and
                // SequenceContinueEnabled controls its Visible, together with the two radio-button
                // panels.
                panPreviousValue.DataBindings.Add("Enabled", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.Never);
                panIsSequenceNew.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
                panIsSequenceContinue.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
                panPreviousValue.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);

                // Read once here, not bound. A later change to IsReadOnly only shows after
                // GeneratorSettings is assigned again or ResetBinding is called.
                Enabled = !GeneratorSettings.IsReadOnly;

                // Constraints come from the model at bind time. ClearGeneratorSettingsBindings
                // sets them back to null.
                txtLimitationMin.ValidationConstraint = GeneratorSettings.LimitationMinConstraint;
                txtLimitationMax.ValidationConstraint = GeneratorSettings.LimitationMaxConstraint;
            }
        }
        private void ClearTableBindings()
        {
            cbxTable.DataBindings.Clear();
        }
        /// <summary>
        /// Called both when the table list changes and when the model changes, so the combo is
        /// rebound in either case.
        /// </summary>
        private void ResetTableBindings()
        {
            ClearTableBindings();

            if (GeneratorSettings != null)
            {
                // SelectedValue carries the pair's Value, which is the table Id, so TableId holds
                // an Id and never a display name.
                cbxTable.DataBindings.Add("SelectedValue", GeneratorSettings, "TableId", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Unhooks handlers, bindings, the model subscription and the presenter registration. Any
        /// exception in that block is discarded, so components and the base class are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.txtLimitationMin.KeyDown -= textBox_KeyDown;
                    this.txtLimitationMax.KeyDown -= textBox_KeyDown;

                    // This also removes the handlers that InitializeComponent attached.
                    this.cbxTable.SelectedIndexChanged -= cbxTable_SelectedIndexChanged;
                    this.btnEditTable.LinkClicked -= btnEditTable_LinkClicked;
                    this.btnResetSequence.LinkClicked -= btnResetSequence_LinkClicked;
                    this.btnBrowse.Click -= btnBrowse_Click;
                    this.btnRefresh.Click -= btnRefresh_Click;

                    ClearGeneratorSettingsBindings();
                    ClearTableBindings();
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout. Four panels are docked to the top. Because the last-added panel docks
        /// first, panTableLibrary appears at the top, followed by panGeneral, panRandom and
        /// panSequence, which matches their y positions of 0, 26, 106 and 126.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTable = new System.Windows.Forms.Label();
            this.cbxTable = new Almevan.Shared.UI.CxComboBox();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.chkUseLimitation = new System.Windows.Forms.CheckBox();
            this.panSequence = new System.Windows.Forms.Panel();
            this.panPreviousValue = new System.Windows.Forms.Panel();
            this.btnResetSequence = new LinkLabel();
            this.panIsSequenceContinue = new System.Windows.Forms.Panel();
            this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
            this.panIsSequenceNew = new System.Windows.Forms.Panel();
            this.rdbIsSequenceNew = new System.Windows.Forms.RadioButton();
            this.panRandom = new System.Windows.Forms.Panel();
            this.chkAllowNulls = new System.Windows.Forms.CheckBox();
            this.panGeneral = new System.Windows.Forms.Panel();
            this.panSequentially = new System.Windows.Forms.Panel();
            this.rdbSequentially = new System.Windows.Forms.RadioButton();
            this.panRandomly = new System.Windows.Forms.Panel();
            this.rdbRandomly = new System.Windows.Forms.RadioButton();
            this.lblGenerateValue = new System.Windows.Forms.Label();
            this.btnEditTable = new LinkLabel();
            this.lblAnd = new System.Windows.Forms.Label();
            this.txtLimitationMin = new Almevan.Shared.UI.CxValidationTextBox();
            this.txtLimitationMax = new Almevan.Shared.UI.CxValidationTextBox();
            this.panTableLibrary = new System.Windows.Forms.Panel();
            this.btnRefresh = new PictureBox(this.components);
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.panSequence.SuspendLayout();
            this.panPreviousValue.SuspendLayout();
            this.panIsSequenceContinue.SuspendLayout();
            this.panIsSequenceNew.SuspendLayout();
            this.panRandom.SuspendLayout();
            this.panGeneral.SuspendLayout();
            this.panSequentially.SuspendLayout();
            this.panRandomly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.panTableLibrary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTable
            // 
            this.lblTable.AccessibleName = "lblTable";
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(24, 6);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(37, 13);
            this.lblTable.TabIndex = 27;
            this.lblTable.Text = "Table:";
            // 
            // cbxTable
            // 
            this.cbxTable.AccessibleName = "cbxTable";
            this.cbxTable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTable.FormattingEnabled = true;
            this.cbxTable.Location = new System.Drawing.Point(67, 3);
            this.cbxTable.Name = "cbxTable";
            this.cbxTable.Size = new System.Drawing.Size(212, 21);
            this.cbxTable.TabIndex = 28;
            this.cbxTable.SelectedIndexChanged += new System.EventHandler(this.cbxTable_SelectedIndexChanged);
            // 
            // lblCharacters
            // 
            this.lblCharacters.AccessibleName = "lblCharacters";
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.Location = new System.Drawing.Point(285, 54);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new System.Drawing.Size(57, 13);
            this.lblCharacters.TabIndex = 30;
            this.lblCharacters.Text = "characters";
            // 
            // chkUseLimitation
            // 
            this.chkUseLimitation.AccessibleName = "chkUseLimitation";
            this.chkUseLimitation.AutoSize = true;
            this.chkUseLimitation.Location = new System.Drawing.Point(16, 53);
            this.chkUseLimitation.Name = "chkUseLimitation";
            this.chkUseLimitation.Size = new System.Drawing.Size(152, 17);
            this.chkUseLimitation.TabIndex = 34;
            this.chkUseLimitation.Text = "Restrict to values between";
            this.chkUseLimitation.UseVisualStyleBackColor = true;
            // 
            // panSequence
            // 
            this.panSequence.AccessibleName = "panSequence";
            this.panSequence.AutoSize = true;
            this.panSequence.Controls.Add(this.panPreviousValue);
            this.panSequence.Controls.Add(this.panIsSequenceContinue);
            this.panSequence.Controls.Add(this.panIsSequenceNew);
            this.panSequence.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSequence.Location = new System.Drawing.Point(0, 126);
            this.panSequence.Name = "panSequence";
            this.panSequence.Size = new System.Drawing.Size(355, 62);
            this.panSequence.TabIndex = 42;
            // 
            // panPreviousValue
            // 
            this.panPreviousValue.AccessibleName = "panPreviousValue";
            this.panPreviousValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panPreviousValue.Controls.Add(this.btnResetSequence);
            this.panPreviousValue.Location = new System.Drawing.Point(0, 43);
            this.panPreviousValue.Name = "panPreviousValue";
            this.panPreviousValue.Size = new System.Drawing.Size(355, 16);
            this.panPreviousValue.TabIndex = 37;
            // 
            // btnResetSequence
            // 
            this.btnResetSequence.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnResetSequence.AccessibleName = "btnResetSequence";
            this.btnResetSequence.AutoSize = true;
            this.btnResetSequence.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnResetSequence.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetSequence.LinkArea = new System.Windows.Forms.LinkArea(0, 12);
            this.btnResetSequence.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetSequence.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnResetSequence.Location = new System.Drawing.Point(32, 0);
            this.btnResetSequence.Name = "btnResetSequence";
            this.btnResetSequence.Size = new System.Drawing.Size(60, 13);
            this.btnResetSequence.TabIndex = 3;
            this.btnResetSequence.TabStop = true;
            this.btnResetSequence.Text = "Restart List";
            this.btnResetSequence.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnResetSequence.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetSequence_LinkClicked);
            // 
            // panIsSequenceContinue
            // 
            this.panIsSequenceContinue.AccessibleName = "panIsSequenceContinue";
            this.panIsSequenceContinue.Controls.Add(this.rdbIsSequenceContinue);
            this.panIsSequenceContinue.Location = new System.Drawing.Point(16, 22);
            this.panIsSequenceContinue.Name = "panIsSequenceContinue";
            this.panIsSequenceContinue.Size = new System.Drawing.Size(147, 20);
            this.panIsSequenceContinue.TabIndex = 36;
            // 
            // rdbIsSequenceContinue
            // 
            this.rdbIsSequenceContinue.AccessibleName = "rdbIsSequenceContinue";
            this.rdbIsSequenceContinue.AutoSize = true;
            this.rdbIsSequenceContinue.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbIsSequenceContinue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbIsSequenceContinue.Location = new System.Drawing.Point(0, 0);
            this.rdbIsSequenceContinue.Name = "rdbIsSequenceContinue";
            this.rdbIsSequenceContinue.Size = new System.Drawing.Size(148, 20);
            this.rdbIsSequenceContinue.TabIndex = 0;
            this.rdbIsSequenceContinue.TabStop = true;
            this.rdbIsSequenceContinue.Text = "Continue from previous list";
            this.rdbIsSequenceContinue.UseVisualStyleBackColor = true;
            // 
            // panIsSequenceNew
            // 
            this.panIsSequenceNew.AccessibleName = "panIsSequenceNew";
            this.panIsSequenceNew.Controls.Add(this.rdbIsSequenceNew);
            this.panIsSequenceNew.Location = new System.Drawing.Point(16, 2);
            this.panIsSequenceNew.Name = "panIsSequenceNew";
            this.panIsSequenceNew.Size = new System.Drawing.Size(87, 20);
            this.panIsSequenceNew.TabIndex = 35;
            // 
            // rdbIsSequenceNew
            // 
            this.rdbIsSequenceNew.AccessibleName = "rdbIsSequenceNew";
            this.rdbIsSequenceNew.AutoSize = true;
            this.rdbIsSequenceNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbIsSequenceNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbIsSequenceNew.Location = new System.Drawing.Point(0, 0);
            this.rdbIsSequenceNew.Name = "rdbIsSequenceNew";
            this.rdbIsSequenceNew.Size = new System.Drawing.Size(85, 20);
            this.rdbIsSequenceNew.TabIndex = 0;
            this.rdbIsSequenceNew.TabStop = true;
            this.rdbIsSequenceNew.Text = "Start new list";
            this.rdbIsSequenceNew.UseVisualStyleBackColor = true;
            // 
            // panRandom
            // 
            this.panRandom.AccessibleName = "panRandom";
            this.panRandom.Controls.Add(this.chkAllowNulls);
            this.panRandom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panRandom.Location = new System.Drawing.Point(0, 106);
            this.panRandom.Name = "panRandom";
            this.panRandom.Size = new System.Drawing.Size(355, 20);
            this.panRandom.TabIndex = 41;
            // 
            // chkAllowNulls
            // 
            this.chkAllowNulls.AccessibleName = "chkAllowNulls";
            this.chkAllowNulls.AutoSize = true;
            this.chkAllowNulls.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAllowNulls.Location = new System.Drawing.Point(16, 2);
            this.chkAllowNulls.Name = "chkAllowNulls";
            this.chkAllowNulls.Size = new System.Drawing.Size(133, 17);
            this.chkAllowNulls.TabIndex = 0;
            this.chkAllowNulls.Text = "Include random blanks";
            this.chkAllowNulls.UseVisualStyleBackColor = true;
            // 
            // panGeneral
            // 
            this.panGeneral.AccessibleName = "panGeneral";
            this.panGeneral.Controls.Add(this.panSequentially);
            this.panGeneral.Controls.Add(this.panRandomly);
            this.panGeneral.Controls.Add(this.lblGenerateValue);
            this.panGeneral.Controls.Add(this.btnEditTable);
            this.panGeneral.Controls.Add(this.lblAnd);
            this.panGeneral.Controls.Add(this.chkUseLimitation);
            this.panGeneral.Controls.Add(this.txtLimitationMin);
            this.panGeneral.Controls.Add(this.lblCharacters);
            this.panGeneral.Controls.Add(this.txtLimitationMax);
            this.panGeneral.Controls.Add(this.lblTable);
            this.panGeneral.Controls.Add(this.cbxTable);
            this.panGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.panGeneral.Location = new System.Drawing.Point(0, 26);
            this.panGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.panGeneral.Name = "panGeneral";
            this.panGeneral.Size = new System.Drawing.Size(355, 80);
            this.panGeneral.TabIndex = 40;
            // 
            // panSequentially
            // 
            this.panSequentially.AutoSize = true;
            this.panSequentially.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panSequentially.Controls.Add(this.rdbSequentially);
            this.panSequentially.Location = new System.Drawing.Point(175, 29);
            this.panSequentially.Name = "panSequentially";
            this.panSequentially.Size = new System.Drawing.Size(93, 20);
            this.panSequentially.TabIndex = 47;
            // 
            // rdbSequentially
            // 
            this.rdbSequentially.AccessibleName = "rdbSequentially";
            this.rdbSequentially.AutoSize = true;
            this.rdbSequentially.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbSequentially.Location = new System.Drawing.Point(0, 0);
            this.rdbSequentially.Name = "rdbSequentially";
            this.rdbSequentially.Size = new System.Drawing.Size(90, 17);
            this.rdbSequentially.TabIndex = 0;
            this.rdbSequentially.TabStop = true;
            this.rdbSequentially.Text = "Sequential list";
            this.rdbSequentially.UseVisualStyleBackColor = true;
            // 
            // panRandomly
            // 
            this.panRandomly.AutoSize = true;
            this.panRandomly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panRandomly.Controls.Add(this.rdbRandomly);
            this.panRandomly.Location = new System.Drawing.Point(68, 29);
            this.panRandomly.Name = "panRandomly";
            this.panRandomly.Size = new System.Drawing.Size(102, 20);
            this.panRandomly.TabIndex = 46;
            // 
            // rdbRandomly
            // 
            this.rdbRandomly.AccessibleName = "rdbRandomly";
            this.rdbRandomly.AutoSize = true;
            this.rdbRandomly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbRandomly.Location = new System.Drawing.Point(0, 0);
            this.rdbRandomly.Name = "rdbRandomly";
            this.rdbRandomly.Size = new System.Drawing.Size(99, 17);
            this.rdbRandomly.TabIndex = 0;
            this.rdbRandomly.TabStop = true;
            this.rdbRandomly.Text = "Random values";
            this.rdbRandomly.UseVisualStyleBackColor = true;
            // 
            // lblGenerateValue
            // 
            this.lblGenerateValue.AccessibleName = "lblGenerateValue";
            this.lblGenerateValue.AutoSize = true;
            this.lblGenerateValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGenerateValue.Location = new System.Drawing.Point(10, 31);
            this.lblGenerateValue.Name = "lblGenerateValue";
            this.lblGenerateValue.Size = new System.Drawing.Size(51, 13);
            this.lblGenerateValue.TabIndex = 38;
            this.lblGenerateValue.Text = "Generate";
            // 
            // btnEditTable
            // 
            this.btnEditTable.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnEditTable.AccessibleName = "btnEditTable";
            this.btnEditTable.AutoSize = true;
            this.btnEditTable.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnEditTable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEditTable.LinkArea = new System.Windows.Forms.LinkArea(0, 10);
            this.btnEditTable.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnEditTable.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnEditTable.Location = new System.Drawing.Point(287, 6);
            this.btnEditTable.Name = "btnEditTable";
            this.btnEditTable.Size = new System.Drawing.Size(55, 17);
            this.btnEditTable.TabIndex = 37;
            this.btnEditTable.TabStop = true;
            this.btnEditTable.Text = "Edit Table";
            this.btnEditTable.UseCompatibleTextRendering = true;
            this.btnEditTable.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnEditTable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnEditTable_LinkClicked);
            // 
            // lblAnd
            // 
            this.lblAnd.AccessibleName = "lblAnd";
            this.lblAnd.AutoSize = true;
            this.lblAnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAnd.Location = new System.Drawing.Point(214, 54);
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.Size = new System.Drawing.Size(25, 13);
            this.lblAnd.TabIndex = 3;
            this.lblAnd.Text = "and";
            // 
            // txtLimitationMin
            // 
            this.txtLimitationMin.AccessibleName = "txtLimitationMin";
            this.txtLimitationMin.AutoSize = false;
            this.txtLimitationMin.Location = new System.Drawing.Point(174, 51);
            this.txtLimitationMin.Name = "txtLimitationMin";
            this.txtLimitationMin.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMin.TabIndex = 2;
            this.txtLimitationMin.ThemeName = "AlmevanTheme";
            // 
            // txtLimitationMax
            // 
            this.txtLimitationMax.AccessibleName = "txtLimitationMax";
            this.txtLimitationMax.AutoSize = false;
            this.txtLimitationMax.Location = new System.Drawing.Point(244, 51);
            this.txtLimitationMax.Name = "txtLimitationMax";
            this.txtLimitationMax.Size = new System.Drawing.Size(35, 20);
            this.txtLimitationMax.TabIndex = 4;
            this.txtLimitationMax.ThemeName = "AlmevanTheme";
            // 
            // panTableLibrary
            // 
            this.panTableLibrary.AccessibleName = "panTableLibrary";
            this.panTableLibrary.AutoSize = true;
            this.panTableLibrary.Controls.Add(this.btnRefresh);
            this.panTableLibrary.Controls.Add(this.btnBrowse);
            this.panTableLibrary.Controls.Add(this.txtFilePath);
            this.panTableLibrary.Controls.Add(this.lblFilePath);
            this.panTableLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTableLibrary.Location = new System.Drawing.Point(0, 0);
            this.panTableLibrary.Name = "panTableLibrary";
            this.panTableLibrary.Size = new System.Drawing.Size(355, 26);
            this.panTableLibrary.TabIndex = 43;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleName = "btnRefresh";
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Image = global::Almevan.Shared.UI.Properties.Resources.Refresh;
            this.btnRefresh.Location = new System.Drawing.Point(336, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(16, 16);
            this.btnRefresh.TabIndex = 17;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.ToolTipDuration = 1500;
            this.btnRefresh.ToolTipText = "Reload values";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.BROWSE;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(305, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleName = "txtFilePath";
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(67, 3);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(232, 20);
            this.txtFilePath.TabIndex = 14;
            // 
            // lblFilePath
            // 
            this.lblFilePath.AccessibleName = "lblFilePath";
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(17, 6);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(44, 13);
            this.lblFilePath.TabIndex = 0;
            this.lblFilePath.Text = "Source:";
            // 
            // GeneratorSettingsTableControl
            // 
            this.AccessibleName = "GeneratorSettingsTableControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panSequence);
            this.Controls.Add(this.panRandom);
            this.Controls.Add(this.panGeneral);
            this.Controls.Add(this.panTableLibrary);
            this.MinimumSize = new System.Drawing.Size(355, 92);
            this.Name = "GeneratorSettingsTableControl";
            this.Size = new System.Drawing.Size(355, 191);
            this.panSequence.ResumeLayout(false);
            this.panPreviousValue.ResumeLayout(false);
            this.panPreviousValue.PerformLayout();
            this.panIsSequenceContinue.ResumeLayout(false);
            this.panIsSequenceContinue.PerformLayout();
            this.panIsSequenceNew.ResumeLayout(false);
            this.panIsSequenceNew.PerformLayout();
            this.panRandom.ResumeLayout(false);
            this.panRandom.PerformLayout();
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            this.panSequentially.ResumeLayout(false);
            this.panSequentially.PerformLayout();
            this.panRandomly.ResumeLayout(false);
            this.panRandomly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.panTableLibrary.ResumeLayout(false);
            this.panTableLibrary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region IBaseView Members

        /// <summary>
        /// The explicit IBaseView implementation calls the control's own Show.
        /// </summary>
        void IBaseView.Show()
        {
            Show();
        }

        #endregion
    }
}
