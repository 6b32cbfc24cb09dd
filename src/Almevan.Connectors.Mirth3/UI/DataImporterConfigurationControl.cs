/*
 * Binds two date pickers to a configuration model and fills a channel combo box from a
 * channel-definition model, passing changes on to its presenter through two events. The
 * constructor builds the controls before it registers the view with the presenter, so the controls
 * that the property setters use already exist. Setting DataImporterConfiguration moves the
 * PropertyChanged subscription from the old model to the new one and rebuilds the date bindings.
 * Model property changes and combo selection changes are raised again as this view's own events.
 * Dispose undoes the subscriptions, the bindings and the presenter registration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Connectors.Mirth3.UI.Presentation;
using Resource = Almevan.Connectors.Mirth3.Resources.Resource;

namespace Almevan.Connectors.Mirth3.UI
{
    /// <summary>
    /// Lets the user choose the Mirth 3 channel and the dates between which its messages are imported.
    /// </summary>
    public class DataImporterConfigurationControl : BaseControl, IDataImporterConfigurationControlView
    {
        #region Fields
        /// <summary>
        /// Presenter given at construction; it is kept so Dispose can unregister this view from it.
        /// </summary>
        private DataImporterConfigurationControlPresenter _presenter;
        /// <summary>
        /// Current model; while it is set, the view holds a PropertyChanged subscription on it,
        /// which the setter and Dispose remove.
        /// </summary>
        private DataImporterConfigurationModel _dataImporterConfiguration;
        private ChannelDefinitionModel _channelDefinitions;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the model as sender whenever the current DataImporterConfiguration raises
        /// PropertyChanged.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> DataImporterConfiguration_PropertyChanged;
        /// <summary>
        /// Raised with the combo box as sender when its selected index changes, including the reset
        /// made by the ChannelDefinitions setter.
        /// </summary>
        public event EventHandler<EventArgs> ChannelDefinition_SelectionChanged;
        #endregion

        #region Constructor
        public DataImporterConfigurationControl(DataImporterConfigurationControlPresenter presenter)
        {
            _presenter = presenter;

            // Must run before RegisterView, because cbxChannel and the date pickers stay null
            // until they are created here.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Event handlers
        private void DataImporterConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataImporterConfiguration_PropertyChanged(sender, e);
        }

        private void cbxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChannelDefinition_SelectionChanged(sender, e);
        }
        #endregion

        #region Properties
        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get
            {
                return _dataImporterConfiguration;
            }

            set
            {
                // Unsubscribe from the old model first, so it no longer drives this view's events
                // once it is replaced.
                if (_dataImporterConfiguration != null)
                {
                    _dataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;
                }

                _dataImporterConfiguration = value;
                // Rebuilds the date bindings against the new value; a null value leaves both
                // pickers unbound.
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
                _channelDefinitions = value;
                // DisplayMember is set before DataSource, so the bound items show their Name from
                // the start.
                cbxChannel.DisplayMember = "Name";
                // A null model empties the combo box.
                cbxChannel.DataSource = value != null ? value.Entries : null;
                // Clears the automatic first-item selection made when a data source is bound, so
                // no channel is preselected; this raises ChannelDefinition_SelectionChanged if an
                // item had been selected.
                cbxChannel.SelectedIndex = -1;
            }
        }

        public ChannelDefinitionEntryModel SelectedChannelDefinition
        {
            get
            {
                // Null when nothing is selected or the selected item is not a
                // ChannelDefinitionEntryModel.
                return cbxChannel.SelectedItem as ChannelDefinitionEntryModel;
            }

            set
            {
                cbxChannel.SelectedItem = value;
            }
        }
        #endregion

        #region Methods
        protected void OnDataImporterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataImporterConfiguration_PropertyChanged?.Invoke(sender, e);
        }

        protected void OnChannelDefinition_SelectionChanged(object sender, EventArgs e)
        {
            ChannelDefinition_SelectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Removes every binding on both pickers, so ResetAllBinding never adds a second binding to
        /// the same Value property, which WinForms rejects with an exception.
        /// </summary>
        private void ClearAllBinding()
        {
            datStartDate.DataBindings.Clear();
            datEndDate.DataBindings.Clear();
        }

        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (DataImporterConfiguration != null)
            {
                // OnPropertyChanged writes each picker change into the model at once instead of
                // waiting for validation, and formatting is switched off for both bindings.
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
                    // Detach the combo handler first, so the teardown below raises no selection
                    // event to the presenter.
                    cbxChannel.SelectedIndexChanged -= cbxChannel_SelectedIndexChanged;
                    ClearAllBinding();

                    if (_presenter != null)
                    {
                        // Unregistered so the presenter stops addressing this view once it is
                        // disposed.
                        _presenter.UnregisterView();
                    }

                    if (_dataImporterConfiguration != null)
                    {
                        _dataImporterConfiguration.PropertyChanged -= DataImporterConfigurationModel_PropertyChanged;
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Any exception thrown in this teardown, base.Dispose included, is caught and
                // dropped, so Dispose never throws; a throw before this line skips base.Dispose.
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblChannel;
        /// <summary>
        /// DropDownList style is set in InitializeComponent, so only bound entries can be chosen.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox cbxChannel;
        private System.Windows.Forms.Label lblStartDate;
        /// <summary>
        /// Both pickers show yyyy-MM-dd HH:mm:ss and are bound to StartDate and EndDate in
        /// ResetAllBinding.
        /// </summary>
        private System.Windows.Forms.DateTimePicker datStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.DateTimePicker datEndDate;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblChannel = new System.Windows.Forms.Label();
            this.cbxChannel = new Almevan.Shared.UI.CxComboBox();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.datStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.datEndDate = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // lblChannel
            // 
            this.lblChannel.AccessibleName = "lblChannel";
            this.lblChannel.AutoSize = true;
            this.lblChannel.Location = new System.Drawing.Point(3, 6);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(49, 13);
            this.lblChannel.TabIndex = 0;
            this.lblChannel.Text = "Channel:";
            // 
            // cbxChannel
            // 
            this.cbxChannel.AccessibleName = "cbxChannel";
            this.cbxChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxChannel.FormattingEnabled = true;
            this.cbxChannel.Location = new System.Drawing.Point(102, 3);
            this.cbxChannel.Name = "cbxChannel";
            this.cbxChannel.Size = new System.Drawing.Size(374, 21);
            this.cbxChannel.TabIndex = 1;
            this.cbxChannel.SelectedIndexChanged += new System.EventHandler(this.cbxChannel_SelectedIndexChanged);
            // 
            // lblStartDate
            // 
            this.lblStartDate.AccessibleName = "lblStartDate";
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(3, 36);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(165, 13);
            this.lblStartDate.TabIndex = 2;
            this.lblStartDate.Text = "Get messages received between:";
            // 
            // datStartDate
            // 
            this.datStartDate.AccessibleName = "datStartDate";
            this.datStartDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datStartDate.Location = new System.Drawing.Point(6, 54);
            this.datStartDate.Name = "datStartDate";
            this.datStartDate.Size = new System.Drawing.Size(226, 20);
            this.datStartDate.TabIndex = 3;
            // 
            // lblEndDate
            // 
            this.lblEndDate.AccessibleName = "lblEndDate";
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(247, 36);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(28, 13);
            this.lblEndDate.TabIndex = 4;
            this.lblEndDate.Text = "and:";
            // 
            // datEndDate
            // 
            this.datEndDate.AccessibleName = "datEndDate";
            this.datEndDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datEndDate.Location = new System.Drawing.Point(250, 54);
            this.datEndDate.Name = "datEndDate";
            this.datEndDate.Size = new System.Drawing.Size(226, 20);
            this.datEndDate.TabIndex = 5;
            // 
            // DataImporterConfigurationControl
            // 
            this.AccessibleName = "DataImporterConfigurationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.cbxChannel);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.datStartDate);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.datEndDate);
            this.Name = "DataImporterConfigurationControl";
            this.Size = new System.Drawing.Size(481, 80);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
