/*
 * Shows a channel's summary settings and edits them through two-way Windows Forms data bindings on
 * a ChannelModel. Assigning Channel clears and re-adds every binding, applies the channel's
 * read-only flag and recomputes which storage options are enabled. The storage controls are
 * enabled only while the store-message-data checkbox is checked, and that rule is reapplied on
 * load, on each change of that box and on each new channel. The presenter is registered in the
 * constructor and unregistered in Dispose, where event handlers and bindings are also released.
 */
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Connectors.Mirth.UI
{
    public partial class ChannelSummaryControl : BaseControl, IChannelSummaryControlView
    {
        private ChannelSummaryControlPresenter _presenter;
        private ChannelModel _channel;

        public ChannelSummaryControl(ChannelSummaryControlPresenter presenter)
        {
            InitializeComponent();
            this._presenter = presenter;
            // Registration happens before Load, so the presenter has the view and its resource
            // manager from construction on.
            this._presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void ChannelSummaryControl_Load(object sender, EventArgs e)
        {
            try
            {
                // The handler detaches itself first, so the list is filled only once even if Load
                // is raised again.
                this.Load -= new EventHandler(this.ChannelSummaryControl_Load);
                this.InitializeDisplay();
                this.RefreshVisibility();
            }
            catch (Exception ex)
            {
                // Errors in these handlers are logged and swallowed, so a failure leaves the
                // control usable rather than propagating into the form's event loop.
                ErrorUtil.LogError(ex);
            }
        }
        private void ckStoreMessageData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void lblPruneMessagesDays_Enter(object sender, EventArgs e)
        {
            try
            {
                // Focusing the days box on an editable channel sets the model flag that the prune
                // radio button is bound to; with no channel or a read-only one nothing changes.
                if ((this.Channel != null) && (!this.Channel.ReadOnly))
                {
                    this.Channel.StoreMessageMaxAgeSelected = true;
                }

            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        public ChannelModel Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                // Rebinding runs before the enabled state is recomputed, so RefreshVisibility
                // reads the store checkbox with the new channel's binding in place.
                this.ResetAllBindings();
                this.RefreshVisibility();
            }
        }

        private void InitializeDisplay()
        {
            // The SelectedValue binding added in ResetAllBindings chooses among these entries.
            this.cboInitialState.DataSource = ChannelStateTypeUtil.GetKVPs();
        }
        private void RefreshVisibility()
        {
            // Reads the checkbox itself rather than the model, so the enabled state follows what
            // the user sees even before OnValidation pushes the value back.
            this.ckDontStoreFilteredMessages.Enabled = this.ckStoreMessageData.Checked;
            this.ckWithErrorsOnly.Enabled = this.ckStoreMessageData.Checked;
            this.rbStoreIndefinitely.Enabled = this.ckStoreMessageData.Checked;
            this.rbPruneMessages.Enabled = this.ckStoreMessageData.Checked;
            this.txtPruneMessagesDays.Enabled = this.ckStoreMessageData.Checked;
        }

        private void ClearAllBindings()
        {
            // Each control's bindings must be cleared before rebinding, because Windows Forms
            // throws when a second binding targets an already bound property.
            this.txtChannelName.DataBindings.Clear();
            this.cboInitialState.DataBindings.Clear();
            this.ckEncryptMessages.DataBindings.Clear();
            this.ckStoreMessageData.DataBindings.Clear();
            this.ckDontStoreFilteredMessages.DataBindings.Clear();
            this.ckWithErrorsOnly.DataBindings.Clear();
            this.rbStoreIndefinitely.DataBindings.Clear();
            this.rbPruneMessages.DataBindings.Clear();
            this.txtPruneMessagesDays.DataBindings.Clear();
            this.txtDescription.DataBindings.Clear();
            this.ckEnabled.DataBindings.Clear();
            this.ckUseTransactionalEndpoints.DataBindings.Clear();
            this.ckSynchronizeChannel.DataBindings.Clear();
            this.ckClearGlobalChannelMapOnDeploy.DataBindings.Clear();
        }
        private void ResetAllBindings()
        {
            this.ClearAllBindings();
            // With a null channel the controls stay unbound and keep whatever read-only state the
            // previous channel set.
            if (this.Channel != null)
            {
                // OnValidation writes a control's value back to the model only when the control
                // validates, typically on losing focus, not on each keystroke; formatting is
                // disabled.
                this.txtChannelName.DataBindings.Add("Text", this.Channel, ChannelModel.PROPERTY_NAME, false, DataSourceUpdateMode.OnValidation);
                this.cboInitialState.DataBindings.Add("SelectedValue", this.Channel, ChannelModel.PROPERTY_INITIAL_STATE, false, DataSourceUpdateMode.OnValidation);
                this.ckEncryptMessages.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_ENCRYPT_DATA, false, DataSourceUpdateMode.OnValidation);
                this.ckStoreMessageData.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_STORE_MESSAGES, false, DataSourceUpdateMode.OnValidation);
                this.ckDontStoreFilteredMessages.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_DONT_STORE_FILTERED_MESSAGES, false, DataSourceUpdateMode.OnValidation);
                this.ckWithErrorsOnly.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_STORE_MESSAGES_WITH_ERRORS_ONLY, false, DataSourceUpdateMode.OnValidation);
                this.rbStoreIndefinitely.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_STORE_MESSAGES_INDEFINITELY_SELECTED, false, DataSourceUpdateMode.OnValidation);
                this.rbPruneMessages.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_STORE_MESSAGES_MAX_AGE_SELECTED, false, DataSourceUpdateMode.OnValidation);
                this.txtPruneMessagesDays.DataBindings.Add("Value", this.Channel, ChannelModel.PROPERTY_STORED_MESSAGES_MAX_AGE, false, DataSourceUpdateMode.OnValidation);
                this.txtDescription.DataBindings.Add("Text", this.Channel, ChannelModel.PROPERTY_DESCRIPTION, false, DataSourceUpdateMode.OnValidation);
                this.ckEnabled.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_ENABLED, false, DataSourceUpdateMode.OnValidation);
                this.ckUseTransactionalEndpoints.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_USE_TRANSACTIONAL_ENDPOINTS,  false, DataSourceUpdateMode.OnValidation);
                this.ckSynchronizeChannel.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_SYNCHRONIZE_CHANNEL, false, DataSourceUpdateMode.OnValidation);
                this.ckClearGlobalChannelMapOnDeploy.DataBindings.Add("Checked", this.Channel, ChannelModel.PROPERTY_CLEAR_GLOBAL_CHANNEL_MAP_ON_DEPLOY, false, DataSourceUpdateMode.OnValidation);
                SetReadOnly(this.Channel.ReadOnly);
            }
        }

        /// <summary>
        /// Read-only is separate from Enabled: RefreshVisibility may still disable storage controls
        /// of a read-only channel.
        /// </summary>
        private void SetReadOnly(bool readOnly)
        {
            this.txtChannelName.ReadOnly = readOnly;
            this.cboInitialState.ReadOnly = readOnly;
            this.ckEncryptMessages.ReadOnly = readOnly;
            this.ckStoreMessageData.ReadOnly = readOnly;
            this.ckDontStoreFilteredMessages.ReadOnly = readOnly;
            this.ckWithErrorsOnly.ReadOnly = readOnly;
            this.rbStoreIndefinitely.ReadOnly = readOnly;
            this.rbPruneMessages.ReadOnly = readOnly;
            this.txtPruneMessagesDays.ReadOnly = readOnly;
            this.txtDescription.ReadOnly = readOnly;
            this.ckEnabled.ReadOnly = readOnly;
            this.ckUseTransactionalEndpoints.ReadOnly = readOnly;
            this.ckSynchronizeChannel.ReadOnly = readOnly;
            this.ckClearGlobalChannelMapOnDeploy.ReadOnly = readOnly;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handlers and clearing the bindings drops the references between
                // the controls and the model before the presenter is unregistered.
                this.ckStoreMessageData.CheckedChanged -= new System.EventHandler(this.ckStoreMessageData_CheckedChanged);
                this.txtPruneMessagesDays.Enter -= new System.EventHandler(this.lblPruneMessagesDays_Enter);
                this.ClearAllBindings();
                if (this._presenter != null)
                {
                    _presenter.UnregisterView();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
