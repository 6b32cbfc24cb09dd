/*
 * Editor view for a channel writer connector, with a target channel, a choice to wait for that
 * channel's response, and a template, all bound to the assigned model. Assigning Connector moves
 * the PropertyChanged subscription to the new model, rebuilds the bindings, then refreshes enabled
 * state and field emphasis. The presenter receives this view and the resource manager during
 * construction.
 */
using System;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Connectors.Mirth.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI
{
    public partial class ConnectorChannelWriterControl : BaseControl, IConnectorChannelWriterControlView
    {
        private ConnectorChannelWriterControlPresenter _presenter;
        private ConnectorChannelWriterModel _connector;

        public ConnectorChannelWriterControl(ConnectorChannelWriterControlPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        /// <summary>
        /// Only the emphasize-properties change is handled here, since data binding carries the
        /// other values. Exceptions are logged rather than thrown back into the model's
        /// notification.
        /// </summary>
        private void Connector_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == ConnectorBaseModel.PROPERTY_EMPHASIZE_PROPERTIES)
                {
                    RefreshEmphasize();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires on user choices, so picking a channel re-evaluates the
        /// wait-for-response controls.
        /// </summary>
        private void cboChannelName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        public ConnectorChannelWriterModel Connector
        {
            get { return _connector; }
            set
            {
                // Detaching from the previous model stops a replaced connector from still
                // refreshing emphasis on this view.
                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                _connector = value;

                if (_connector != null)
                {
                    _connector.PropertyChanged += Connector_PropertyChanged;
                }

                // Bindings are rebuilt first because RefreshVisibility reads the combo's
                // SelectedValue, which the new data source and binding supply.
                ResetAllBindings();

                RefreshVisibility();

                RefreshEmphasize();
            }
        }

        /// <summary>
        /// Both the label and the yes/no control are enabled only while a channel is selected.
        /// </summary>
        private void RefreshVisibility()
        {
            lblWaitForChannelResponse.Enabled = cboChannelName.SelectedValue != null;
            yesNoWaitForChannelResponse.Enabled = cboChannelName.SelectedValue != null;
        }

        private void ClearAllBindings()
        {
            cboChannelName.DataBindings.Clear();
            yesNoWaitForChannelResponse.DataBindings.Clear();
            txtTemplate.DataBindings.Clear();

            cboChannelName.DataSource = null;
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Connector != null)
            {
                // The item list is assigned before SelectedValue is bound, so the model's channel
                // name can be matched against the loaded items.
                cboChannelName.DataSource = Connector.Channels;

                cboChannelName.DataBindings.Add("SelectedValue", Connector, ConnectorChannelWriterModel.PROPERTY_CHANNEL_NAME, false, DataSourceUpdateMode.OnPropertyChanged);
                // The yes/no control has two checked properties, each bound to its own model flag
                // and pushed back as soon as it changes.
                yesNoWaitForChannelResponse.DataBindings.Add(YesNoControl.PROPERTY_YES_CHECKED,
                    Connector, ConnectorChannelWriterModel.PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_YES_SELECTED, false,
                    DataSourceUpdateMode.OnPropertyChanged);
                yesNoWaitForChannelResponse.DataBindings.Add(YesNoControl.PROPERTY_NO_CHECKED,
                    Connector, ConnectorChannelWriterModel.PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_NO_SELECTED, false,
                    DataSourceUpdateMode.OnPropertyChanged);
                // The template writes back to the model only when the text box validates, not on
                // every keystroke.
                txtTemplate.DataBindings.Add("Text", Connector, ConnectorChannelWriterModel.PROPERTY_TEMPLATE, false, DataSourceUpdateMode.OnValidation);

                // With no connector this step is skipped, so the controls keep their previous
                // read-only state.
                SetReadOnly(Connector.ReadOnly);
            }
        }

        private void SetReadOnly(bool readOnly)
        {
            cboChannelName.ReadOnly = readOnly;
            yesNoWaitForChannelResponse.ReadOnly = readOnly;
            txtTemplate.ReadOnly = readOnly;
        }

        private void RefreshEmphasize()
        {
            ControlEmphasisUtil.SetControlEmphasis(Connector != null ? Connector.EmphasizeProperties : null, GetPropertyMapping());
        }

        /// <summary>
        /// A new dictionary mapping each emphasizable property to its control is built on every
        /// refresh.
        /// </summary>
        private System.Collections.Generic.Dictionary<ConnectorPropertyType, Control> GetPropertyMapping()
        {
            var propertyMapping = new System.Collections.Generic.Dictionary<ConnectorPropertyType, Control>()
            {
                { ConnectorPropertyType.ChannelName, cboChannelName },
                { ConnectorPropertyType.WaitForChannelResponse, yesNoWaitForChannelResponse },
                { ConnectorPropertyType.Template, txtTemplate },
            };
            return propertyMapping;
        }
    }
}
