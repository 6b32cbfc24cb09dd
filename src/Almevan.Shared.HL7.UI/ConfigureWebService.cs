/*
 * Builds a small dialog in code: a URL text box docked at the top and a right-to-left row of
 * buttons docked at the bottom. The text box edits the Url of the current
 * ConfigureWebServiceModel. The Export, Reset, Statistics and License buttons only raise view
 * events for the presenter, while Close closes the dialog.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Dialog configuring the HL7 web service: its address, and buttons to export the settings to it, reset them,
    /// get its statistics and manage its licence.
    /// </summary>
    public class ConfigureWebService : BaseForm, IConfigureWebServiceView
    {
        #region Members

        private readonly ConfigureWebServicePresenter _presenter;
        private readonly TextBox _txtUrl;
        private ConfigureWebServiceModel _configureWebServiceData;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Export_Clicked;
        public event EventHandler<EventArgs> ResetToDefault_Clicked;
        public event EventHandler<EventArgs> GetStatistics_Clicked;
        public event EventHandler<EventArgs> ManageLicense_Clicked;

        #endregion

        #region Constructors

        public ConfigureWebService(ConfigureWebServicePresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(500, 160);
            _txtUrl = new TextBox { Dock = DockStyle.Top };
            // A RightToLeft flow puts the first button added, Close, at the far right and License
            // at the far left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnClose = new Button { Text = "Close", AutoSize = true };
            var btnExport = new Button { Text = "Export", AutoSize = true };
            var btnReset = new Button { Text = "Reset to default", AutoSize = true };
            var btnStatistics = new Button { Text = "Statistics", AutoSize = true };
            var btnLicense = new Button { Text = "License", AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnClose, btnExport, btnReset, btnStatistics, btnLicense });
            Controls.Add(_txtUrl);
            Controls.Add(buttons);

            // Typed text goes straight into the current model's Url. With no model set, typing
            // changes only the text box.
            _txtUrl.TextChanged += (sender, e) =>
            {
                if (_configureWebServiceData != null)
                {
                    _configureWebServiceData.Url = _txtUrl.Text;
                }
            };
            btnClose.Click += (sender, e) => CloseConfigureWebService();
            // Each of these buttons only raises its event with empty args, and a button with no
            // subscriber does nothing.
            btnExport.Click += (sender, e) => Export_Clicked?.Invoke(this, EventArgs.Empty);
            btnReset.Click += (sender, e) => ResetToDefault_Clicked?.Invoke(this, EventArgs.Empty);
            btnStatistics.Click += (sender, e) => GetStatistics_Clicked?.Invoke(this, EventArgs.Empty);
            btnLicense.Click += (sender, e) => ManageLicense_Clicked?.Invoke(this, EventArgs.Empty);

            // Registration comes last, so the presenter sees a view whose controls and handlers
            // already exist.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public ConfigureWebServiceModel ConfigureWebServiceData
        {
            get { return _configureWebServiceData; }
            set
            {
                // The field is assigned before the text. The TextChanged raised by setting Text
                // therefore writes into the new model, not the previous one. A null model clears
                // the box, and the handler then writes nothing.
                _configureWebServiceData = value;
                _txtUrl.Text = value != null ? value.Url : string.Empty;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The Close button calls this too, so both paths close the dialog the same way.
        /// </summary>
        public void CloseConfigureWebService()
        {
            Close();
        }

        #endregion
    }
}
