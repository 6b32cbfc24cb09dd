/*
 * Lays out and binds the settings of an LLP listener connector on the shared
 * ConnectorSettingsControl base. The constructor builds 31 fields in 27 rows, fills the encoding
 * combo box and registers itself with its presenter. The base class then calls AddBindings,
 * GetPropertyControls and GetPropertyMapping whenever a model is assigned to Connector, and
 * UnregisterPresenter when disposed. Every field goes through Bind or BindYesNo, with each radio
 * button writing its own boolean model property. The mode, frame encoding and Send ACK choices are
 * radio groups kept apart by separate flow panels.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Connectors.Mirth.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Shows the settings of an LLP listener source connector: where it listens, how the messages are framed and
    /// how they are acknowledged.
    /// </summary>
    public class ConnectorLLPListenerControl : ConnectorSettingsControl<ConnectorLLPListenerModel>, IConnectorLLPListenerControlView
    {
        #region Fields
        /// <summary>
        /// Assigned in the constructor, where it registers this view; UnregisterPresenter uses it
        /// to unregister.
        /// </summary>
        private ConnectorLLPListenerControlPresenter _presenter;
        /// <summary>
        /// Server and Client form one radio group in their own flow panel, and each is bound to its
        /// own model flag.
        /// </summary>
        private RadioButton rdoLLPModeServer;
        private RadioButton rdoLLPModeClient;
        private TextBox txtListenerAddress;
        private TextBox txtListenerPort;
        private TextBox txtReconnectInterval;
        private TextBox txtReceiveTimeout;
        private TextBox txtBufferSize;
        private YesNoControl yesNoProcessBatch;
        private RadioButton rdoLLPFrameEncodingASCII;
        private RadioButton rdoLLPFrameEncodingHex;
        private TextBox txtStartMessageCharacter;
        private TextBox txtEndMessageCharacter;
        private TextBox txtRecordSeparatorCharacter;
        private TextBox txtEndSegmentCharacter;
        private YesNoControl yesNoUseStrictLLPValidation;
        private YesNoControl yesNoWaitForEndMessageCharacter;
        private CxComboBox cboFileEncodingType;
        /// <summary>
        /// The three Send ACK choices share one flow panel and so form one radio group. The Respond
        /// from text box has its own row and binding.
        /// </summary>
        private RadioButton rdoSendACKYes;
        private RadioButton rdoSendACKNo;
        private RadioButton rdoSendACKRespondFrom;
        private TextBox txtSendACKRespondFrom;
        private TextBox txtSuccessACKCode;
        private TextBox txtSuccessACKMessage;
        private TextBox txtErrorACKCode;
        private TextBox txtErrorACKMessage;
        private TextBox txtRejectedACKCode;
        private TextBox txtRejectedACKMessage;
        private YesNoControl yesNoMSH15ACKAccept;
        private YesNoControl yesNoACKOnNewConnection;
        private TextBox txtACKAddress;
        private TextBox txtACKPort;
        #endregion

        #region Constructor
        public ConnectorLLPListenerControl(ConnectorLLPListenerControlPresenter presenter)
        {
            // Runs first because it creates the combo box filled next and adds the rows to the
            // table the base constructor already made.
            InitializeComponent();
            cboFileEncodingType.DataSource = FileEncodingTypeUtil.GetKVPs();
            _presenter = presenter;
            // No binding happens here, since AddBindings runs only once a model is assigned to
            // Connector.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Binding
        /// <summary>
        /// Called by the base class after it has cleared every binding, each time a model is
        /// assigned, so no control property is bound twice.
        /// </summary>
        protected override void AddBindings()
        {
            // Server and Client are two separate boolean model properties, each tied to one radio
            // button's Checked state.
            Bind(rdoLLPModeServer, "Checked", ConnectorLLPListenerModel.PROPERTY_LLP_MODE_SERVER_SELECTED);
            Bind(rdoLLPModeClient, "Checked", ConnectorLLPListenerModel.PROPERTY_LLP_MODE_CLIENT_SELECTED);
            Bind(txtListenerAddress, "Text", ConnectorLLPListenerModel.PROPERTY_LISTENER_ADDRESS);
            Bind(txtListenerPort, "Text", ConnectorLLPListenerModel.PROPERTY_LISTENER_PORT);
            Bind(txtReconnectInterval, "Text", ConnectorLLPListenerModel.PROPERTY_RECONNECT_INTERVAL);
            Bind(txtReceiveTimeout, "Text", ConnectorLLPListenerModel.PROPERTY_RECEIVE_TIMEOUT);
            Bind(txtBufferSize, "Text", ConnectorLLPListenerModel.PROPERTY_BUFFER_SIZE);
            // A yes/no field binds to two model properties, one per choice.
            BindYesNo(yesNoProcessBatch, ConnectorLLPListenerModel.PROPERTY_PROCESS_BATCH_YES_SELECTED, ConnectorLLPListenerModel.PROPERTY_PROCESS_BATCH_NO_SELECTED);
            Bind(rdoLLPFrameEncodingASCII, "Checked", ConnectorLLPListenerModel.PROPERTY_LLP_FRAME_ENCODING_ASCII_SELECTED);
            Bind(rdoLLPFrameEncodingHex, "Checked", ConnectorLLPListenerModel.PROPERTY_LLP_FRAME_ENCODING_HEX_SELECTED);
            Bind(txtStartMessageCharacter, "Text", ConnectorLLPListenerModel.PROPERTY_START_MESSAGE_CHARACTER);
            Bind(txtEndMessageCharacter, "Text", ConnectorLLPListenerModel.PROPERTY_END_MESSAGE_CHARACTER);
            Bind(txtRecordSeparatorCharacter, "Text", ConnectorLLPListenerModel.PROPERTY_RECORD_SEPARATOR_CHARACTER);
            Bind(txtEndSegmentCharacter, "Text", ConnectorLLPListenerModel.PROPERTY_END_SEGMENT_CHARACTER);
            BindYesNo(yesNoUseStrictLLPValidation, ConnectorLLPListenerModel.PROPERTY_USE_STRICT_LLP_VALIDATION_YES_SELECTED, ConnectorLLPListenerModel.PROPERTY_USE_STRICT_LLP_VALIDATION_NO_SELECTED);
            BindYesNo(yesNoWaitForEndMessageCharacter, ConnectorLLPListenerModel.PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_YES_SELECTED, ConnectorLLPListenerModel.PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_NO_SELECTED);
            // Binds the selected item's Value, not its displayed Key, as set up in NewComboBox.
            Bind(cboFileEncodingType, "SelectedValue", ConnectorLLPListenerModel.PROPERTY_FILE_ENCODING_TYPE);
            // Each of the three Send ACK buttons writes its own flag, so the model sees which of
            // the three is checked.
            Bind(rdoSendACKYes, "Checked", ConnectorLLPListenerModel.PROPERTY_SEND_ACK_YES_SELECTED);
            Bind(rdoSendACKNo, "Checked", ConnectorLLPListenerModel.PROPERTY_SEND_ACK_NO_SELECTED);
            Bind(rdoSendACKRespondFrom, "Checked", ConnectorLLPListenerModel.PROPERTY_SEND_ACK_RESPOND_FROM_SELECTED);
            Bind(txtSendACKRespondFrom, "Text", ConnectorLLPListenerModel.PROPERTY_SEND_ACK_RESPOND_FROM);
            Bind(txtSuccessACKCode, "Text", ConnectorLLPListenerModel.PROPERTY_SUCCESS_ACK_CODE);
            Bind(txtSuccessACKMessage, "Text", ConnectorLLPListenerModel.PROPERTY_SUCCESS_ACK_MESSAGE);
            Bind(txtErrorACKCode, "Text", ConnectorLLPListenerModel.PROPERTY_ERROR_ACK_CODE);
            Bind(txtErrorACKMessage, "Text", ConnectorLLPListenerModel.PROPERTY_ERROR_ACK_MESSAGE);
            Bind(txtRejectedACKCode, "Text", ConnectorLLPListenerModel.PROPERTY_REJECTED_ACK_CODE);
            Bind(txtRejectedACKMessage, "Text", ConnectorLLPListenerModel.PROPERTY_REJECTED_ACK_MESSAGE);
            BindYesNo(yesNoMSH15ACKAccept, ConnectorLLPListenerModel.PROPERTY_MSH15_ACK_ACCEPT_YES_SELECTED, ConnectorLLPListenerModel.PROPERTY_MSH15_ACK_ACCEPT_NO_SELECTED);
            BindYesNo(yesNoACKOnNewConnection, ConnectorLLPListenerModel.PROPERTY_ACK_ON_NEW_CONNECTION_YES_SELECTED, ConnectorLLPListenerModel.PROPERTY_ACK_ON_NEW_CONNECTION_NO_SELECTED);
            Bind(txtACKAddress, "Text", ConnectorLLPListenerModel.PROPERTY_ACK_ADDRESS);
            Bind(txtACKPort, "Text", ConnectorLLPListenerModel.PROPERTY_ACK_PORT);
        }
        #endregion

        #region Controls
        /// <summary>
        /// Lists all 31 fields. The base class clears their bindings on every reassignment of
        /// Connector and applies read-only state to them. A bound field left out would keep its old
        /// binding, and binding the same control property again throws.
        /// </summary>
        protected override IEnumerable<Control> GetPropertyControls()
        {
            return new Control[]
            {
                rdoLLPModeServer, rdoLLPModeClient, txtListenerAddress, txtListenerPort, txtReconnectInterval, txtReceiveTimeout, txtBufferSize, yesNoProcessBatch, rdoLLPFrameEncodingASCII, rdoLLPFrameEncodingHex, txtStartMessageCharacter, txtEndMessageCharacter, txtRecordSeparatorCharacter, txtEndSegmentCharacter, yesNoUseStrictLLPValidation, yesNoWaitForEndMessageCharacter, cboFileEncodingType, rdoSendACKYes, rdoSendACKNo, rdoSendACKRespondFrom, txtSendACKRespondFrom, txtSuccessACKCode, txtSuccessACKMessage, txtErrorACKCode, txtErrorACKMessage, txtRejectedACKCode, txtRejectedACKMessage, yesNoMSH15ACKAccept, yesNoACKOnNewConnection, txtACKAddress, txtACKPort
            };
        }

        /// <summary>
        /// Maps 27 property types to fields for emphasis. Only the first button of each radio group
        /// stands for its property: Server for ServerMode, ASCII for CharEncoding and Yes for
        /// SendAck. The frame encoding radio group (CharEncoding) and the encoding combo box
        /// (CharsetEncoding) use separate keys.
        /// </summary>
        protected override Dictionary<ConnectorPropertyType, Control> GetPropertyMapping()
        {
            // A new dictionary is built on each call. A repeated key would make Add in the
            // initializer throw ArgumentException.
            var propertyMapping = new Dictionary<ConnectorPropertyType, Control>()
            {
                { ConnectorPropertyType.ServerMode, rdoLLPModeServer },
                { ConnectorPropertyType.Host, txtListenerAddress },
                { ConnectorPropertyType.Port, txtListenerPort },
                { ConnectorPropertyType.ReconnectInterval, txtReconnectInterval },
                { ConnectorPropertyType.ReceiveTimeout, txtReceiveTimeout },
                { ConnectorPropertyType.BufferSize, txtBufferSize },
                { ConnectorPropertyType.ProcessBatchFiles, yesNoProcessBatch },
                { ConnectorPropertyType.CharEncoding, rdoLLPFrameEncodingASCII },
                { ConnectorPropertyType.MessageStart, txtStartMessageCharacter },
                { ConnectorPropertyType.MessageEnd, txtEndMessageCharacter },
                { ConnectorPropertyType.RecordSeparator, txtRecordSeparatorCharacter },
                { ConnectorPropertyType.SegmentEnd, txtEndSegmentCharacter },
                { ConnectorPropertyType.UseStrictLLP, yesNoUseStrictLLPValidation },
                { ConnectorPropertyType.WaitForEndOfMessageCharacter, yesNoWaitForEndMessageCharacter },
                { ConnectorPropertyType.CharsetEncoding, cboFileEncodingType },
                { ConnectorPropertyType.SendAck, rdoSendACKYes },
                { ConnectorPropertyType.ResponseValue, txtSendACKRespondFrom },
                { ConnectorPropertyType.AckCodeSuccessful, txtSuccessACKCode },
                { ConnectorPropertyType.AckMsgSuccessful, txtSuccessACKMessage },
                { ConnectorPropertyType.AckCodeError, txtErrorACKCode },
                { ConnectorPropertyType.AckMsgError, txtErrorACKMessage },
                { ConnectorPropertyType.AckCodeRejected, txtRejectedACKCode },
                { ConnectorPropertyType.AckMsgRejected, txtRejectedACKMessage },
                { ConnectorPropertyType.CheckMSH15, yesNoMSH15ACKAccept },
                { ConnectorPropertyType.AckOnNewConnection, yesNoACKOnNewConnection },
                { ConnectorPropertyType.AckIP, txtACKAddress },
                { ConnectorPropertyType.AckPort, txtACKPort },
            };
            return propertyMapping;
        }
        #endregion

        #region Dispose
        protected override void UnregisterPresenter()
        {
            // Skips unregistering if no presenter was assigned.
            if (_presenter != null)
            {
                _presenter.UnregisterView();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Creates the fields, then adds one labelled row each, in display order, between
        /// SuspendLayout and ResumeLayout so the table is laid out once at the end. If the 27 rows
        /// outgrow the 397 by 500 size, the base class's AutoScroll lets them scroll.
        /// </summary>
        private void InitializeComponent()
        {
            rdoLLPModeServer = new RadioButton { Name = "rdoLLPModeServer", AccessibleName = "rdoLLPModeServer", AutoSize = true, Text = "Server" };
            rdoLLPModeClient = new RadioButton { Name = "rdoLLPModeClient", AccessibleName = "rdoLLPModeClient", AutoSize = true, Text = "Client" };
            txtListenerAddress = NewTextBox("txtListenerAddress");
            txtListenerPort = NewTextBox("txtListenerPort");
            txtReconnectInterval = NewTextBox("txtReconnectInterval");
            txtReceiveTimeout = NewTextBox("txtReceiveTimeout");
            txtBufferSize = NewTextBox("txtBufferSize");
            yesNoProcessBatch = NewYesNoControl("yesNoProcessBatch");
            rdoLLPFrameEncodingASCII = new RadioButton { Name = "rdoLLPFrameEncodingASCII", AccessibleName = "rdoLLPFrameEncodingASCII", AutoSize = true, Text = "ASCII" };
            rdoLLPFrameEncodingHex = new RadioButton { Name = "rdoLLPFrameEncodingHex", AccessibleName = "rdoLLPFrameEncodingHex", AutoSize = true, Text = "Hex" };
            txtStartMessageCharacter = NewTextBox("txtStartMessageCharacter");
            txtEndMessageCharacter = NewTextBox("txtEndMessageCharacter");
            txtRecordSeparatorCharacter = NewTextBox("txtRecordSeparatorCharacter");
            txtEndSegmentCharacter = NewTextBox("txtEndSegmentCharacter");
            yesNoUseStrictLLPValidation = NewYesNoControl("yesNoUseStrictLLPValidation");
            yesNoWaitForEndMessageCharacter = NewYesNoControl("yesNoWaitForEndMessageCharacter");
            cboFileEncodingType = NewComboBox("cboFileEncodingType");
            rdoSendACKYes = new RadioButton { Name = "rdoSendACKYes", AccessibleName = "rdoSendACKYes", AutoSize = true, Text = "Yes" };
            rdoSendACKNo = new RadioButton { Name = "rdoSendACKNo", AccessibleName = "rdoSendACKNo", AutoSize = true, Text = "No" };
            rdoSendACKRespondFrom = new RadioButton { Name = "rdoSendACKRespondFrom", AccessibleName = "rdoSendACKRespondFrom", AutoSize = true, Text = "Respond from" };
            txtSendACKRespondFrom = NewTextBox("txtSendACKRespondFrom");
            txtSuccessACKCode = NewTextBox("txtSuccessACKCode");
            txtSuccessACKMessage = NewTextBox("txtSuccessACKMessage");
            txtErrorACKCode = NewTextBox("txtErrorACKCode");
            txtErrorACKMessage = NewTextBox("txtErrorACKMessage");
            txtRejectedACKCode = NewTextBox("txtRejectedACKCode");
            txtRejectedACKMessage = NewTextBox("txtRejectedACKMessage");
            yesNoMSH15ACKAccept = NewYesNoControl("yesNoMSH15ACKAccept");
            yesNoACKOnNewConnection = NewYesNoControl("yesNoACKOnNewConnection");
            txtACKAddress = NewTextBox("txtACKAddress");
            txtACKPort = NewTextBox("txtACKPort");
            SuspendLayout();
            AddRow("LLP Mode:", NewFlowPanel(rdoLLPModeServer, rdoLLPModeClient));
            AddRow("Listener Address:", txtListenerAddress);
            AddRow("Listener Port:", txtListenerPort);
            AddRow("Reconnect Interval (ms):", txtReconnectInterval);
            AddRow("Receive Timeout (ms):", txtReceiveTimeout);
            AddRow("Buffer Size (bytes):", txtBufferSize);
            AddRow("Process Batch:", yesNoProcessBatch);
            AddRow("LLP Frame Encoding:", NewFlowPanel(rdoLLPFrameEncodingASCII, rdoLLPFrameEncodingHex));
            AddRow("Start of Message Char:", txtStartMessageCharacter);
            AddRow("End of Message Char:", txtEndMessageCharacter);
            AddRow("Record Separator Char:", txtRecordSeparatorCharacter);
            AddRow("End of Segment Char:", txtEndSegmentCharacter);
            AddRow("Use Strict LLP Validation:", yesNoUseStrictLLPValidation);
            AddRow("Wait for End of Message Char:", yesNoWaitForEndMessageCharacter);
            AddRow("Encoding:", cboFileEncodingType);
            AddRow("Send ACK:", NewFlowPanel(rdoSendACKYes, rdoSendACKNo, rdoSendACKRespondFrom));
            AddRow("Respond from:", txtSendACKRespondFrom);
            AddRow("Successful ACK Code:", txtSuccessACKCode);
            AddRow("Successful ACK Message:", txtSuccessACKMessage);
            AddRow("Error ACK Code:", txtErrorACKCode);
            AddRow("Error ACK Message:", txtErrorACKMessage);
            AddRow("Rejected ACK Code:", txtRejectedACKCode);
            AddRow("Rejected ACK Message:", txtRejectedACKMessage);
            AddRow("MSH-15 ACK Accept:", yesNoMSH15ACKAccept);
            AddRow("ACK on New Connection:", yesNoACKOnNewConnection);
            AddRow("ACK Address:", txtACKAddress);
            AddRow("ACK Port:", txtACKPort);
            Name = "ConnectorLLPListenerControl";
            Size = new System.Drawing.Size(397, 500);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
