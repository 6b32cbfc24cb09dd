/*
 * A WinForms user control for an import configuration. Two date pickers are bound two-way to the
 * StartDate and EndDate of the configuration model. A read-only, single-column grid lists channel
 * entries by Name. The presenter receives the control as its view once the components are built.
 * Property changes on the configuration model and row selection changes in the grid are re-raised
 * as the control's two events, and the selected entry is read and written through the grid's
 * current data-bound item. Assigning a configuration rebinds the pickers and moves the change
 * subscription. Dispose detaches the grid handler, the bindings, the presenter and the model.
 */
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System;
using System.Windows.Forms;

namespace Almevan.Connectors.Iguana.UI
{
    using Presentation;

    public class DataImporterConfigurationControl :
        BaseControl,
        IDataImporterConfigurationControlView
    {
        #region Attributes

        private DataImporterConfigurationControlPresenter _presenter;
        private DataImporterConfigurationModel _dataImporterConfiguration;
        /// <summary>
        /// Holds the last channel list that was assigned; the grid shows only its Entries.
        /// </summary>
        private ChannelDefinitionModel _channelDefinitions;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker datEndDate;
        private System.Windows.Forms.DateTimePicker datStartDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblTitle;
        private Almevan.Shared.UI.TabControl tabChannel;
        private Almevan.Shared.UI.TabPage tabChannelPage;
        private System.Windows.Forms.TableLayoutPanel panDate;
        private System.Windows.Forms.TableLayoutPanel panConfiguration;
        private Almevan.Shared.UI.CxGridView grdChannel;

        #endregion

        #region Events

        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;
        /// <summary>
        /// Raised with the grid as sender whenever the grid's row selection changes.
        /// </summary>
        public event EventHandler<EventArgs> ChannelDefinition_SelectionChanged;

        #endregion

        #region Protected Methods
        
        protected void OnDataImporterConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only raised when at least one handler is attached.
            if(DataImporterConfiguration_PropertyChanged != null)
                DataImporterConfiguration_PropertyChanged(sender, e);
        }

        protected void OnChannelDefinition_SelectionChanged(object sender, EventArgs e)
        {
            if(ChannelDefinition_SelectionChanged != null)
                ChannelDefinition_SelectionChanged(sender, e);
        }

        #endregion

        #region Private Methods

        private void ClearAllBinding()
        {
            datStartDate.DataBindings.Clear();
            datEndDate.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            // Clearing first leaves each picker with at most one Value binding after repeated
            // assignments.
            ClearAllBinding();

            if (DataImporterConfiguration != null)
            {
                // OnPropertyChanged writes StartDate and EndDate into the model on each picker
                // change, not only when the picker is validated.
                datStartDate.DataBindings.Add("Value", DataImporterConfiguration, "StartDate", false, DataSourceUpdateMode.OnPropertyChanged);
                datEndDate.DataBindings.Add("Value", DataImporterConfiguration, "EndDate", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion

        #region Event Handlers

        private void DataImporterConfigurationModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnDataImporterConfiguration_PropertyChanged(sender, e);
        }

        private void grdChannel_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            // The RowSelectionChangedEventArgs is passed on as plain EventArgs.
            OnChannelDefinition_SelectionChanged(sender, e);
        }

        #endregion

        #region Constructors and Destructors

        public DataImporterConfigurationControl(DataImporterConfigurationControlPresenter presenter)
        {
            _presenter = presenter;
            // The grid and pickers must exist before the presenter can set ChannelDefinitions or
            // DataImporterConfiguration, because both setters touch those controls.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The handler attached in InitializeComponent is removed so the grid no longer
                    // calls into this control after disposal.
                    grdChannel.RowSelectionChanged -= grdChannel_RowSelectionChanged;

                    ClearAllBinding();

                    if (_presenter != null)
                        _presenter.UnregisterView();             //Done here to avoid exception when closing parent Task.

                    if (DataImporterConfiguration != null)
                        DataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;

                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch { }
        }

        #endregion
        #region Properties

        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get { return _dataImporterConfiguration; }
            set
            {
                // The steps run in this order: unsubscribe from the old model, store the new one,
                // rebind, then resubscribe. A repeated assignment still leaves one subscription,
                // and null leaves none.
                if (_dataImporterConfiguration != null)
                    _dataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;

                _dataImporterConfiguration = value;

                ResetAllBinding();

                if (_dataImporterConfiguration != null)
                    _dataImporterConfiguration.PropertyChanged += DataImporterConfigurationModel_PropertyChanged;
            }
        }

        public ChannelDefinitionModel ChannelDefinitions
        {
            get { return _channelDefinitions; }
            set
            {
                // value must be non-null, because its Entries is read at once. Each assignment
                // gives the grid a new BindingSource over that list.
                _channelDefinitions = value;
                grdChannel.DataSource = new BindingSource { DataSource = value.Entries };
            }
        }

        public ChannelDefinitionEntryModel SelectedChannelDefinition
        {
            // The as cast yields null when the grid's current bound item is not a
            // ChannelDefinitionEntryModel.
            get { return grdChannel.GetCurrentDataBoundItem() as ChannelDefinitionEntryModel; }
            // Delegates to the grid, which moves its current row to the given entry.
            set { grdChannel.SetCurrentDataboundItem(value); }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The grid shows only the Name field, read-only, with no headers, grouping, sorting,
        /// filtering, or adding and deleting of rows. Both pickers use the format "yyyy-MM-dd
        /// HH:mm:ss". The date panel splits into two equal columns, with labels in row 0 and
        /// pickers in row 1.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            datEndDate = new System.Windows.Forms.DateTimePicker();
            datStartDate = new System.Windows.Forms.DateTimePicker();
            lblStartDate = new System.Windows.Forms.Label();
            lblEndDate = new System.Windows.Forms.Label();
            lblTitle = new System.Windows.Forms.Label();
            tabChannel = new Almevan.Shared.UI.TabControl();
            tabChannelPage = new Almevan.Shared.UI.TabPage();
            grdChannel = new Almevan.Shared.UI.CxGridView();
            panDate = new System.Windows.Forms.TableLayoutPanel();
            panConfiguration = new System.Windows.Forms.TableLayoutPanel();
            tabChannel.SuspendLayout();
            tabChannelPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdChannel.MasterTemplate)).BeginInit();
            panDate.SuspendLayout();
            panConfiguration.SuspendLayout();
            SuspendLayout();
            // 
            // datEndDate
            // 
            datEndDate.AccessibleName = "datEndDate";
            datEndDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            datEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
            datEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            datEndDate.Location = new System.Drawing.Point(235, 16);
            datEndDate.Margin = new System.Windows.Forms.Padding(0);
            datEndDate.Name = "datEndDate";
            datEndDate.Size = new System.Drawing.Size(235, 20);
            datEndDate.TabIndex = 0;
            // 
            // datStartDate
            // 
            datStartDate.AccessibleName = "datStartDate";
            datStartDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            datStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            datStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            datStartDate.Location = new System.Drawing.Point(0, 16);
            datStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            datStartDate.Name = "datStartDate";
            datStartDate.Size = new System.Drawing.Size(232, 20);
            datStartDate.TabIndex = 1;
            // 
            // lblStartDate
            // 
            lblStartDate.AccessibleName = "lblStartDate";
            lblStartDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblStartDate.AutoSize = true;
            lblStartDate.Location = new System.Drawing.Point(0, 0);
            lblStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            lblStartDate.Name = "lblStartDate";
            lblStartDate.Size = new System.Drawing.Size(165, 13);
            lblStartDate.TabIndex = 2;
            lblStartDate.Text = "Get messages received between:";
            // 
            // lblEndDate
            // 
            lblEndDate.AccessibleName = "lblEndDate";
            lblEndDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblEndDate.AutoSize = true;
            lblEndDate.Location = new System.Drawing.Point(235, 0);
            lblEndDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            lblEndDate.Name = "lblEndDate";
            lblEndDate.Size = new System.Drawing.Size(28, 13);
            lblEndDate.TabIndex = 3;
            lblEndDate.Text = "and:";
            // 
            // lblTitle
            // 
            lblTitle.AccessibleName = "lblTitle";
            lblTitle.Location = new System.Drawing.Point(3, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(475, 15);
            lblTitle.TabIndex = 4;
            lblTitle.Text = "Select from which Channel you want to import messages.";
            // 
            // tabChannel
            // 
            tabChannel.AccessibleName = "tabChannel";
            tabChannel.ActiveColor = System.Drawing.Color.White;
            tabChannel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabChannel.BackColor = System.Drawing.SystemColors.Control;
            tabChannel.BorderColor = System.Drawing.Color.FromArgb(169, 169, 169);
            tabChannel.Controls.Add(tabChannelPage);
            tabChannel.HighlightedColor = System.Drawing.Color.White;
            tabChannel.ImageIndex = -1;
            tabChannel.ImageList = null;
            tabChannel.InactiveColor = System.Drawing.SystemColors.Window;
            tabChannel.Location = new System.Drawing.Point(0, 0);
            tabChannel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            tabChannel.Name = "tabChannel";
            tabChannel.SelectedColor = System.Drawing.Color.White;
            tabChannel.SelectedIndex = 0;
            tabChannel.SelectedTab = tabChannelPage;
            tabChannel.Size = new System.Drawing.Size(467, 244);
            tabChannel.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabChannel.TabIndex = 5;
            tabChannel.TabMargin = 3;
            tabChannel.Text = "tabControl1";
            tabChannel.UnselectedColor = System.Drawing.Color.Black;
            // 
            // tabChannelPage
            // 
            tabChannelPage.AccessibleName = "tabChannelPage";
            tabChannelPage.BackColor = System.Drawing.Color.White;
            tabChannelPage.Controls.Add(grdChannel);
            tabChannelPage.Displayed = true;
            tabChannelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            tabChannelPage.ImageIndex = -1;
            tabChannelPage.IsHighlighted = false;
            tabChannelPage.Location = new System.Drawing.Point(4, 30);
            tabChannelPage.Name = "tabChannelPage";
            tabChannelPage.Size = new System.Drawing.Size(459, 210);
            tabChannelPage.TabIndex = 0;
            tabChannelPage.Text = "Channels";
            // 
            // grdChannel
            // 
            grdChannel.AccessibleName = "grdChannel";
            grdChannel.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            grdChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            grdChannel.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            grdChannel.MasterTemplate.AllowAddNewRow = false;
            grdChannel.MasterTemplate.AllowDeleteRow = false;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.ReadOnly = true;
            grdChannel.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1});
            grdChannel.MasterTemplate.EnableGrouping = false;
            grdChannel.MasterTemplate.EnableSorting = false;
            grdChannel.MasterTemplate.ShowColumnHeaders = false;
            grdChannel.MasterTemplate.ShowFilteringRow = false;
            grdChannel.MasterTemplate.ShowRowHeaderColumn = false;
            grdChannel.Name = "grdChannel";
            grdChannel.Size = new System.Drawing.Size(459, 210);
            grdChannel.TabIndex = 11;
            grdChannel.Text = "cxGridView1";
            grdChannel.ThemeName = "AlmevanTheme";
            grdChannel.RowSelectionChanged += new System.EventHandler<RowSelectionChangedEventArgs>(grdChannel_RowSelectionChanged);
            // 
            // panDate
            // 
            panDate.AccessibleName = "panDate";
            panDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panDate.ColumnCount = 2;
            panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            panDate.Controls.Add(datEndDate, 1, 1);
            panDate.Controls.Add(datStartDate, 0, 1);
            panDate.Controls.Add(lblStartDate, 0, 0);
            panDate.Controls.Add(lblEndDate, 1, 0);
            panDate.Location = new System.Drawing.Point(6, 268);
            panDate.Name = "panDate";
            panDate.RowCount = 2;
            panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            panDate.Size = new System.Drawing.Size(470, 36);
            panDate.TabIndex = 8;
            // 
            // panConfiguration
            // 
            panConfiguration.AccessibleName = "panConfiguration";
            panConfiguration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panConfiguration.ColumnCount = 1;
            panConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            panConfiguration.Controls.Add(tabChannel, 0, 0);
            panConfiguration.Location = new System.Drawing.Point(6, 18);
            panConfiguration.Name = "panConfiguration";
            panConfiguration.RowCount = 1;
            panConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            panConfiguration.Size = new System.Drawing.Size(470, 244);
            panConfiguration.TabIndex = 9;
            // 
            // DataImporterConfigurationControl
            // 
            AccessibleName = "DataImporterConfigurationControl";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panConfiguration);
            Controls.Add(panDate);
            Controls.Add(lblTitle);
            Name = "DataImporterConfigurationControl";
            Size = new System.Drawing.Size(481, 307);
            tabChannel.ResumeLayout(false);
            tabChannelPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdChannel.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdChannel)).EndInit();
            panDate.ResumeLayout(false);
            panDate.PerformLayout();
            panConfiguration.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

    }
}
