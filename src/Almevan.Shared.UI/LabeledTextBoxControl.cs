using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A text box between a prefix and a suffix label ("of [ 10 ] day(s)"); <see cref="Value"/> is the text entered.
    /// </summary>
    public class LabeledTextBoxControl : BaseControl
    {
        #region Member Variables
        private readonly FlowLayoutPanel _flpMain;
        private readonly Label _lblPrefix;
        private readonly TextBox _txtValue;
        private readonly Label _lblSuffix;
        #endregion

        #region Events

        /// <summary>
        /// Raised when the value changed (the binding of <see cref="Value"/> listens to it).
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Constructor

        public LabeledTextBoxControl()
        {
            _lblPrefix = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(0, 6, 3, 0), Visible = false };
            _txtValue = new TextBox { Width = 60, Margin = new Padding(0, 3, 3, 0) };
            _lblSuffix = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(0, 6, 0, 0), Visible = false };
            _txtValue.TextChanged += TxtValue_TextChanged;

            _flpMain = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
            _flpMain.Controls.Add(_lblPrefix);
            _flpMain.Controls.Add(_txtValue);
            _flpMain.Controls.Add(_lblSuffix);
            Controls.Add(_flpMain);
            AutoSize = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the text before the box (hidden when empty).
        /// </summary>
        public string PrefixLabel
        {
            get { return _lblPrefix.Text; }
            set { _lblPrefix.Text = value; _lblPrefix.Visible = !string.IsNullOrEmpty(value); }
        }

        /// <summary>
        /// Gets/sets the text after the box (hidden when empty).
        /// </summary>
        public string SuffixLabel
        {
            get { return _lblSuffix.Text; }
            set { _lblSuffix.Text = value; _lblSuffix.Visible = !string.IsNullOrEmpty(value); }
        }

        /// <summary>
        /// Gets/sets the text entered.
        /// </summary>
        public string Value
        {
            get { return _txtValue.Text; }
            set { _txtValue.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets/sets whether the value can only be read.
        /// </summary>
        public bool ReadOnly
        {
            get { return _txtValue.ReadOnly; }
            set { _txtValue.ReadOnly = value; }
        }

        #endregion

        #region Event Handlers

        private void TxtValue_TextChanged(object sender, EventArgs e)
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
