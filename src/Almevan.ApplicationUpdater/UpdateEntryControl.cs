/*
 * Displays one UpdateEntryModel in a control laid out at 340x48 by default, and writes the check
 * box state back into the model's Enabled flag. Setting UpdateEntry fills the controls through
 * DisplayData. Toggling the check box updates the model. Clicking the link opens the entry's
 * release note URL with Process.Start, and a failure there is logged rather than thrown. The child
 * controls and their event handlers are built in code by InitializeComponent, which the
 * constructor runs before any property can be used.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.ApplicationUpdater
{
    /// <summary>
    /// Shows one available update in the updater's list: a check box to select it for download,
    /// the current and the new version, and a link to its release note.
    /// </summary>
    public class UpdateEntryControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The entry stays null until UpdateEntry is set, so both event handlers check it before
        /// use.
        /// </summary>
        private UpdateEntryModel _updateEntry;
        private CheckBox _chkEnabled;
        private Label _lblVersions;
        private LinkLabel _lnkReleaseNote;
        private Panel _pnlBottomLine;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UpdateEntryControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the update entry shown by the control; the check box sets its Enabled value.
        /// </summary>
        public UpdateEntryModel UpdateEntry
        {
            get
            {
                return _updateEntry;
            }
            set
            {
                _updateEntry = value;
                // The field is assigned before DisplayData runs. Setting Checked there raises
                // CheckedChanged, which writes the same value back into this model rather than
                // into a previous one.
                DisplayData();
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if the line under the entry is shown.
        /// </summary>
        public bool BottomLineVisible
        {
            get
            {
                return _pnlBottomLine.Visible;
            }
            set
            {
                _pnlBottomLine.Visible = value;
            }
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            _chkEnabled = new CheckBox { AutoSize = true, Location = new Point(3, 4), Name = "chkEnabled" };
            _chkEnabled.CheckedChanged += chkEnabled_CheckedChanged;

            _lblVersions = new Label { AutoSize = true, Location = new Point(21, 26), Name = "lblVersions" };

            _lnkReleaseNote = new LinkLabel { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(250, 26), Name = "lnkReleaseNote" };
            _lnkReleaseNote.LinkClicked += lnkReleaseNote_LinkClicked;

            _pnlBottomLine = new Panel { Dock = DockStyle.Bottom, Height = 1, BackColor = Color.LightGray, Name = "pnlBottomLine" };

            SuspendLayout();
            Controls.Add(_chkEnabled);
            Controls.Add(_lblVersions);
            Controls.Add(_lnkReleaseNote);
            Controls.Add(_pnlBottomLine);
            BackColor = Color.White;
            Name = "UpdateEntryControl";
            Size = new Size(340, 48);
            ResumeLayout(false);
            PerformLayout();
        }

        private void DisplayData()
        {
            // A null entry leaves the previously shown texts in place.
            if (_updateEntry == null)
            {
                return;
            }

            _chkEnabled.Text = _updateEntry.DisplayName;
            _chkEnabled.Checked = _updateEntry.Enabled;
            // The resource text is formatted with the current version as argument 0 and the update
            // version as argument 1.
            _lblVersions.Text = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblUpdateEntry_Versions"), _updateEntry.CurrentVersion, _updateEntry.UpdateVersion);
            _lnkReleaseNote.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lnkUpdateEntry_ReleaseNote");
            _lnkReleaseNote.Visible = _updateEntry.ReleaseNoteEnabled;
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_updateEntry != null)
            {
                _updateEntry.Enabled = _chkEnabled.Checked;
            }
        }

        private void lnkReleaseNote_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from Process.Start, such as one for an unusable URL, is logged by
                // the catch below and not shown.
                if (_updateEntry != null && _updateEntry.ReleaseNoteEnabled)
                {
                    Process.Start(_updateEntry.ReleaseNoteUrl);
                }
            }
            catch (Exception exc)
            {
                ErrorUtil.LogError(exc);
            }
        }

        #endregion
    }
}
