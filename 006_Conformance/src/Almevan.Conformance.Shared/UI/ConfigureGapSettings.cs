using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog of the gap settings: whether the fields are compared by position.
    /// </summary>
    public class ConfigureGapSettings : BaseControl, IConfigureGapSettingsView
    {
        #region Members

        private readonly ConfigureGapSettingsPresenter _presenter;
        private GapAnalysisOptions _gapAnalysisOptions;
        private CheckBox chkCompareFieldByPosition;
        private Button btnOk;
        private Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructors

        public ConfigureGapSettings(ConfigureGapSettingsPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the options of the gap analysis; the check box shows and sets the compare-by-position flag.
        /// </summary>
        public GapAnalysisOptions GapAnalysisOptions
        {
            get
            {
                return chkCompareFieldByPosition.Checked ? _gapAnalysisOptions | GapAnalysisOptions.CompareItemsByPosition : _gapAnalysisOptions & ~GapAnalysisOptions.CompareItemsByPosition;
            }
            set
            {
                _gapAnalysisOptions = value;
                chkCompareFieldByPosition.Checked = (value & GapAnalysisOptions.CompareItemsByPosition) == GapAnalysisOptions.CompareItemsByPosition;
            }
        }

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            chkCompareFieldByPosition = new CheckBox { Text = "Compare the fields by position", AutoSize = true, Location = new Point(12, 12) };
            btnOk = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(134, 52), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(215, 52), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.Add(chkCompareFieldByPosition);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Size = new Size(302, 89);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(this, new ObjectEventArgs(GapAnalysisOptions));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
            {
                _presenter.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
