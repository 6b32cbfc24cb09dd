using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A text shown as a label that turns into a text box while it is edited (<see cref="EditMode"/>).
    /// </summary>
    public class TextBoxViewEdit : UserControl
    {
        #region Member Variables
        private readonly Label _label;
        private readonly TextBox _textBox;
        private bool _editMode;
        private bool _readOnly;
        private bool _manualSizeManagement;
        #endregion

        #region Events

        /// <summary>
        /// Raised when a key is released in the text box.
        /// </summary>
        public event EventHandler<KeyEventArgs> TextBox_KeyUp;

        /// <summary>
        /// Raised before the control resizes to its text.
        /// </summary>
        public event EventHandler TextBox_SizeChanging;

        /// <summary>
        /// Raised after the control resized to its text.
        /// </summary>
        public event EventHandler TextBox_SizeChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Create the control in view mode.
        /// </summary>
        public TextBoxViewEdit()
        {
            _label = new Label { Dock = DockStyle.Fill, AutoSize = false, BackColor = Color.Transparent };
            _textBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, Visible = false };
            _textBox.KeyUp += TextBox_KeyUpHandler;
            _textBox.TextChanged += TextBox_TextChanged;
            _textBox.Leave += TextBox_Leave;
            Controls.Add(_textBox);
            Controls.Add(_label);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the text shown and edited.
        /// </summary>
        public override string Text
        {
            get
            {
                return _textBox.Text;
            }
            set
            {
                _textBox.Text = value;
                _label.Text = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the text is being edited (text box shown) or only viewed (label shown).
        /// A read-only control never enters edit mode.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return _editMode;
            }
            set
            {
                bool editMode = value && !_readOnly;
                if (_editMode == editMode)
                {
                    return;
                }

                _editMode = editMode;
                _label.Text = _textBox.Text;
                _textBox.Visible = editMode;
                _label.Visible = !editMode;
                if (editMode)
                {
                    _textBox.Focus();
                    _textBox.SelectAll();
                }
                else
                {
                    OnValidated(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the text may be edited.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                if (value)
                {
                    EditMode = false;
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the text may span several lines.
        /// </summary>
        public bool Multiline
        {
            get { return _textBox.Multiline; }
            set { _textBox.Multiline = value; }
        }

        /// <summary>
        /// Gets/sets the alignment of the text in view mode.
        /// </summary>
        public ContentAlignment LabelTextAlign
        {
            get { return _label.TextAlign; }
            set { _label.TextAlign = value; }
        }

        /// <summary>
        /// Gets/sets the alignment of the text in edit mode.
        /// </summary>
        public HorizontalAlignment TextBoxTextAlign
        {
            get { return _textBox.TextAlign; }
            set { _textBox.TextAlign = value; }
        }

        /// <summary>
        /// Gets/sets whether the owner sizes the control; otherwise it grows with its text up to its maximum size.
        /// </summary>
        public bool ManualSizeManagement
        {
            get { return _manualSizeManagement; }
            set { _manualSizeManagement = value; }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                if (_textBox != null)
                {
                    // A text box cannot be transparent: while edited, the text shows on the window colour
                    _textBox.BackColor = value.A < 255 ? SystemColors.Window : value;
                }
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                _label.Font = value;
                _textBox.Font = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Select the text between two points of the control (in its coordinates).
        /// </summary>
        /// <param name="start">where the selection started</param>
        /// <param name="end">where it ends now</param>
        /// <param name="focus">true to give the text box the focus (the selection is complete)</param>
        public void SelectText(Point start, Point end, bool focus)
        {
            int startIndex = _textBox.GetCharIndexFromPosition(start);
            int endIndex = _textBox.GetCharIndexFromPosition(end);
            if (end.X >= _textBox.GetPositionFromCharIndex(Math.Max(0, _textBox.TextLength - 1)).X + Font.Height / 2 && end.Y >= start.Y)
            {
                endIndex = _textBox.TextLength;
            }

            _textBox.Select(Math.Min(startIndex, endIndex), Math.Abs(endIndex - startIndex));
            if (focus)
            {
                _textBox.Focus();
            }
        }

        #endregion

        #region Event Handling

        private void TextBox_KeyUpHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !_textBox.Multiline || e.KeyCode == Keys.Escape)
            {
                EditMode = false;
            }
            TextBox_KeyUp?.Invoke(this, e);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (_manualSizeManagement)
            {
                TextBox_SizeChanging?.Invoke(this, EventArgs.Empty);
                TextBox_SizeChanged?.Invoke(this, EventArgs.Empty);
                return;
            }

            TextBox_SizeChanging?.Invoke(this, EventArgs.Empty);
            Size preferred = TextRenderer.MeasureText(_textBox.Text, Font);
            Size = new Size(MaximumSize.Width > 0 ? Math.Min(MaximumSize.Width, preferred.Width + 4) : preferred.Width + 4, MaximumSize.Height > 0 ? Math.Min(MaximumSize.Height, preferred.Height + 4) : preferred.Height + 4);
            TextBox_SizeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            EditMode = false;
        }

        #endregion
    }
}
