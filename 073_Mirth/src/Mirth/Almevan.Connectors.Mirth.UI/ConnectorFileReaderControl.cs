using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Connectors.Mirth.UI.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Shows the settings of a file reader source connector: where and how the files are read, how often, and what
    /// becomes of them after reading.
    /// </summary>
    public class ConnectorFileReaderControl : BaseControl, IConnectorFileReaderControlView
    {
        #region Fields
        private ConnectorFileReaderControlPresenter _presenter;
        private ConnectorFileReaderModel _connector;
        private TableLayoutPanel tlpMain;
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
            InitializeComponent();
            cboFileMethodType.DataSource = FileMethodTypeUtil.GetKVPs();
            cboSortFileType.DataSource = SortFileTypeUtil.GetKVPs();
            cboFileEncodingType.DataSource = FileEncodingTypeUtil.GetKVPs();
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }
        #endregion

        #region UI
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
        #endregion

        #region Properties
        public ConnectorFileReaderModel Connector
        {
            get { return _connector; }
            set
            {
                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                _connector = value;

                if (_connector != null)
                {
                    _connector.PropertyChanged += Connector_PropertyChanged;
                }

                ResetAllBindings();

                RefreshEmphasize();
            }
        }
        #endregion

        #region Binding
        private void ClearAllBindings()
        {
            foreach (Control control in GetPropertyControls())
            {
                control.DataBindings.Clear();
            }
        }

        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Connector != null)
            {
                Bind(cboFileMethodType, "SelectedValue", ConnectorFileReaderModel.PROPERTY_FILE_METHOD_TYPE);
                Bind(txtDirectory, "Text", ConnectorFileReaderModel.PROPERTY_DIRECTORY);
                Bind(txtHostPrefix, "Text", ConnectorFileReaderModel.PROPERTY_HOST_PREFIX);
                Bind(txtHostSuffix, "Text", ConnectorFileReaderModel.PROPERTY_HOST_SUFFIX);
                Bind(txtFilenameFilterPattern, "Text", ConnectorFileReaderModel.PROPERTY_FILENAME_FILTER_PATTERN);
                Bind(chkUseFilenameFilterPatternRegex, "Checked", ConnectorFileReaderModel.PROPERTY_USE_FILENAME_FILTER_PATTERN_REGEX);
                BindYesNo(yesNoAnonymous, ConnectorFileReaderModel.PROPERTY_ANONYMOUS_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_ANONYMOUS_NO_SELECTED);
                Bind(txtUsername, "Text", ConnectorFileReaderModel.PROPERTY_USERNAME);
                Bind(txtPassword, "Text", ConnectorFileReaderModel.PROPERTY_PASSWORD);
                Bind(txtTimeout, "Text", ConnectorFileReaderModel.PROPERTY_TIMEOUT);
                BindYesNo(yesNoSecureMode, ConnectorFileReaderModel.PROPERTY_SECURE_MODE_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_SECURE_MODE_NO_SELECTED);
                BindYesNo(yesNoPassiveMode, ConnectorFileReaderModel.PROPERTY_PASSIVE_MODE_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_PASSIVE_MODE_NO_SELECTED);
                BindYesNo(yesNoValidateConnection, ConnectorFileReaderModel.PROPERTY_VALIDATE_CONNECTION_YES_SELECTED, ConnectorFileReaderModel.PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
                Bind(rdoPollingTimeInterval, "Checked", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_INTERVAL_SELECTED);
                Bind(rdoPollingTimeTime, "Checked", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_TIME_SELECTED);
                Bind(txtPollingTimeFrequency, "Text", ConnectorFileReaderModel.PROPERTY_POLLING_TIME_FREQUENCY);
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

                SetReadOnly(Connector.ReadOnly);
            }
        }

        private void Bind(Control control, string controlProperty, string connectorProperty)
        {
            control.DataBindings.Add(controlProperty, Connector, connectorProperty, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void BindYesNo(YesNoControl control, string yesProperty, string noProperty)
        {
            Bind(control, YesNoControl.PROPERTY_YES_CHECKED, yesProperty);
            Bind(control, YesNoControl.PROPERTY_NO_CHECKED, noProperty);
        }
        #endregion

        #region Controls
        private void SetReadOnly(bool readOnly)
        {
            foreach (Control control in GetPropertyControls())
            {
                if (control is TextBox)
                {
                    ((TextBox)control).ReadOnly = readOnly;
                }
                else if (control is YesNoControl)
                {
                    ((YesNoControl)control).ReadOnly = readOnly;
                }
                else if (control is CxComboBox)
                {
                    ((CxComboBox)control).ReadOnly = readOnly;
                }
                else
                {
                    control.Enabled = !readOnly;
                }
            }
        }

        private IEnumerable<Control> GetPropertyControls()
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

        private void RefreshEmphasize()
        {
            ControlEmphasisUtil.SetControlEmphasis(Connector != null ? Connector.EmphasizeProperties : null, GetPropertyMapping());
        }

        private Dictionary<ConnectorPropertyType, Control> GetPropertyMapping()
        {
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
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAllBindings();

                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel { Name = "tlpMain", AccessibleName = "tlpMain", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = System.Drawing.Color.White, ColumnCount = 2 };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 146F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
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
            tlpMain.SuspendLayout();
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
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tlpMain);
            Name = "ConnectorFileReaderControl";
            Size = new System.Drawing.Size(397, 400);
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void AddRow(string text, Control control)
        {
            int row = tlpMain.RowCount++;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = text }, 0, row);
            tlpMain.Controls.Add(control, 1, row);
        }

        private static TextBox NewTextBox(string name)
        {
            return new TextBox { Name = name, AccessibleName = name, BackColor = System.Drawing.Color.White, Width = 242 };
        }

        private static CxComboBox NewComboBox(string name)
        {
            return new CxComboBox { Name = name, AccessibleName = name, DisplayMember = "Key", ValueMember = "Value", DrawMode = DrawMode.OwnerDrawFixed, DropDownStyle = ComboBoxStyle.DropDownList, Width = 242 };
        }

        private static YesNoControl NewYesNoControl(string name)
        {
            return new YesNoControl { Name = name, AccessibleName = name, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = System.Drawing.Color.White };
        }

        private static FlowLayoutPanel NewFlowPanel(params Control[] controls)
        {
            var panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0) };
            panel.Controls.AddRange(controls);
            return panel;
        }
        #endregion
    }
}
