/*
 * A WinForms user control where the user ticks channels in a grid and picks a start and end date
 * for importing messages. The constructor stores the presenter, builds the child controls, then
 * registers this control as the presenter's view along with the resource manager. Assigning
 * DataImporterConfiguration binds both date pickers to its StartDate and EndDate and forwards its
 * PropertyChanged through this control's own event. Assigning ChannelDefinitions fills the grid
 * from its Entries and, on each entry change, copies the selected items into the configuration's
 * channel ids. Dispose removes the bindings, the presenter registration and both model handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Connectors.Mirth.UI.Resources;

namespace Almevan.Connectors.Mirth.UI
{
    public class DataImporterConfigurationControl : BaseControl, IDataImporterConfigurationControlView
    {
        /// <summary>
        /// Kept after construction so Dispose can unregister this view from the presenter.
        /// </summary>
        private DataImporterConfigurationControlPresenter _presenter;
        private DataImporterConfigurationModel _dataImporterConfiguration;
        private ChannelDefinitionModel _channelDefinitions;

        public event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;

        public DataImporterConfigurationControl(DataImporterConfigurationControlPresenter presenter)
        {
            _presenter = presenter;

            // The child controls are created before the presenter receives the view, so the
            // pickers and grid already exist when it is registered.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void DataImporterConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataImporterConfiguration_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Runs only when both models are set; a selection change made while the configuration is
        /// still null is not copied later, only on the next entry change.
        /// </summary>
        private void ChannelDefinitionModel_Entries_Changed(object sender, EventArgs e)
        {
            if (_channelDefinitions != null && _dataImporterConfiguration != null)
            {
                _dataImporterConfiguration.UpdateChannelIds(_channelDefinitions.GetSelectedItems());
            }
        }

        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get
            {
                return _dataImporterConfiguration;
            }

            set
            {
                // The handler is removed from the outgoing model so it stops raising events
                // through this control and no longer holds a reference to it.
                if (_dataImporterConfiguration != null)
                {
                    _dataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;
                }

                _dataImporterConfiguration = value;
                // ResetAllBinding reads the property, so it must run after the field is assigned.
                ResetAllBinding();

                if (_dataImporterConfiguration != null)
                {
                    _dataImporterConfiguration.PropertyChanged += DataImporterConfigurationModel_PropertyChanged;
                }
            }
        }

        public ChannelDefinitionModel ChannelDefinitions
        {
            get
            {
                return _channelDefinitions;
            }

            set
            {
                if (_channelDefinitions != null)
                {
                    _channelDefinitions.Entries_Changed -= ChannelDefinitionModel_Entries_Changed;
                }

                _channelDefinitions = value;
                // A fresh BindingSource is created on every assignment; a null value gives it a
                // null data source, so the grid shows no rows.
                grdChannel.DataSource = new BindingSource() { DataSource = value?.Entries };

                if (_channelDefinitions != null)
                {
                    _channelDefinitions.Entries_Changed += ChannelDefinitionModel_Entries_Changed;
                }
            }
        }

        /// <summary>
        /// The sender passed on is the model that raised the change, not this control.
        /// </summary>
        protected void OnDataImporterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataImporterConfiguration_PropertyChanged?.Invoke(sender, e);
        }

        private void ClearAllBinding()
        {
            datStartDate.DataBindings.Clear();
            datEndDate.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            // The existing bindings are cleared first because adding a second binding to the same
            // "Value" property throws an ArgumentException.
            ClearAllBinding();

            if (DataImporterConfiguration != null)
            {
                // OnPropertyChanged writes each picker change straight into the model instead of
                // waiting for validation.
                datStartDate.DataBindings.Add("Value", DataImporterConfiguration, "StartDate", false, DataSourceUpdateMode.OnPropertyChanged);
                datEndDate.DataBindings.Add("Value", DataImporterConfiguration, "EndDate", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Clearing the bindings lets the pickers release their reference to the
                    // configuration model.
                    ClearAllBinding();

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (_dataImporterConfiguration != null)
                    {
                        _dataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;
                    }

                    if (_channelDefinitions != null)
                    {
                        _channelDefinitions.Entries_Changed -= ChannelDefinitionModel_Entries_Changed;
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Also runs when disposing is false, where only the base cleanup applies.
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DateTimePicker datEndDate;
        private System.Windows.Forms.DateTimePicker datStartDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblTitle;
        private Almevan.Shared.UI.TabControl tabChannel;
        private Almevan.Shared.UI.TabPage tabChannelPage;
        private System.Windows.Forms.TableLayoutPanel panDate;
        private System.Windows.Forms.TableLayoutPanel panConfiguration;
        /// <summary>
        /// The grid's "Selected" check box column and read-only "Name" column bind by field name to
        /// properties of each entry in ChannelDefinitions.Entries.
        /// </summary>
        private Almevan.Shared.UI.CxGridView grdChannel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.datEndDate = new System.Windows.Forms.DateTimePicker();
            this.datStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabChannel = new Almevan.Shared.UI.TabControl();
            this.tabChannelPage = new Almevan.Shared.UI.TabPage();
            this.grdChannel = new Almevan.Shared.UI.CxGridView();
            this.panDate = new System.Windows.Forms.TableLayoutPanel();
            this.panConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.tabChannel.SuspendLayout();
            this.tabChannelPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChannel.MasterTemplate)).BeginInit();
            this.panDate.SuspendLayout();
            this.panConfiguration.SuspendLayout();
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
            this.lblStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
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
            this.lblEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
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
            this.lblTitle.Text = "Select from which Channels you want to import messages.";
            // 
            // tabChannel
            // 
            this.tabChannel.AccessibleName = "tabChannel";
            this.tabChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabChannel.Controls.Add(this.tabChannelPage);
            this.tabChannel.Location = new System.Drawing.Point(0, 0);
            this.tabChannel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.tabChannel.Name = "tabChannel";
            this.tabChannel.SelectedIndex = 0;
            this.tabChannel.SelectedTab = this.tabChannelPage;
            this.tabChannel.Size = new System.Drawing.Size(467, 244);
            this.tabChannel.TabIndex = 5;
            this.tabChannel.Text = "tabControl1";
            // 
            // tabChannelPage
            // 
            this.tabChannelPage.AccessibleName = "tabChannelPage";
            this.tabChannelPage.BackColor = System.Drawing.Color.White;
            this.tabChannelPage.Controls.Add(this.grdChannel);
            this.tabChannelPage.Displayed = true;
            this.tabChannelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabChannelPage.ImageIndex = -1;
            this.tabChannelPage.IsHighlighted = false;
            this.tabChannelPage.Location = new System.Drawing.Point(4, 30);
            this.tabChannelPage.Name = "tabChannelPage";
            this.tabChannelPage.Size = new System.Drawing.Size(459, 210);
            this.tabChannelPage.TabIndex = 0;
            this.tabChannelPage.Text = "Channels";
            // 
            // grdChannel
            // 
            this.grdChannel.AccessibleName = "grdChannel";
            this.grdChannel.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdChannel.Location = new System.Drawing.Point(0, 0);
            // 
            // grdChannel
            // 
            this.grdChannel.MasterTemplate.AllowAddNewRow = false;
            this.grdChannel.MasterTemplate.AllowDeleteRow = false;
            this.grdChannel.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Selected";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MaxWidth = 34;
            customCheckBoxColumn1.MinWidth = 34;
            customCheckBoxColumn1.Name = "Selected";
            customCheckBoxColumn1.Width = 34;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.Width = 425;
            this.grdChannel.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewTextBoxColumn1});
            this.grdChannel.MasterTemplate.EnableGrouping = false;
            this.grdChannel.MasterTemplate.EnableSorting = false;
            this.grdChannel.MasterTemplate.MultiSelect = true;
            this.grdChannel.MasterTemplate.ShowFilteringRow = false;
            this.grdChannel.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdChannel.Name = "grdChannel";
            this.grdChannel.Size = new System.Drawing.Size(459, 210);
            this.grdChannel.TabIndex = 0;
            this.grdChannel.Text = "cxGridView1";
            this.grdChannel.ThemeName = "AlmevanTheme";
            // 
            // panDate
            // 
            this.panDate.AccessibleName = "panDate";
            this.panDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panDate.ColumnCount = 2;
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.Controls.Add(this.datEndDate, 1, 1);
            this.panDate.Controls.Add(this.datStartDate, 0, 1);
            this.panDate.Controls.Add(this.lblStartDate, 0, 0);
            this.panDate.Controls.Add(this.lblEndDate, 1, 0);
            this.panDate.Location = new System.Drawing.Point(6, 268);
            this.panDate.Name = "panDate";
            this.panDate.RowCount = 2;
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.Size = new System.Drawing.Size(470, 36);
            this.panDate.TabIndex = 8;
            // 
            // panConfiguration
            // 
            this.panConfiguration.AccessibleName = "panConfiguration";
            this.panConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panConfiguration.ColumnCount = 1;
            this.panConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panConfiguration.Controls.Add(this.tabChannel, 0, 0);
            this.panConfiguration.Location = new System.Drawing.Point(6, 18);
            this.panConfiguration.Name = "panConfiguration";
            this.panConfiguration.RowCount = 1;
            this.panConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panConfiguration.Size = new System.Drawing.Size(470, 244);
            this.panConfiguration.TabIndex = 9;
            // 
            // DataImporterConfigurationControl
            // 
            this.AccessibleName = "DataImporterConfigurationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panConfiguration);
            this.Controls.Add(this.panDate);
            this.Controls.Add(this.lblTitle);
            this.Name = "DataImporterConfigurationControl";
            this.Size = new System.Drawing.Size(481, 307);
            this.tabChannel.ResumeLayout(false);
            this.tabChannelPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdChannel.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChannel)).EndInit();
            this.panDate.ResumeLayout(false);
            this.panDate.PerformLayout();
            this.panConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
