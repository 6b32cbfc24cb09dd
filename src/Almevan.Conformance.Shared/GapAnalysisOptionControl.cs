/*
 * Edits one flag of a GapAnalysisOptions value through a single check box. The setter stores the
 * whole value and ticks the box when the flag is set. The getter rebuilds the value by setting or
 * clearing only that flag. OK raises Ok_Clicked carrying the rebuilt value, and Cancel forwards
 * its click unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog of one gap-analysis option: a check box for its flag, OK and Cancel.
    /// </summary>
    public class GapAnalysisOptionControl : BaseControl
    {
        #region Members

        /// <summary>
        /// The one flag this dialog controls. It is fixed at construction.
        /// </summary>
        private readonly GapAnalysisOptions _option;
        /// <summary>
        /// The last value assigned, kept so every other flag passes through the getter unchanged.
        /// </summary>
        private GapAnalysisOptions _gapAnalysisOptions;
        private CheckBox chkOption;
        private Button btnOk;
        private Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<ObjectEventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructors

        protected GapAnalysisOptionControl(GapAnalysisOptions option, string text)
        {
            _option = option;
            InitializeComponent(text);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the options of the gap analysis; the check box shows and sets the option's flag.
        /// </summary>
        public GapAnalysisOptions GapAnalysisOptions
        {
            get
            {
                // Only _option's bits change. Example: stored A|B with _option B and the box
                // unticked gives A; with the box ticked it gives A|B.
                return chkOption.Checked ? _gapAnalysisOptions | _option : _gapAnalysisOptions & ~_option;
            }
            set
            {
                _gapAnalysisOptions = value;
                // The box is ticked only if every bit of _option is set in value.
                chkOption.Checked = (value & _option) == _option;
            }
        }

        #endregion

        #region Methods

        private void InitializeComponent(string text)
        {
            chkOption = new CheckBox { Text = text, AutoSize = true, Location = new Point(12, 12) };
            btnOk = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(134, 52), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(215, 52), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            Controls.Add(chkOption);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Size = new Size(302, 89);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The getter runs at click time, so receivers get the stored options with the flag as
            // the box shows it.
            Ok_Clicked?.Invoke(this, new ObjectEventArgs(GapAnalysisOptions));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        #endregion
    }
}
