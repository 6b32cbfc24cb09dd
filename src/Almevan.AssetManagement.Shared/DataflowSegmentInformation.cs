/*
 * Shows a dataflow segment's summary in a small tool window: assigning Information rebuilds one
 * label from the segment's display name, its type's display name and each document's full name,
 * one per line. The presenter given to the constructor receives the window in RegisterView on the
 * first idle after loading. It can have the window closed right away through
 * CloseViewAfterInitialized, or later through CloseDataflowSegmentInformation.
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
    /// Box shown beside the cursor over a dataflow segment: its name, type and documents.
    /// </summary>
    public class DataflowSegmentInformation : BaseForm, IDataflowSegmentInformationView
    {
        #region Fields

        private readonly DataflowSegmentInformationPresenter _presenter;
        private DataflowSegmentInformationModel _information;
        private Label lblInformation;

        #endregion

        #region Constructors

        public DataflowSegmentInformation(DataflowSegmentInformationPresenter presenter)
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

        public DataflowSegmentInformationModel Information
        {
            get { return _information; }
            set
            {
                _information = value;
                var segment = value != null ? value.Segment : null;
                // A null Information or Segment clears the label; null or empty entries are
                // dropped so they leave no blank lines, e.g. display name "A", type "B" and no
                // documents give "A" and "B" on two lines.
                lblInformation.Text = segment == null ? string.Empty : string.Join(Environment.NewLine, new[]
                {
                    segment.DisplayName,
                    segment.Type.GetDisplayName()
                }.Concat(segment.Documents.Select(p => p.DisplayFullName)).Where(p => !string.IsNullOrEmpty(p)));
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
            // Unsubscribing first keeps later idle events from registering the view again.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
            // Checked after registering, so a presenter that asked for closing before or during
            // registration has the window closed as soon as it is set up.
            if (_presenter.CloseViewAfterInitialized)
            {
                Close();
            }
        }

        public void CloseDataflowSegmentInformation()
        {
            Close();
        }

        /// <summary>
        /// With StartPosition Manual the caller sets Location itself, so the box can be placed next
        /// to the cursor.
        /// </summary>
        private void InitializeComponent()
        {
            lblInformation = new Label { Name = "lblInformation", Dock = DockStyle.Fill, Padding = new Padding(6) };
            Controls.Add(lblInformation);
            Name = "DataflowSegmentInformation";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new System.Drawing.Size(260, 140);
        }

        #endregion
    }
}
