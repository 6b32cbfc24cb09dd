// Stands in for Telerik WinControls (no registry serves it): RadTextBox and RadTextBoxControl, on a Windows Forms TextBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The base of the text box controls: a TextBox inside, whose text, events and border follow the control.
    /// </summary>
    public abstract class RadTextBoxBase : RadControl
    {
        private readonly RadTextBoxElement _element;

        protected RadTextBoxBase(RadTextBoxElement element)
        {
            _element = element;
            TextBox textBox = _element.TextBoxItem;
            textBox.Dock = DockStyle.Fill;
            textBox.BorderStyle = BorderStyle.FixedSingle;
            textBox.TextChanged += (sender, e) => OnTextChanged(e);
            textBox.KeyDown += (sender, e) => OnKeyDown(e);
            textBox.KeyUp += (sender, e) => OnKeyUp(e);
            textBox.KeyPress += (sender, e) => OnKeyPress(e);
            textBox.MouseHover += TextBox_MouseHover;
            textBox.MouseDown += (sender, e) => OnMouseDown(e);
            textBox.MouseUp += (sender, e) => OnMouseUp(e);
            textBox.MouseClick += (sender, e) => OnMouseClick(e);
            textBox.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
            _element.Border.RadPropertyChanged += (sender, e) => Invalidate();
            Controls.Add(textBox);
            RootElement.Children.Add(_element);
            Size = new Size(100, 20);
        }

        /// <summary>The element of the text box.</summary>
        protected RadTextBoxElement Element
        {
            get { return _element; }
        }

        public override string Text
        {
            get { return _element.TextBoxItem.Text; }
            set { _element.TextBoxItem.Text = value ?? string.Empty; }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _element.TextBoxItem.ReadOnly; }
            set { _element.TextBoxItem.ReadOnly = value; }
        }

        public bool Multiline
        {
            get { return _element.TextBoxItem.Multiline; }
            set { _element.TextBoxItem.Multiline = value; }
        }

        public int MaxLength
        {
            get { return _element.TextBoxItem.MaxLength; }
            set { _element.TextBoxItem.MaxLength = value; }
        }

        public char PasswordChar
        {
            get { return _element.TextBoxItem.PasswordChar; }
            set { _element.TextBoxItem.PasswordChar = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return _element.TextBoxItem.ScrollBars; }
            set { _element.TextBoxItem.ScrollBars = value; }
        }

        public bool WordWrap
        {
            get { return _element.TextBoxItem.WordWrap; }
            set { _element.TextBoxItem.WordWrap = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _element.TextBoxItem.TextAlign; }
            set { _element.TextBoxItem.TextAlign = value; }
        }

        public int SelectionStart
        {
            get { return _element.TextBoxItem.SelectionStart; }
            set { _element.TextBoxItem.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return _element.TextBoxItem.SelectionLength; }
            set { _element.TextBoxItem.SelectionLength = value; }
        }

        public string SelectedText
        {
            get { return _element.TextBoxItem.SelectedText; }
            set { _element.TextBoxItem.SelectedText = value; }
        }

        /// <summary>The text shown grey while the box is empty.</summary>
        public string NullText { get; set; }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                _element.TextBoxItem.Font = value;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (_element != null)
                {
                    _element.TextBoxItem.BackColor = value;
                }
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                if (_element != null)
                {
                    _element.TextBoxItem.ForeColor = value;
                }
            }
        }

        public void SelectAll()
        {
            _element.TextBoxItem.SelectAll();
        }

        public void Clear()
        {
            _element.TextBoxItem.Clear();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _element.TextBoxItem.Focus();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            _element.TextBoxItem.Enabled = Enabled;
        }

        /// <summary>Draws a red frame when the border is set to a red single border (invalid value).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_element.Border.BoxStyle == BorderBoxStyle.SingleBorder && !_element.Border.ForeColor.IsEmpty)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, _element.Border.ForeColor, ButtonBorderStyle.Solid);
            }
        }

        private void TextBox_MouseHover(object sender, EventArgs e)
        {
            ShowToolTipFor(_element, _element.ToolTipText, _element.TextBoxItem);
        }

        /// <summary>Shows the tool tip on the inner text box too.</summary>
        protected override void OnToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            base.OnToolTipTextNeeded(sender, e);
        }
    }

    /// <summary>
    /// A text box.
    /// </summary>
    public class RadTextBox : RadTextBoxBase
    {
        public RadTextBox()
            : base(new RadTextBoxElement())
        {
            Padding = new Padding(1);
        }

        /// <summary>The element of the text box (its border, tool tip).</summary>
        [Browsable(false)]
        public RadTextBoxElement TextBoxElement
        {
            get { return Element; }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return Element.TextBoxItem.AutoCompleteMode; }
            set { Element.TextBoxItem.AutoCompleteMode = value; }
        }

        public AutoCompleteSource AutoCompleteSource
        {
            get { return Element.TextBoxItem.AutoCompleteSource; }
            set { Element.TextBoxItem.AutoCompleteSource = value; }
        }

        public AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get { return Element.TextBoxItem.AutoCompleteCustomSource; }
            set { Element.TextBoxItem.AutoCompleteCustomSource = value; }
        }
    }

    /// <summary>
    /// A text box that suggests its AutoCompleteItems.
    /// </summary>
    public class RadTextBoxControl : RadTextBoxBase
    {
        /// <summary>
        /// Telerik's RadTextBoxControl draws its own text and shows suggestions in its own popup.
        /// This stub instead hosts a Windows Forms TextBox, as RadTextBox does, and hands the
        /// AutoCompleteItems to that box's built-in autocomplete as plain strings, so the
        /// AutoCompleteDropDown popup is never shown.
        /// </summary>
        public RadTextBoxControl()
            : base(new RadTextBoxControlElement())
        {
        }

        /// <summary>The element of the text box (its suggestions).</summary>
        [Browsable(false)]
        public RadTextBoxControlElement TextBoxElement
        {
            get { return (RadTextBoxControlElement)Element; }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return TextBoxElement.AutoCompleteMode; }
            set { TextBoxElement.AutoCompleteMode = value; }
        }

        public RadListDataItemCollection AutoCompleteItems
        {
            get { return TextBoxElement.AutoCompleteItems; }
        }
    }

    /// <summary>
    /// A panel.
    /// </summary>
    public class RadPanel : RadControl
    {
        public BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
    }
}
