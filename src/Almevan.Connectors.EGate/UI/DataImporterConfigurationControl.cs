/*
 * Shows a WinForms view where the user picks a publisher message entry from a grid, a start and
 * end date, and an archived-only flag, and passes changes on to a presenter. The constructor
 * builds the child controls and then registers the view with the presenter, along with a resource
 * manager. The date pickers and check boxes are two-way bound to whichever
 * DataImporterConfigurationModel is assigned. Each assignment rebinds them and moves the
 * PropertyChanged subscription to the new model. Model property changes and grid row selection
 * changes are raised again through the control's two public events, and Dispose undoes all of
 * these links.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.EGate.UI;
using Almevan.Connectors.EGate.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI
{
    /// <summary>
    /// Control used to select which configurations and time the importer will get the messages from.
    /// </summary>
    public class DataImporterConfigurationControl : BaseControl, IDataImporterConfigurationControlView
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor and used in Dispose to unregister the view.
        /// </summary>
        private DataImporterConfigurationControlPresenter _presenter = null;
        /// <summary>
        /// While a model is held here, this control is subscribed to its PropertyChanged.
        /// </summary>
        private DataImporterConfigurationModel _dataImporterConfiguration = null;
        /// <summary>
        /// Held only for the getter; the grid itself is bound to this model's Entries collection.
        /// </summary>
        private PublisherMessageModel _publisherMessages = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker datEndDate;
        private System.Windows.Forms.DateTimePicker datStartDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblTitle;
        private Almevan.Shared.UI.TabControl tabPublisherMessage;
        private Almevan.Shared.UI.TabPage tabPublisherMessagePage;
        private Almevan.Shared.UI.CxGridView grdPublisherMessages;
        /// <summary>
        /// Bound to LiveMessagesOnly like the other inputs, but created with Visible set to false.
        /// </summary>
        private System.Windows.Forms.CheckBox chkLiveMessagesOnly;
        private System.Windows.Forms.CheckBox chkArchivedMessagesOnly;
        private System.Windows.Forms.TableLayoutPanel panDate;

        #endregion /Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DataImporterConfigurationControl(DataImporterConfigurationControlPresenter presenter)
        {
            // Set the presenter
            _presenter = presenter;

            // Initialize the Visual Controls
            InitializeComponent();

            // Register the view in the presenter
            _presenter.RegisterView(this as IDataImporterConfigurationControlView, Resources.Resource.ResourceManager);
        }

        #endregion /Constructors

        #region Events

        /// <summary>
        /// Raised with the model as sender, including for changes that the control bindings write
        /// back to the model.
        /// </summary>
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;

        /// <summary>
        /// Raised with the grid as sender and its RowSelectionChangedEventArgs passed on as e.
        /// </summary>
        public event EventHandler<EventArgs> PublisherMessage_SelectionChanged;

        #endregion /Events

        #region Event Listeners

        private void DataImporterConfigurationModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnDataImporterConfiguration_PropertyChanged(sender, e);
        }

        private void grdPublisherMessages_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnPublisherMessage_SelectionChanged(sender, e);
        }

        #endregion /Event Listeners

        #region Properties

        /// <summary>
        /// Getter/Setter for DataImporterConfiguration
        /// </summary>
        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get
            {
                return _dataImporterConfiguration;
            }
            set
            {
                // The handler is detached from the old model first, so a model that is replaced
                // can no longer raise this control's event.
                if (_dataImporterConfiguration != null)
                    _dataImporterConfiguration.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);

                _dataImporterConfiguration = value;

                // Rebinding happens before subscribing; when value is null, the controls are left
                // with no bindings.
                ResetAllBinding();

                if (_dataImporterConfiguration != null)
                    _dataImporterConfiguration.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);
            }
        }

        /// <summary>
        /// Getter/Setter for PublisherMessages
        /// </summary>
        public PublisherMessageModel PublisherMessages
        {
            get
            {
                return _publisherMessages;
            }
            set
            {
                _publisherMessages = value;

                // value must not be null because its Entries property is read. Each assignment
                // wraps Entries in a new BindingSource that replaces the grid's data source.
                grdPublisherMessages.DataSource = new BindingSource() { DataSource = value.Entries };
            }
        }

        /// <summary>
        /// Getter/Setter for SelectedPublisherMessage
        /// </summary>
        public PublisherMessageEntryModel SelectedPublisherMessage
        {
            get
            {
                // Returns null when the grid has no current item or the item is not a
                // PublisherMessageEntryModel.
                return grdPublisherMessages.GetCurrentDataBoundItem() as PublisherMessageEntryModel;
            }
            set
            {
                grdPublisherMessages.SetCurrentDataboundItem(value);
            }
        }

        #endregion /Properties

        #region Event Methods

        protected void OnDataImporterConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // With no subscribers the delegate is null, so it is only invoked after this check.
            if (DataImporterConfiguration_PropertyChanged != null)
            {
                DataImporterConfiguration_PropertyChanged(sender, e);
            }
        }

        protected void OnPublisherMessage_SelectionChanged(object sender, EventArgs e)
        {
            // Same null guard as the configuration event; it is reached from the grid's
            // RowSelectionChanged handler.
            if (PublisherMessage_SelectionChanged != null)
            {
                PublisherMessage_SelectionChanged(sender, e);
            }
        }

        #endregion /Event Methods

        #region Private Methods
        /// <summary>
        /// This methods clear the binding from all fields
        /// </summary>
        private void ClearAllBinding()
        {
            datStartDate.DataBindings.Clear();
            datEndDate.DataBindings.Clear();
            chkArchivedMessagesOnly.DataBindings.Clear();
            chkLiveMessagesOnly.DataBindings.Clear();
        }

        /// <summary>
        /// Re-Initializes the DataBindings.
        /// Should be called only within a begin & end data update.
        /// </summary>
        private void ResetAllBinding()
        {
            // Clearing first keeps each control to a single binding, because WinForms throws when
            // a second binding targets the same control property.
            ClearAllBinding();

            if (DataImporterConfiguration != null)
            {
                // OnPropertyChanged writes every picker or check box change straight into the
                // model instead of waiting for validation. The model's PropertyChanged, and so
                // this control's event, therefore fires while the user is still editing.
                datStartDate.DataBindings.Add("Value", DataImporterConfiguration, "StartDate", false, DataSourceUpdateMode.OnPropertyChanged);
                datEndDate.DataBindings.Add("Value", DataImporterConfiguration, "EndDate", false, DataSourceUpdateMode.OnPropertyChanged);
                chkArchivedMessagesOnly.DataBindings.Add("Checked", DataImporterConfiguration, "ArchivedMessagesOnly", false, DataSourceUpdateMode.OnPropertyChanged);
                chkLiveMessagesOnly.DataBindings.Add("Checked", DataImporterConfiguration, "LiveMessagesOnly", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion /Private Methods

        #region BaseControl Members

        /// <summary>
        /// Control dispose method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Release the managed resources.
                if (disposing)
                {
                    // The inner catch lets components be disposed even if unhooking the grid,
                    // bindings, presenter or model throws.
                    try
                    {

                        // Removes the grid subscription that InitializeComponent added.
                        grdPublisherMessages.RowSelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(grdPublisherMessages_RowSelectionChanged);
                        ClearAllBinding();

                        if (_presenter != null)
                        {
                            _presenter.UnregisterView();
                        }

                        // Mirrors the detach in the DataImporterConfiguration setter for the model
                        // that is held last.
                        if (_dataImporterConfiguration != null)
                            _dataImporterConfiguration.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(DataImporterConfigurationModel_PropertyChanged);
                    }
                    catch { }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // Runs for both disposing values, and any exception it throws is swallowed by the
                // outer catch.
                base.Dispose(disposing);
            }
            catch { }
        }

        #endregion /BaseControl Members

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gvPublisherMessageIqLogicalName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gvPublisherMessagePublisherLogicalName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gvPublisherMessageMessageLogicalName = new Telerik.WinControls.UI.GridViewTextBoxColumn();

            this.datEndDate = new System.Windows.Forms.DateTimePicker();
            this.datStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabPublisherMessage = new Almevan.Shared.UI.TabControl();
            this.tabPublisherMessagePage = new Almevan.Shared.UI.TabPage();
            this.grdPublisherMessages = new Almevan.Shared.UI.CxGridView();
            this.chkLiveMessagesOnly = new System.Windows.Forms.CheckBox();
            this.chkArchivedMessagesOnly = new System.Windows.Forms.CheckBox();
            this.panDate = new System.Windows.Forms.TableLayoutPanel();
            this.tabPublisherMessage.SuspendLayout();
            this.tabPublisherMessagePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPublisherMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPublisherMessages.MasterTemplate)).BeginInit();
            this.panDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // datEndDate
            // 
            this.datEndDate.AccessibleName = "datEndDate";
            this.datEndDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datEndDate.Location = new System.Drawing.Point(235, 16);
            this.datEndDate.Margin = new System.Windows.Forms.Padding(0);
            this.datEndDate.Name = "datEndDate";
            this.datEndDate.Size = new System.Drawing.Size(235, 20);
            this.datEndDate.TabIndex = 0;
            // 
            // datStartDate
            // 
            this.datStartDate.AccessibleName = "datStartDate";
            this.datStartDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datStartDate.Location = new System.Drawing.Point(0, 16);
            this.datStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.datStartDate.Name = "datStartDate";
            this.datStartDate.Size = new System.Drawing.Size(232, 20);
            this.datStartDate.TabIndex = 1;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AccessibleName = "lblStartDate";
            this.lblStartDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(0, 0);
            this.lblStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(165, 13);
            this.lblStartDate.TabIndex = 2;
            this.lblStartDate.Text = "Get messages received between:";
            // 
            // lblEndDate
            // 
            this.lblEndDate.AccessibleName = "lblEndDate";
            this.lblEndDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(235, 0);
            this.lblEndDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(28, 13);
            this.lblEndDate.TabIndex = 3;
            this.lblEndDate.Text = "and:";
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleName = "lblTitle";
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(475, 15);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Select from which Configuration you want to import messages.";
            // 
            // tabPublisherMessage
            // 
            this.tabPublisherMessage.AccessibleName = "tabPublisherMessage";
            this.tabPublisherMessage.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tabPublisherMessage.Controls.Add(this.tabPublisherMessagePage);
            this.tabPublisherMessage.Location = new System.Drawing.Point(6, 15);
            this.tabPublisherMessage.Margin = new System.Windows.Forms.Padding(0);
            this.tabPublisherMessage.Name = "tabPublisherMessage";
            this.tabPublisherMessage.SelectedIndex = 0;
            this.tabPublisherMessage.SelectedTab = this.tabPublisherMessagePage;
            this.tabPublisherMessage.Size = new System.Drawing.Size(470, 203);
            this.tabPublisherMessage.TabIndex = 5;
            this.tabPublisherMessage.Text = "tabControl1";
            // 
            // tabPublisherMessagePage
            // 
            this.tabPublisherMessagePage.AccessibleName = "tabPublisherMessagePage";
            this.tabPublisherMessagePage.BackColor = System.Drawing.Color.White;
            this.tabPublisherMessagePage.Controls.Add(this.grdPublisherMessages);
            this.tabPublisherMessagePage.Displayed = true;
            this.tabPublisherMessagePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPublisherMessagePage.ImageIndex = -1;
            this.tabPublisherMessagePage.IsHighlighted = false;
            this.tabPublisherMessagePage.Location = new System.Drawing.Point(4, 30);
            this.tabPublisherMessagePage.Name = "tabPublisherMessagePage";
            this.tabPublisherMessagePage.Size = new System.Drawing.Size(462, 169);
            this.tabPublisherMessagePage.TabIndex = 0;
            this.tabPublisherMessagePage.Text = "Configurations";
            // 
            // grdPublisherMessages
            // 
            this.grdPublisherMessages.AccessibleName = "grdPublisherMessages";
            this.grdPublisherMessages.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdPublisherMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPublisherMessages.Location = new System.Drawing.Point(0, 0);
            this.grdPublisherMessages.MasterTemplate.AllowAddNewRow = false;
            this.grdPublisherMessages.MasterTemplate.AllowCellContextMenu = false;
            this.grdPublisherMessages.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdPublisherMessages.MasterTemplate.AllowRowResize = false;
            this.grdPublisherMessages.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gvPublisherMessageIqLogicalName.FieldName = "IQLogicalName";
            gvPublisherMessageIqLogicalName.HeaderText = "IQUEUE";
            gvPublisherMessageIqLogicalName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gvPublisherMessageIqLogicalName.MinWidth = 120;
            gvPublisherMessageIqLogicalName.Name = "IQLogicalName";
            gvPublisherMessageIqLogicalName.Width = 154;
            gvPublisherMessagePublisherLogicalName.FieldName = "PublisherLogicalName";
            gvPublisherMessagePublisherLogicalName.HeaderText = "PUBLISHER";
            gvPublisherMessagePublisherLogicalName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gvPublisherMessagePublisherLogicalName.MinWidth = 120;
            gvPublisherMessagePublisherLogicalName.Name = "PublisherLogicalName";
            gvPublisherMessagePublisherLogicalName.Width = 154;
            gvPublisherMessageMessageLogicalName.FieldName = "MessageLogicalName";
            gvPublisherMessageMessageLogicalName.HeaderText = "EVENT TYPE";
            gvPublisherMessageMessageLogicalName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gvPublisherMessageMessageLogicalName.MinWidth = 120;
            gvPublisherMessageMessageLogicalName.Name = "MessageLogicalName";
            gvPublisherMessageMessageLogicalName.Width = 155;
            this.grdPublisherMessages.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {gvPublisherMessageIqLogicalName, gvPublisherMessagePublisherLogicalName, gvPublisherMessageMessageLogicalName});
            this.grdPublisherMessages.MasterTemplate.EnableFiltering = true;
            this.grdPublisherMessages.MasterTemplate.EnableGrouping = false;
            this.grdPublisherMessages.MasterTemplate.ShowFilteringRow = false;
            this.grdPublisherMessages.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdPublisherMessages.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdPublisherMessages.Name = "grdPublisherMessages";
            this.grdPublisherMessages.ReadOnly = true;
            this.grdPublisherMessages.ShowHeaderCellButtons = true;
            this.grdPublisherMessages.Size = new System.Drawing.Size(462, 169);
            this.grdPublisherMessages.TabIndex = 6;
            this.grdPublisherMessages.Text = "cxGridView1";
            this.grdPublisherMessages.ThemeName = "AlmevanTheme";
            this.grdPublisherMessages.RowSelectionChanged += new EventHandler<RowSelectionChangedEventArgs>(grdPublisherMessages_RowSelectionChanged);
            // 
            // chkLiveMessagesOnly
            // 
            this.chkLiveMessagesOnly.AccessibleName = "chkLiveMessagesOnly";
            this.chkLiveMessagesOnly.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkLiveMessagesOnly.AutoSize = true;
            this.chkLiveMessagesOnly.Location = new System.Drawing.Point(6, 287);
            this.chkLiveMessagesOnly.Name = "chkLiveMessagesOnly";
            this.chkLiveMessagesOnly.Size = new System.Drawing.Size(118, 17);
            this.chkLiveMessagesOnly.TabIndex = 6;
            this.chkLiveMessagesOnly.Text = "Live messages only";
            this.chkLiveMessagesOnly.UseVisualStyleBackColor = true;
            this.chkLiveMessagesOnly.Visible = false;
            // 
            // chkArchivedMessagesOnly
            // 
            this.chkArchivedMessagesOnly.AccessibleName = "chkArchivedMessagesOnly";
            this.chkArchivedMessagesOnly.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkArchivedMessagesOnly.AutoSize = true;
            this.chkArchivedMessagesOnly.Location = new System.Drawing.Point(6, 266);
            this.chkArchivedMessagesOnly.Name = "chkArchivedMessagesOnly";
            this.chkArchivedMessagesOnly.Size = new System.Drawing.Size(140, 17);
            this.chkArchivedMessagesOnly.TabIndex = 7;
            this.chkArchivedMessagesOnly.Text = "Archived messages only";
            this.chkArchivedMessagesOnly.UseVisualStyleBackColor = true;
            // 
            // panDate
            // 
            this.panDate.AccessibleName = "panDate";
            this.panDate.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panDate.ColumnCount = 2;
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.Controls.Add(this.datEndDate, 1, 1);
            this.panDate.Controls.Add(this.datStartDate, 0, 1);
            this.panDate.Controls.Add(this.lblStartDate, 0, 0);
            this.panDate.Controls.Add(this.lblEndDate, 1, 0);
            this.panDate.Location = new System.Drawing.Point(6, 224);
            this.panDate.Name = "panDate";
            this.panDate.RowCount = 2;
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.Size = new System.Drawing.Size(470, 36);
            this.panDate.TabIndex = 8;
            // 
            // DataImporterConfigurationControl
            // 
            this.AccessibleName = "DataImporterConfigurationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panDate);
            this.Controls.Add(this.chkArchivedMessagesOnly);
            this.Controls.Add(this.chkLiveMessagesOnly);
            this.Controls.Add(this.tabPublisherMessage);
            this.Controls.Add(this.lblTitle);
            this.Name = "DataImporterConfigurationControl";
            this.Size = new System.Drawing.Size(481, 307);
            this.tabPublisherMessage.ResumeLayout(false);
            this.tabPublisherMessagePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPublisherMessages.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPublisherMessages)).EndInit();
            this.panDate.ResumeLayout(false);
            this.panDate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion /Windows Form Designer generated code
    }
}
