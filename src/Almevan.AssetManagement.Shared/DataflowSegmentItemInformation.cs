/*
 * Shows the details of one end of a dataflow segment in a small tool window: assigning Information
 * rebuilds one label with the connection type first, then one "key: value" line per property, then
 * the full name of each document. The window registers with its presenter once, on the first idle
 * after loading. The presenter can have it closed at once through CloseViewAfterInitialized, or
 * later through CloseDataflowSegmentItemInformation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Box shown beside the cursor over an end of a dataflow segment: the connection type, properties and documents of the segment item.
    /// </summary>
    public class DataflowSegmentItemInformation : BaseForm, IDataflowSegmentItemInformationView
    {
        #region Fields

        private readonly DataflowSegmentItemInformationPresenter _presenter;
        private DataflowSegmentItemInformationModel _information;
        private Label lblInformation;

        #endregion

        #region Constructors

        public DataflowSegmentItemInformation(DataflowSegmentItemInformationPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public DataflowSegmentItemInformationModel Information
        {
            get { return _information; }
            set
            {
                _information = value;
                var item = value != null ? value.Item : null;
                // A null Information or Item clears the label. Null or empty lines are filtered
                // out, but a property line always contains ": " and so is kept even with an empty
                // value; e.g. type "T" and one property with display key "K" and value 5 give the
                // two lines "T" and "K: 5".
                lblInformation.Text = item == null ? string.Empty : string.Join(Environment.NewLine, new[]
                {
                    item.Type.GetDisplayName()
                }.Concat(item.Properties.Select(p => string.Format("{0}: {1}", p.Key.GetDisplayName(), p.Value)))
                 .Concat(item.Documents.Select(p => p.DisplayFullName)).Where(p => !string.IsNullOrEmpty(p)));
            }
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Removing the handler before registering makes registration happen only once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
            // Tested after RegisterView so a close requested before or during registration takes
            // effect as soon as the window is set up.
            if (_presenter.CloseViewAfterInitialized)
            {
                Close();
            }
        }

        public void CloseDataflowSegmentItemInformation()
        {
            Close();
        }

        /// <summary>
        /// A fixed tool-window border, no taskbar button and a manual start position let the caller
        /// place the box itself beside the cursor.
        /// </summary>
        private void InitializeComponent()
        {
            lblInformation = new Label { Name = "lblInformation", Dock = DockStyle.Fill, Padding = new Padding(6) };
            Controls.Add(lblInformation);
            Name = "DataflowSegmentItemInformation";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new System.Drawing.Size(260, 140);
        }

        #endregion
    }
}
