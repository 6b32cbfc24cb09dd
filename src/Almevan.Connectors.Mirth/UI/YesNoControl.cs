using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// A pair of "Yes" / "No" radio buttons for a yes-or-no connector property; each button's state can be bound.
    /// </summary>
    public class YesNoControl : UserControl
    {
        #region Constants
        /// <summary>
        /// The name of the bindable property for the "Yes" button.
        /// </summary>
        public const string PROPERTY_YES_CHECKED = "YesChecked";
        /// <summary>
        /// The name of the bindable property for the "No" button.
        /// </summary>
        public const string PROPERTY_NO_CHECKED = "NoChecked";
        #endregion

        #region Fields
        private CxRadioButton _rdoYes;
        private CxRadioButton _rdoNo;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the "Yes" button is checked or unchecked (for data binding).
        /// </summary>
        public event EventHandler YesCheckedChanged;
        /// <summary>
        /// Raised when the "No" button is checked or unchecked (for data binding).
        /// </summary>
        public event EventHandler NoCheckedChanged;
        #endregion

        #region Constructor
        public YesNoControl()
        {
            _rdoYes = new CxRadioButton();
            _rdoNo = new CxRadioButton();
            SuspendLayout();
            _rdoYes.AutoSize = true;
            _rdoYes.Name = "rdoYes";
            _rdoYes.Text = "Yes";
            _rdoYes.Location = new System.Drawing.Point(0, 0);
            _rdoYes.CheckedChanged += (sender, e) => YesCheckedChanged?.Invoke(this, e);
            _rdoNo.AutoSize = true;
            _rdoNo.Name = "rdoNo";
            _rdoNo.Text = "No";
            _rdoNo.Location = new System.Drawing.Point(46, 0);
            _rdoNo.CheckedChanged += (sender, e) => NoCheckedChanged?.Invoke(this, e);
            Controls.Add(_rdoYes);
            Controls.Add(_rdoNo);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether "Yes" is checked.
        /// </summary>
        [DefaultValue(false)]
        public bool YesChecked
        {
            get { return _rdoYes.Checked; }
            set { _rdoYes.Checked = value; }
        }

        /// <summary>
        /// Gets or sets whether "No" is checked.
        /// </summary>
        [DefaultValue(false)]
        public bool NoChecked
        {
            get { return _rdoNo.Checked; }
            set { _rdoNo.Checked = value; }
        }

        /// <summary>
        /// Gets or sets whether the user may change the choice.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _rdoYes.ReadOnly; }
            set
            {
                _rdoYes.ReadOnly = value;
                _rdoNo.ReadOnly = value;
            }
        }
        #endregion
    }
}
