/*
 * A Windows Forms user control for editing how database errors are handled: a retry checkbox with
 * matching text, retry count and delay fields, and skip-message or stop-channel radio buttons.
 * Callers bind each control to a data source through the Add...DataBindings methods.
 * ClearDataBindings removes those bindings before a rebind. Checking or unchecking the retry box
 * shows or hides the retry settings panel. RefreshEmphasize pairs channel property types with
 * controls and hands them to ControlEmphasisUtil.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared.Util;
using ChannelPropertyType = Almevan.Connectors.Iguana.UI.Presentation.ChannelPropertyType;

namespace Almevan.Connectors.Iguana.UI
{
    public partial class DatabaseErrorSettingsControl : UserControl
    {
        public DatabaseErrorSettingsControl()
        {
            InitializeComponent();
            // Matches the retry panel to the checkbox state that InitializeComponent set, so it is
            // right before any change event runs.
            RefreshVisibility();
        }
        #region Event Handlers

        /// <summary>
        /// Exceptions are logged, not rethrown, so a failure here does not leave this UI event
        /// handler.
        /// </summary>
        private void ckRetry_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion Event Handlers

        #region Properties

        public bool RetryNonFatalErrors
        {
            get { return ckRetry.Checked; }
            set { ckRetry.Checked = value; }
        }
        public string Matching
        {
            get { return txtMatching.Text; }
            set { txtMatching.Text = value; }
        }
        /// <summary>
        /// Times and Seconds hand back the raw text box contents; nothing here parses or checks
        /// them as numbers.
        /// </summary>
        public string Times
        {
            get { return txtTimes.Text; }
            set { txtTimes.Text = value; }
        }
        public string Seconds
        {
            get { return txtSeconds.Text; }
            set { txtSeconds.Text = value; }
        }

        #endregion Properties

        #region Methods 

        /// <summary>
        /// Windows Forms throws if a control property is bound twice, so call this before running
        /// the Add methods again.
        /// </summary>
        public void ClearDataBindings()
        {
            ckRetry.DataBindings.Clear();
            txtMatching.DataBindings.Clear();
            txtTimes.DataBindings.Clear();
            txtSeconds.DataBindings.Clear();
            rbSkip.DataBindings.Clear();
            rbStop.DataBindings.Clear();
        }

        public void AddRetryNonFatalErrorsDataBindings(object dataSource, string dataMember)
        {
            // OnValidation writes the value to the data source only when the control validates,
            // not on every change; formatting is turned off.
            ckRetry.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        public void AddMatchingDataBindings(object dataSource, string dataMember)
        {
            txtMatching.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        public void AddTimesDataBindings(object dataSource, string dataMember)
        {
            txtTimes.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        public void AddSecondsDataBindings(object dataSource, string dataMember)
        {
            txtSeconds.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        public void AddSkipMessageDataBindings(object dataSource, string dataMember)
        {
            rbSkip.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        public void AddStopChannelDataBindings(object dataSource, string dataMember)
        {
            rbStop.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }
        /// <summary>
        /// The mapping is rebuilt on each call, and the set decides which mapped controls get
        /// emphasis.
        /// </summary>
        public void RefreshEmphasize(HashSet<ChannelPropertyType> emphasizeProperties)
        {
            ControlEmphasisUtil.SetControlEmphasis(emphasizeProperties, GetPropertyMapping());
        }
        #endregion Methods

        #region Helper Methods
        private void RefreshVisibility()
        {
            panRetrySettings.Visible = RetryNonFatalErrors;
        }

        private Dictionary<ChannelPropertyType, Control> GetPropertyMapping()
        {
            // The skip-or-stop choice maps to panOtherwise, not to either radio button, so one
            // control stands for both options.
            return new Dictionary<ChannelPropertyType, Control>
            {
                { ChannelPropertyType.RetryNonFatalErrors, ckRetry },
                { ChannelPropertyType.RetryMatching, txtMatching },
                { ChannelPropertyType.RetrySeconds, txtSeconds },
                { ChannelPropertyType.RetryTimes, txtTimes },
                { ChannelPropertyType.SkipMessageOrStopChannel, panOtherwise }
            };
        }
        #endregion Helper Methods
    }
}
