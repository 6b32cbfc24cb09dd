/*
 * Lays out and binds the settings of a file reader connector on the shared
 * ConnectorSettingsControl base. The constructor builds 28 fields in 26 rows, fills the method,
 * sort and encoding combo boxes and registers itself with its presenter. The base class then calls
 * AddBindings, GetPropertyControls and GetPropertyMapping whenever a model is assigned to
 * Connector, and UnregisterPresenter when disposed. Each field is tied to a
 * ConnectorFileReaderModel property named by a constant on the model. All fields but the polling
 * time go through the base class's Bind or BindYesNo.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Connectors.Mirth.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Shows the settings of a file reader source connector: where and how the files are read, how often, and what
    /// becomes of them after reading.
    /// </summary>
    public class ConnectorFileReaderControl : ConnectorSettingsControl<ConnectorFileReaderModel>, IConnectorFileReaderControlView
    {
        #region Fields
        /// <summary>
        /// Assigned in the constructor, where it registers this view; UnregisterPresenter uses it
        /// to unregister.
        /// </summary>
        private ConnectorFileReaderControlPresenter _presenter;
        private CxComboBox cboFileMethodType;
        private TextBox txtDirectory;
        private TextBox txtHostPrefix;
        private TextBox txtHostSuffix;
        private TextBox txtFilenameFilterPattern;
        private CheckBox chkUseFilenameFilterPatternRegex;
        private YesNoControl yesNoAnonymous;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private TextBox txtTimeout;
        private YesNoControl yesNoSecureMode;
        private YesNoControl yesNoPassiveMode;
        private YesNoControl yesNoValidateConnection;
        private RadioButton rdoPollingTimeInterval;
        private RadioButton rdoPollingTimeTime;
        private TextBox txtPollingTimeFrequency;
        private TextBox txtPollingTime;
        private YesNoControl yesNoDeleteFileAfterRead;
        private TextBox txtMoveToDirectory;
        private TextBox txtMoveToFilename;
        private TextBox txtErrorMoveToDirectory;
        private YesNoControl yesNoCheckFileAge;
        private TextBox txtFileAge;
        private CxComboBox cboSortFileType;
        private RadioButton rdoFileTypeBinary;
        private RadioButton rdoFileTypeASCII;
        private CxComboBox cboFileEncodingType;
        private YesNoControl yesNoProcessBatchFiles;
        #endregion

        #region Constructor
        public ConnectorFileReaderControl(ConnectorFileReaderControlPresenter presenter)
        {
            // Has to run first: it creates the combo boxes filled below and adds every row to the
            // table the base constructor has already built.
            InitializeComponent();
            // NewComboBox shows each item's Key and uses its Value, so the SelectedValue bindings
            // write the Value to the model.
            cboFileMethodType.DataSource = FileMethodTypeUtil.GetKVPs();
            cboSortFileType.DataSource = SortFileTypeUtil.GetKVPs();
            cboFileEncodingType.DataSource = FileEncodingTypeUtil.GetKVPs();
            _presenter = presenter;
            // Registration happens only after every field exists. No binding happens here, since
            // AddBindings runs only once a model is assigned to Connector.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region Binding
        /// <summary>
        /// Called by the base class right after it has cleared all earlier bindings, each time a
        /// model is assigned, so no control property is bound twice.
        /// </summary>
        protected override void AddBindings()
        {
            Bind(cboFileMethodType, "SelectedValue", ConnectorFileReaderModel.PROPERTY_FILE_METHOD_TYPE);
            Bind(txtDirectory, "Text", ConnectorFileReaderModel.PROPERTY_DIRECTORY);
            Bind(txtHostPrefix, "Text", ConnectorFileReaderModel.PROPERTY_HOST_PREFIX);
            Bind(txtHostSuffix, "Text", ConnectorFileReaderModel.PROPERTY_HOST_SUFFIX);
            Bind(txtFilenameFilterPattern, "Text", ConnectorFileReaderModel.PROPERTY_FILENAME_FILTER_PATTERN);
            Bind(chkUseFilenameFilterPatternRegex, "Checked", ConnectorFileReaderModel.PROPERTY_USE_FILENAME_FILTER_PATTERN_REGEX);
            // A yes/no field binds to two model properties, one per choice.
            BindYesNo(yesNoAnonymous, ConnectorFileReaderModel.PROPERTY_ANONYMOUS_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_ANONYMOUS_NO_SELECTED);
            Bind(txtUsername, "Text", ConnectorFileReaderModel.PROPERTY_USERNAME);
            Bind(txtPassword, "Text", ConnectorFileReaderModel.PROPERTY_PASSWORD);
            Bind(txtTimeout, "Text", ConnectorFileReaderModel.PROPERTY_TIMEOUT);
            BindYesNo(yesNoSecureMode, ConnectorFileReaderModel.PROPERTY_SECURE_MODE_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_SECURE_MODE_NO_SELECTED);
            BindYesNo(yesNoPassiveMode, ConnectorFileReaderModel.PROPERTY_PASSIVE_MODE_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_PASSIVE_MODE_NO_SELECTED);
            BindYesNo(yesNoValidateConnection, ConnectorFileReaderModel.PROPERTY_VALIDATE_CONNECTION_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
            // Each polling-type radio button writes its own boolean. They share one flow panel, so
            // checking one unchecks the other.
            Bind(rdoPollingTimeInterval, "Checked", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_INTERVAL_SELECTED);
            Bind(rdoPollingTimeTime, "Checked", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_TIME_SELECTED);
            Bind(txtPollingTimeFrequency, "Text", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_FREQUENCY);
            // Unlike Bind, this binding turns formatting on and shows the value with the standard
            // short time pattern "t", so only the time of day appears, for example 14:30 in a
            // 24-hour culture. With OnValidation the typed text reaches the model when the field
            // is validated, not on each keystroke. Because it bypasses Bind, txtPollingTime must
            // stay in GetPropertyControls so this binding is cleared too.
            txtPollingTime.DataBindings.Add("Text", Connector, ConnectorFileReaderModel.PROPERTY_POLLING_TIME, true, DataSourceUpdateMode.OnValidation, null, "t");
            BindYesNo(yesNoDeleteFileAfterRead, ConnectorFileReaderModel.PROPERTY_DELETE_FILE_AFTER_READ_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_DELETE_FILE_AFTER_READ_NO_SELECTED);
            Bind(txtMoveToDirectory, "Text", ConnectorFileReaderModel.PROPERTY_MOVE_TO_DIRECTORY);
            Bind(txtMoveToFilename, "Text", ConnectorFileReaderModel.PROPERTY_MOVE_TO_FILENAME);
            Bind(txtErrorMoveToDirectory, "Text", ConnectorFileReaderModel.PROPERTY_ERROR_MOVE_TO_DIRECTORY);
            BindYesNo(yesNoCheckFileAge, ConnectorFileReaderModel.PROPERTY_CHECK_FILE_AGE_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_CHECK_FILE_AGE_NO_SELECTED);
            Bind(txtFileAge, "Text", ConnectorFileReaderModel.PROPERTY_FILE_AGE);
            Bind(cboSortFileType, "SelectedValue", ConnectorFileReaderModel.PROPERTY_SORT_FILE_TYPE);
            Bind(rdoFileTypeBinary, "Checked", ConnectorFileReaderModel.PROPERTY_FILE_TYPE_BINARY_SELECTED);
            Bind(rdoFileTypeASCII, "Checked", ConnectorFileReaderModel.PROPERTY_FILE_TYPE_ASCII_SELECTED);
            Bind(cboFileEncodingType, "SelectedValue", ConnectorFileReaderModel.PROPERTY_FILE_ENCODING_TYPE);
            BindYesNo(yesNoProcessBatchFiles, ConnectorFileReaderModel.PROPERTY_PROCESS_BATCH_FILES_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_PROCESS_BATCH_FILES_NO_SELECTED);
        }
        #endregion

        #region Controls
        /// <summary>
        /// Lists all 28 fields. The base class clears their bindings on every reassignment of
        /// Connector and applies read-only state to them. A bound field left out would keep its old
        /// binding, and binding the same control property again throws.
        /// </summary>
        protected override IEnumerable<Control> GetPropertyControls()
        {
            return new Control[]
            {
                cboFileMethodType, txtDirectory, txtHostPrefix, txtHostSuffix, txtFilenameFilterPattern, chkUseFilenameFilterPatternRegex,
                yesNoAnonymous, txtUsername, txtPassword, txtTimeout, yesNoSecureMode, yesNoPassiveMode, yesNoValidateConnection,
                rdoPollingTimeInterval, rdoPollingTimeTime, txtPollingTimeFrequency, txtPollingTime, yesNoDeleteFileAfterRead,
                txtMoveToDirectory, txtMoveToFilename, txtErrorMoveToDirectory, yesNoCheckFileAge, txtFileAge, cboSortFileType,
                rdoFileTypeBinary, rdoFileTypeASCII, cboFileEncodingType, yesNoProcessBatchFiles
            };
        }

        /// <summary>
        /// Maps 24 property types to fields for emphasis. Of each radio pair only the first button
        /// stands for the property: Interval for PollingType and Binary for Binary. Host marks the
        /// Directory field, and the fields labelled Host and Path have no entry.
        /// </summary>
        protected override Dictionary<ConnectorPropertyType, Control> GetPropertyMapping()
        {
            // A new dictionary is built on each call. The initializer calls Add, so a repeated key
            // would throw ArgumentException when the mapping is requested.
            var propertyMapping = new Dictionary<ConnectorPropertyType, Control>()
            {
                { ConnectorPropertyType.Scheme, cboFileMethodType },
                { ConnectorPropertyType.Host, txtDirectory },
                { ConnectorPropertyType.FileFilter, txtFilenameFilterPattern },
                { ConnectorPropertyType.Regex, chkUseFilenameFilterPatternRegex },
                { ConnectorPropertyType.FTPAnonymous, yesNoAnonymous },
                { ConnectorPropertyType.Username, txtUsername },
                { ConnectorPropertyType.Password, txtPassword },
                { ConnectorPropertyType.Timeout, txtTimeout },
                { ConnectorPropertyType.Secure, yesNoSecureMode },
                { ConnectorPropertyType.Passive, yesNoPassiveMode },
                { ConnectorPropertyType.ValidateConnections, yesNoValidateConnection },
                { ConnectorPropertyType.PollingType, rdoPollingTimeInterval },
                { ConnectorPropertyType.PollingFrequency, txtPollingTimeFrequency },
                { ConnectorPropertyType.PollingTime, txtPollingTime },
                { ConnectorPropertyType.AutoDelete, yesNoDeleteFileAfterRead },
                { ConnectorPropertyType.MoveToDirectory, txtMoveToDirectory },
                { ConnectorPropertyType.MoveToPattern, txtMoveToFilename },
                { ConnectorPropertyType.MoveToErrorDirectory, txtErrorMoveToDirectory },
                { ConnectorPropertyType.CheckFileAge, yesNoCheckFileAge },
                { ConnectorPropertyType.FileAge, txtFileAge },
                { ConnectorPropertyType.SortAttribute, cboSortFileType },
                { ConnectorPropertyType.Binary, rdoFileTypeBinary },
                { ConnectorPropertyType.CharsetEncoding, cboFileEncodingType },
                { ConnectorPropertyType.ProcessBatchFiles, yesNoProcessBatchFiles },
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
        /// SuspendLayout and ResumeLayout so the table is laid out once. The Regular Expression
        /// check box gets its own row with an empty label under the filter pattern, and the
        /// password box masks its text.
        /// </summary>
        private void InitializeComponent()
        {
            cboFileMethodType = NewComboBox("cboFileMethodType");
            txtDirectory = NewTextBox("txtDirectory");
            txtHostPrefix = NewTextBox("txtHostPrefix");
            txtHostSuffix = NewTextBox("txtHostSuffix");
            txtFilenameFilterPattern = NewTextBox("txtFilenameFilterPattern");
            chkUseFilenameFilterPatternRegex = new CheckBox { Name = "chkUseFilenameFilterPatternRegex", AccessibleName = "chkUseFilenameFilterPatternRegex", AutoSize = true, Text = "Regular Expression" };
            yesNoAnonymous = NewYesNoControl("yesNoAnonymous");
            txtUsername = NewTextBox("txtUsername");
            txtPassword = NewTextBox("txtPassword");
            txtPassword.UseSystemPasswordChar = true;
            txtTimeout = NewTextBox("txtTimeout");
            yesNoSecureMode = NewYesNoControl("yesNoSecureMode");
            yesNoPassiveMode = NewYesNoControl("yesNoPassiveMode");
            yesNoValidateConnection = NewYesNoControl("yesNoValidateConnection");
            rdoPollingTimeInterval = new RadioButton { Name = "rdoPollingTimeInterval", AccessibleName = "rdoPollingTimeInterval", AutoSize = true, Text = "Interval" };
            rdoPollingTimeTime = new RadioButton { Name = "rdoPollingTimeTime", AccessibleName = "rdoPollingTimeTime", AutoSize = true, Text = "Time" };
            txtPollingTimeFrequency = NewTextBox("txtPollingTimeFrequency");
            txtPollingTime = NewTextBox("txtPollingTime");
            yesNoDeleteFileAfterRead = NewYesNoControl("yesNoDeleteFileAfterRead");
            txtMoveToDirectory = NewTextBox("txtMoveToDirectory");
            txtMoveToFilename = NewTextBox("txtMoveToFilename");
            txtErrorMoveToDirectory = NewTextBox("txtErrorMoveToDirectory");
            yesNoCheckFileAge = NewYesNoControl("yesNoCheckFileAge");
            txtFileAge = NewTextBox("txtFileAge");
            cboSortFileType = NewComboBox("cboSortFileType");
            rdoFileTypeBinary = new RadioButton { Name = "rdoFileTypeBinary", AccessibleName = "rdoFileTypeBinary", AutoSize = true, Text = "Binary" };
            rdoFileTypeASCII = new RadioButton { Name = "rdoFileTypeASCII", AccessibleName = "rdoFileTypeASCII", AutoSize = true, Text = "ASCII" };
            cboFileEncodingType = NewComboBox("cboFileEncodingType");
            yesNoProcessBatchFiles = NewYesNoControl("yesNoProcessBatchFiles");
            SuspendLayout();
            AddRow("Method:", cboFileMethodType);
            AddRow("Directory:", txtDirectory);
            AddRow("Host:", txtHostPrefix);
            AddRow("Path:", txtHostSuffix);
            AddRow("Filename Filter Pattern:", txtFilenameFilterPattern);
            AddRow(string.Empty, chkUseFilenameFilterPatternRegex);
            AddRow("Anonymous:", yesNoAnonymous);
            AddRow("Username:", txtUsername);
            AddRow("Password:", txtPassword);
            AddRow("Timeout (ms):", txtTimeout);
            AddRow("Secure Mode:", yesNoSecureMode);
            AddRow("Passive Mode:", yesNoPassiveMode);
            AddRow("Validate Connection:", yesNoValidateConnection);
            AddRow("Polling Type:", NewFlowPanel(rdoPollingTimeInterval, rdoPollingTimeTime));
            AddRow("Polling Frequency (ms):", txtPollingTimeFrequency);
            AddRow("Polling Time (daily):", txtPollingTime);
            AddRow("Delete File After Read:", yesNoDeleteFileAfterRead);
            AddRow("Move-to Directory:", txtMoveToDirectory);
            AddRow("Move-to File Name:", txtMoveToFilename);
            AddRow("Error Move-to Directory:", txtErrorMoveToDirectory);
            AddRow("Check File Age:", yesNoCheckFileAge);
            AddRow("File Age (ms):", txtFileAge);
            AddRow("Sort Files By:", cboSortFileType);
            AddRow("File Type:", NewFlowPanel(rdoFileTypeBinary, rdoFileTypeASCII));
            AddRow("Encoding:", cboFileEncodingType);
            AddRow("Process Batch Files:", yesNoProcessBatchFiles);
            Name = "ConnectorFileReaderControl";
            Size = new System.Drawing.Size(397, 400);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
