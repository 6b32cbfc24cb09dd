/*
 * A settings dialog that builds its WinForms layout in code and serves as the passive view of an
 * OptionPresenter. Clicks on its buttons and link become events for the presenter to handle. The
 * log-path text box and the certificate check box write straight into the ConfigModel given
 * through Config, and changes in that model come back out as Config_PropertyChanged. Closing also
 * goes through the presenter: FormClosing is cancelled and reported as Quit_Clicked, and only
 * CloseOption, which unhooks that handler first, really closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using Button = System.Windows.Forms.Button;
using LinkLabel = System.Windows.Forms.LinkLabel;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The options of the Test tool: execution log folder, certificate verification, connections and
    /// the reference specifications (HL7 v2 and XML).
    /// </summary>
    public class Option : BaseForm, IOptionView, IReferenceSpecificationConfigurationControlHost
    {
        #region Members

        /// <summary>
        /// Received in the constructor but given this view only in OnLoad, so the presenter starts
        /// working with the form as it loads.
        /// </summary>
        private readonly Almevan.Test.Shared.Presentation.OptionPresenter _presenter;
        /// <summary>
        /// Stays null until Config is set, and the edit handlers check for null, so edits made
        /// before then change no model.
        /// </summary>
        private ConfigModel _config;
        private readonly TextBox _txtLogExecutionPath;
        private readonly CheckBox _chkSslCertificateVerification;
        /// <summary>
        /// Receives the reference specification controls one below the other; it scrolls when they
        /// exceed the space left by the rows above.
        /// </summary>
        private readonly FlowLayoutPanel _flpReferenceSpecifications;

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;
        public event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        public event EventHandler<EventArgs> LogExecutionPathBrowse_Clicked;
        public event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;
        public event EventHandler<EventArgs> ResetHiddenTips_Clicked;
        public event EventHandler<ObjectEventArgs> EditNetworkConnections_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Option"/> class.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public Option(Almevan.Test.Shared.Presentation.OptionPresenter presenter)
        {
            _presenter = presenter;

            Text = ResourceUtil.GetResource(Resource.ResourceManager, "ttlOption");
            Size = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            // Column 0 holds the label, column 1 the editors and column 2 the browse button. The
            // six rows are the log path, the certificate check box, the database button, the
            // network buttons, the reset link and the reference specifications.
            var tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 6 };
            _txtLogExecutionPath = new TextBox { Dock = DockStyle.Fill };
            var btnBrowse = new Button { Text = "...", Width = 30 };
            _chkSslCertificateVerification = new CheckBox { AutoSize = true, Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblOption_SslCertificateVerification") };
            var btnDatabaseConnections = new Button { AutoSize = true, Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblOption_DatabaseConnections") };
            var flpNetworkConnections = new FlowLayoutPanel { AutoSize = true };
            // The lambda captures the loop variable, which C# creates fresh for each iteration of
            // a foreach, so each button reports its own task type.
            foreach (TestElementType type in new[] { TestElementType.OutboundHL7Task, TestElementType.InboundHL7Task, TestElementType.WebServiceTask })
            {
                // The default network connection of each kind of task.
                var btnNetworkConnections = new Button { AutoSize = true, Name = "btnNetworkConnections" + type, Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblOption_NetworkConnections") + " (" + TestElementTypeUtil.GetDisplayName(type) + ")" };
                // The ObjectEventArgs carries the TestElementType, which tells the presenter which
                // kind of task's connection to edit.
                btnNetworkConnections.Click += (sender, e) => EditNetworkConnections_Clicked?.Invoke(this, new ObjectEventArgs(type));
                flpNetworkConnections.Controls.Add(btnNetworkConnections);
            }
            var btnResetHiddenTips = new LinkLabel { AutoSize = true, Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblOption_ResetHiddenTips") };
            _flpReferenceSpecifications = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            // With RightToLeft the first control added sits at the right, so Cancel appears
            // rightmost and OK to its left.
            var flpButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnCancel = new Button { Text = ResourceUtil.GetResource(Resource.ResourceManager, "btnCancel") };
            var btnOk = new Button { Text = ResourceUtil.GetResource(Resource.ResourceManager, "btnOk") };

            tlpMain.Controls.Add(new Label { AutoSize = true, Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblOption_LogExecutionPath") }, 0, 0);
            tlpMain.Controls.Add(_txtLogExecutionPath, 1, 0);
            tlpMain.Controls.Add(btnBrowse, 2, 0);
            tlpMain.Controls.Add(_chkSslCertificateVerification, 1, 1);
            tlpMain.Controls.Add(btnDatabaseConnections, 1, 2);
            tlpMain.Controls.Add(flpNetworkConnections, 1, 3);
            tlpMain.Controls.Add(btnResetHiddenTips, 1, 4);
            tlpMain.Controls.Add(_flpReferenceSpecifications, 0, 5);
            tlpMain.SetColumnSpan(_flpReferenceSpecifications, 3);
            flpButtons.Controls.Add(btnCancel);
            flpButtons.Controls.Add(btnOk);
            Controls.Add(tlpMain);
            Controls.Add(flpButtons);
            // Enter triggers OK, which, like a click, only raises Quit_Clicked and does not close
            // the form by itself.
            AcceptButton = btnOk;

            _txtLogExecutionPath.TextChanged += (sender, e) =>
            {
                // When the Config setter fills the box, _config is already the new model and the
                // text equals its value, so nothing is written back.
                if (_config != null && _config.LogExecutionPath != _txtLogExecutionPath.Text)
                {
                    _config.LogExecutionPath = _txtLogExecutionPath.Text;
                }
            };
            _chkSslCertificateVerification.CheckedChanged += (sender, e) =>
            {
                // When the Config setter sets Checked from the model, this handler writes the same
                // value back into it.
                if (_config != null)
                {
                    _config.SslCertificateVerification = _chkSslCertificateVerification.Checked;
                }
            };
            // Neither button closes the form; each passes its DialogResult to the presenter, which
            // decides whether to call CloseOption.
            btnOk.Click += (sender, e) => Quit_Clicked?.Invoke(this, new QuitClickedEventArgs(DialogResult.OK));
            btnCancel.Click += (sender, e) => Quit_Clicked?.Invoke(this, new QuitClickedEventArgs(DialogResult.Cancel));
            btnBrowse.Click += (sender, e) => LogExecutionPathBrowse_Clicked?.Invoke(this, EventArgs.Empty);
            btnDatabaseConnections.Click += (sender, e) => OpenDatabaseConnectionEditor_Clicked?.Invoke(this, EventArgs.Empty);
            btnResetHiddenTips.LinkClicked += (sender, e) => ResetHiddenTips_Clicked?.Invoke(this, EventArgs.Empty);
            FormClosing += Option_FormClosing;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The settings edited.
        /// </summary>
        public ConfigModel Config
        {
            get { return _config; }
            set
            {
                // Unhooks the previous model so that, once replaced, it no longer raises
                // Config_PropertyChanged through this view.
                if (_config != null)
                {
                    _config.PropertyChanged -= Config_PropertyChangedHandler;
                }
                _config = value;
                if (_config != null)
                {
                    _config.PropertyChanged += Config_PropertyChangedHandler;
                }
                // Runs after _config is assigned, so the TextChanged handler sees the new model
                // and the values already match.
                UpdateBrowsableField();
                // A null model leaves the box unchecked.
                _chkSslCertificateVerification.Checked = _config != null && _config.SslCertificateVerification;
            }
        }

        public List<DatabaseConnection> DatabaseConnections { get; set; }

        public List<NetworkConnection> NetworkConnections { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the execution log folder of the settings.
        /// </summary>
        public void UpdateBrowsableField()
        {
            // A null model shows an empty path.
            _txtLogExecutionPath.Text = _config != null ? _config.LogExecutionPath : string.Empty;
        }

        public void CloseOption()
        {
            // Without removing the handler first, Close would raise FormClosing again, which would
            // cancel the close and send Quit_Clicked to the presenter once more.
            FormClosing -= Option_FormClosing;
            Close();
        }

        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowDatabaseConnectionEditor(this, data);
        }

        public NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowNetworkConnectionEditor(this, selectedConnectionId);
        }

        public ReferenceSpecificationConfigurationControlPresenter ShowHL7ReferenceSpecificationConfigurationControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        /// <summary>
        /// Makes the same NavigationManager call as the HL7 variant, with this form as the host.
        /// </summary>
        public ReferenceSpecificationConfigurationControlPresenter ShowXMLReferenceSpecificationConfigurationControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        /// <summary>
        /// Adds a reference specification configuration (HL7 v2 first, then XML) below the other settings.
        /// </summary>
        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            // The top-down panel does not stretch its children, so the width is set explicitly;
            // 580 fits inside the 640-pixel form.
            newControl.Width = 580;
            _flpReferenceSpecifications.Controls.Add(newControl);
        }

        #endregion

        #region Private methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, so the presenter receives the view with the form loading and
            // its resource manager.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void Config_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // Passes the model's own arguments on, so the presenter sees which property changed,
            // with this form as sender.
            Config_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Closing the window asks the presenter, which closes it with <see cref="CloseOption"/> (after asking to save the changes).
        /// </summary>
        private void Option_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close that does not come through CloseOption, such as the title bar
            // button or Alt+F4. Abort tells the presenter the window was closed this way rather
            // than through OK or Cancel.
            e.Cancel = true;
            Quit_Clicked?.Invoke(this, new QuitClickedEventArgs(DialogResult.Abort));
        }

        #endregion
    }
}
