/*
 * Builds the find/replace dialog as a form view. It has text boxes for the search and replacement
 * text, option check boxes, an occurrence count label and a row of buttons. Button clicks and
 * closing become events for a listener, which reads the options through getters and writes
 * FindWhat, ReplaceSelected, ReplaceEnabled and Occurrences back. The replacement box and both
 * replace buttons are usable only while the Replace check box is enabled and checked. Derived
 * dialogs put their own options in OptionsPanel.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Find/replace dialog: the text to find, its replacement, the search options and the number of occurrences.
    /// </summary>
    public class FindReplace : BaseForm, IFindReplaceView
    {
        #region Members

        private readonly TextBox _txtFindWhat;
        private readonly TextBox _txtReplaceBy;
        private readonly CheckBox _chkReplace;
        private readonly CheckBox _chkCaseSensitive;
        private readonly CheckBox _chkSearchUp;
        private readonly CheckBox _chkUseRegex;
        private readonly Label _lblOccurrences;
        private readonly Button _btnReplace;
        private readonly Button _btnReplaceAll;

        #endregion

        #region Events

        public event EventHandler<EventArgs> FindNext_Clicked;
        public event EventHandler<EventArgs> Replace_Clicked;
        public event EventHandler<EventArgs> ReplaceAll_Clicked;
        public event EventHandler<EventArgs> FindReplace_Closed;

        #endregion

        #region Constructors

        public FindReplace()
        {
            Size = new System.Drawing.Size(450, 260);
            ShowInTaskbar = false;

            _txtFindWhat = new TextBox { Dock = DockStyle.Top };
            _chkReplace = new CheckBox { Dock = DockStyle.Top, Text = "Replace by" };
            _txtReplaceBy = new TextBox { Dock = DockStyle.Top };
            _chkCaseSensitive = new CheckBox { Dock = DockStyle.Top, Text = "Match case" };
            _chkSearchUp = new CheckBox { Dock = DockStyle.Top, Text = "Search up" };
            _chkUseRegex = new CheckBox { Dock = DockStyle.Top, Text = "Use regular expressions" };
            _lblOccurrences = new Label { Dock = DockStyle.Top };
            OptionsPanel = new Panel { Dock = DockStyle.Fill };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnFindNext = new Button { Text = "Find next" };
            _btnReplace = new Button { Text = "Replace" };
            _btnReplaceAll = new Button { Text = "Replace all" };
            // With right-to-left flow the first control added sits at the right edge, which puts
            // Replace all on the right and Find next on the left.
            buttons.Controls.AddRange(new Control[] { _btnReplaceAll, _btnReplace, btnFindNext });

            // Docking takes the controls in reverse order of adding. The buttons, added last, are
            // placed first at the bottom. The top-docked controls, added in reverse, end with the
            // find box at the top. The fill panel, added first, takes whatever space is left.
            Controls.Add(OptionsPanel);
            Controls.Add(_lblOccurrences);
            Controls.Add(_chkUseRegex);
            Controls.Add(_chkSearchUp);
            Controls.Add(_chkCaseSensitive);
            Controls.Add(_txtReplaceBy);
            Controls.Add(_chkReplace);
            Controls.Add(_txtFindWhat);
            Controls.Add(buttons);

            btnFindNext.Click += (sender, e) => FindNext_Clicked?.Invoke(this, EventArgs.Empty);
            _btnReplace.Click += (sender, e) => Replace_Clicked?.Invoke(this, EventArgs.Empty);
            _btnReplaceAll.Click += (sender, e) => ReplaceAll_Clicked?.Invoke(this, EventArgs.Empty);
            _chkReplace.CheckedChanged += (sender, e) => UpdateReplace();
            FormClosed += (sender, e) => FindReplace_Closed?.Invoke(this, EventArgs.Empty);
            // Pressing Enter in the dialog runs Find next.
            AcceptButton = btnFindNext;
            // Sets the starting state: Replace is unchecked, so the replacement box and replace
            // buttons start disabled.
            UpdateReplace();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the panel under the search options, for the options of derived dialogs.
        /// </summary>
        protected Panel OptionsPanel { get; private set; }

        public bool ReplaceEnabled
        {
            get { return _chkReplace.Enabled; }
            // Reevaluated here because disabling the check box does not clear Checked; for
            // example, setting false while it is checked still disables the replace inputs.
            set { _chkReplace.Enabled = value; UpdateReplace(); }
        }

        public bool ReplaceSelected
        {
            get { return _chkReplace.Checked; }
            // Changing Checked raises CheckedChanged, which runs UpdateReplace, so this setter
            // needs no call of its own.
            set { _chkReplace.Checked = value; }
        }

        public string FindWhat
        {
            get { return _txtFindWhat.Text; }
            set { _txtFindWhat.Text = value; }
        }

        public string ReplaceBy
        {
            get { return _txtReplaceBy.Text; }
        }

        public bool CaseSensitive
        {
            get { return _chkCaseSensitive.Checked; }
        }

        public bool SearchUp
        {
            get { return _chkSearchUp.Checked; }
        }

        public bool UseRegex
        {
            get { return _chkUseRegex.Checked; }
        }

        public int Occurrences
        {
            // For example, 3 shows "3 occurrence(s)", 0 shows "0 occurrence(s)", and any negative
            // value clears the label.
            set { _lblOccurrences.Text = value >= 0 ? string.Format("{0} occurrence(s)", value) : string.Empty; }
        }

        #endregion

        #region Private methods

        private void UpdateReplace()
        {
            // Replace is active only when the check box is both enabled and checked; either one
            // false disables the replacement box and both replace buttons.
            bool replace = _chkReplace.Enabled && _chkReplace.Checked;
            _txtReplaceBy.Enabled = replace;
            _btnReplace.Enabled = replace;
            _btnReplaceAll.Enabled = replace;
        }

        #endregion
    }
}
