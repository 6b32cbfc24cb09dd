/*
 * Shows the two messages of one compared pair side by side in monospaced rich text boxes, each
 * written from a list of StringParts coloured by part type. The differences are computed
 * elsewhere; this control only writes the parts and turns mouse, drop and edit activity into
 * events carrying its MessageComparisonEntry and the side concerned. Handlers answer tool-tip and
 * action requests by filling the event arguments. A _writing flag separates text written by
 * WriteStringParts from user edits, so only edits raise Text_Changed. Scroll bars are hidden; the
 * horizontal position is set from outside through the width and scroll-value methods, and wheel
 * turns on either box reach this control's own MouseWheel handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// One compared pair of messages: the message of each side written as its parts (differences highlighted),
    /// selectable, with tool-tips, actions, drop of library files on the left side and edition of the text.
    /// </summary>
    public class MessageComparisonControl : UserControl
    {
        #region Members

        private readonly TableLayoutPanel _tlpMain;
        private readonly RichTextBox _rtbLeft;
        private readonly RichTextBox _rtbRight;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// The tip text last shown, kept so that moving the mouse over the same part does not show
        /// the tip again.
        /// </summary>
        private string _toolTipText;
        private bool _selected;
        /// <summary>
        /// True while WriteStringParts writes a box, so its TextChanged events are not reported as
        /// edits.
        /// </summary>
        private bool _writing;

        #endregion

        #region Events

        public event EventHandler<MessageComparisonEventArgs> SelectedChanged;
        public event EventHandler<MessageComparisonToolTipNeededEventArgs> ToolTip_Needed;
        public event EventHandler<MessageComparisonActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<LibraryDragDropEventArgs> LeftDrag_Drop;
        public event EventHandler<LibraryDragDropEventArgs> RightDrag_Drop;
        public event EventHandler<MessageComparisonTextChangedEventArgs> Text_Changed;

        #endregion

        #region Constructors

        public MessageComparisonControl()
        {
            _rtbLeft = CreateTextBox();
            _rtbRight = CreateTextBox();
            _toolTip = new ToolTip();

            _tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            _tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tlpMain.Controls.Add(_rtbLeft, 0, 0);
            _tlpMain.Controls.Add(_rtbRight, 1, 0);
            Controls.Add(_tlpMain);

            _rtbLeft.AllowDrop = true;
            // Only file drops are accepted; any other data shows no drop effect.
            _rtbLeft.DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            _rtbLeft.DragDrop += rtbLeft_DragDrop;
            _rtbRight.AllowDrop = true;
            _rtbRight.DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            _rtbRight.DragDrop += rtbRight_DragDrop;
            _rtbLeft.TextChanged += (sender, e) => OnText_Changed(MessageComparisonSide.Left, _rtbLeft.Text);
            _rtbRight.TextChanged += (sender, e) => OnText_Changed(MessageComparisonSide.Right, _rtbRight.Text);
            _rtbLeft.MouseMove += (sender, e) => ShowToolTip(_rtbLeft, MessageComparisonSide.Left, e.Location);
            _rtbRight.MouseMove += (sender, e) => ShowToolTip(_rtbRight, MessageComparisonSide.Right, e.Location);
            _rtbLeft.MouseLeave += (sender, e) => HideToolTip(_rtbLeft);
            _rtbRight.MouseLeave += (sender, e) => HideToolTip(_rtbRight);
            _rtbLeft.MouseUp += (sender, e) => ShowActions(_rtbLeft, MessageComparisonSide.Left, e);
            _rtbRight.MouseUp += (sender, e) => ShowActions(_rtbRight, MessageComparisonSide.Right, e);
            // Focus entering either box selects the pair; nothing here unselects it, which is left
            // to setting Selected.
            _rtbLeft.Enter += (sender, e) => Selected = true;
            _rtbRight.Enter += (sender, e) => Selected = true;
            _rtbLeft.MouseWheel += (sender, e) => OnMouseWheel(e);
            _rtbRight.MouseWheel += (sender, e) => OnMouseWheel(e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Passed in every event this control raises, so handlers know which pair it concerns.
        /// </summary>
        public HL7MessageComparisonEntry MessageComparisonEntry { get; set; }

        /// <summary>
        /// Gets or sets the number of differences of the pair.
        /// </summary>
        public int DifferenceCount { get; set; }

        public bool AfterSizeChangedEnabled { get; set; }

        public bool LeftReadOnly
        {
            get { return _rtbLeft.ReadOnly; }
            set { _rtbLeft.ReadOnly = value; }
        }

        public bool RightReadOnly
        {
            get { return _rtbRight.ReadOnly; }
            set { _rtbRight.ReadOnly = value; }
        }

        public bool RightPartVisible
        {
            get { return _rtbRight.Visible; }
            set
            {
                _rtbRight.Visible = value;
                // A zero-percent second column gives the left box the full width while the right
                // one is hidden.
                _tlpMain.ColumnStyles[1].Width = value ? 50 : 0;
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // SelectedChanged is raised only on a real change, so setting the same value twice
                // raises it once.
                if (_selected != value)
                {
                    _selected = value;
                    BackColor = value ? SystemColors.Highlight : SystemColors.Control;
                    SelectedChanged?.Invoke(this, new MessageComparisonEventArgs(MessageComparisonEntry));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the parts of the left message.
        /// </summary>
        public void WriteStringParts1(List<StringPart> parts)
        {
            WriteStringParts(_rtbLeft, parts);
        }

        /// <summary>
        /// Writes the parts of the right message.
        /// </summary>
        public void WriteStringParts2(List<StringPart> parts)
        {
            WriteStringParts(_rtbRight, parts);
        }

        public int GetLeftMessageWidth()
        {
            return GetMessageWidth(_rtbLeft);
        }

        public int GetRightMessageWidth()
        {
            return GetMessageWidth(_rtbRight);
        }

        public void SetLeftHorizontalScrollValue(int value)
        {
            SetHorizontalScrollValue(_rtbLeft, value);
        }

        public void SetRightHorizontalScrollValue(int value)
        {
            SetHorizontalScrollValue(_rtbRight, value);
        }

        #endregion

        #region Private methods

        private static RichTextBox CreateTextBox()
        {
            return new RichTextBox
            {
                Dock = DockStyle.Fill,
                WordWrap = false,
                ScrollBars = RichTextBoxScrollBars.None,
                DetectUrls = false,
                Font = new Font(FontFamily.GenericMonospace, 9F)
            };
        }

        private void WriteStringParts(RichTextBox textBox, List<StringPart> parts)
        {
            _writing = true;
            try
            {
                // Under Mono a text box resets the colours written before its window exists when it makes it, and scrolls to
                // the caret of each part written (a call that waits for the display, which a wait icon's thread may be reading)
                // unless it has no width: it is written with its window made and no width (its table not laid out meanwhile).
                _ = textBox.Handle;
                _tlpMain.SuspendLayout();
                // The width is saved here so it can be restored after writing at zero width.
                int width = textBox.Width;
                textBox.Width = 0;
                textBox.Clear();
                if (parts != null)
                {
                    foreach (StringPart part in parts)
                    {
                        // With the caret at the end and nothing selected, SelectionColor applies
                        // only to the text appended next. For example, the parts "MSH"
                        // (NotSpecial) and "|A" (Different) give "MSH" in window text and "|A" in
                        // red.
                        textBox.SelectionStart = textBox.TextLength;
                        textBox.SelectionLength = 0;
                        textBox.SelectionColor = GetColor(part.PartType);
                        // A segment's lone carriage return ends its line (Mono's text box breaks lines at line feeds only).
                        textBox.AppendText(System.Text.RegularExpressions.Regex.Replace(part.Text ?? string.Empty, "\r(?!\n)", "\n"));
                    }
                }
                // Moves the caret back to the start, so the box begins at the message's first
                // character.
                textBox.SelectionStart = 0;
                textBox.Width = width;
                _tlpMain.ResumeLayout();
            }
            finally
            {
                _writing = false;
            }
        }

        private static Color GetColor(StringPartType partType)
        {
            switch (partType)
            {
                // Plain and blank parts take the normal text colour, differences and errors red,
                // and any other part type blue.
                case StringPartType.NotSpecial:
                case StringPartType.Blank:
                    return SystemColors.WindowText;
                case StringPartType.Error:
                case StringPartType.Different:
                case StringPartType.DestinationDifferent:
                    return Color.Red;
                default:
                    return Color.Blue;
            }
        }

        /// <summary>
        /// Gives the pixel width of the longest line in the box's font, or 0 for an empty box.
        /// </summary>
        private static int GetMessageWidth(RichTextBox textBox)
        {
            int width = 0;
            foreach (string line in textBox.Lines)
            {
                width = Math.Max(width, TextRenderer.MeasureText(line, textBox.Font).Width);
            }
            return width;
        }

        private static void SetHorizontalScrollValue(RichTextBox textBox, int value)
        {
            // The character at the top-left corner identifies the first visible line.
            int index = textBox.GetCharIndexFromPosition(new Point(0, 0));
            int line = textBox.GetLineFromCharIndex(index);
            int lineStart = textBox.GetFirstCharIndexFromLine(line);
            // The width of "W" turns pixels into characters, with at least 1 to avoid dividing by
            // zero. For example, a value of 70 and a width of 7 put the caret 10 characters into
            // the first visible line, clamped to the text's end, and then scroll to it.
            int charWidth = Math.Max(1, TextRenderer.MeasureText("W", textBox.Font).Width);
            textBox.SelectionStart = Math.Min(textBox.TextLength, Math.Max(0, lineStart) + value / charWidth);
            textBox.ScrollToCaret();
        }

        private void OnText_Changed(MessageComparisonSide side, string text)
        {
            // Text written by WriteStringParts is not reported; only edits by the user are.
            if (!_writing)
            {
                Text_Changed?.Invoke(this, new MessageComparisonTextChangedEventArgs(MessageComparisonEntry, side, text));
            }
        }

        private void ShowToolTip(RichTextBox textBox, MessageComparisonSide side, Point location)
        {
            if (ToolTip_Needed != null)
            {
                // The character under the mouse is passed as both start and end, and handlers
                // answer by setting ToolTipText.
                int position = textBox.GetCharIndexFromPosition(location);
                var args = new MessageComparisonToolTipNeededEventArgs(MessageComparisonEntry, side, position, position);
                ToolTip_Needed(this, args);
                // Shown below the mouse, as CxRichTextBox shows it (Mono shows no tip set while the mouse is already in).
                if (string.IsNullOrEmpty(args.ToolTipText))
                {
                    HideToolTip(textBox);
                }
                else if (args.ToolTipText != _toolTipText)
                {
                    _toolTipText = args.ToolTipText;
                    // The tip is placed near the mouse and shown for at most 10 seconds.
                    _toolTip.Show(args.ToolTipText, textBox, location.X - 13, location.Y + 12, 10000);
                }
            }
        }

        private void HideToolTip(RichTextBox textBox)
        {
            _toolTipText = null;
            _toolTip.Hide(textBox);
        }

        private void ShowActions(RichTextBox textBox, MessageComparisonSide side, MouseEventArgs e)
        {
            // Only right clicks ask for actions. The request carries the selection's start, end
            // and text, and a menu appears only if handlers add at least one action.
            if (e.Button == MouseButtons.Right && Actions_Needed != null)
            {
                var selectionArgs = new TextSelectionActionsNeededEventArgs(textBox.SelectionStart, textBox.SelectionStart + textBox.SelectionLength, textBox.SelectedText);
                Actions_Needed(this, new MessageComparisonActionsNeededEventArgs(MessageComparisonEntry, side, selectionArgs));
                if (selectionArgs.Actions != null && selectionArgs.Actions.Count > 0)
                {
                    var menu = new ContextMenuStrip();
                    // Actions are ordered by GroupID, and OrderBy keeps the given order within a
                    // group. Each menu item calls PerformAction of its own entry.
                    foreach (var action in selectionArgs.Actions.OrderBy(entry => entry.GroupID))
                    {
                        var entry = action;
                        var item = new ToolStripMenuItem(entry.DisplayName) { Enabled = entry.Enabled, ShortcutKeys = entry.ShortcutKeys };
                        item.Click += (s, a) => entry.PerformAction();
                        menu.Items.Add(item);
                    }
                    menu.Show(textBox, e.Location);
                }
            }
        }

        private void rtbLeft_DragDrop(object sender, DragEventArgs e)
        {
            // Anything other than a file list gives null, and then nothing is raised.
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && LeftDrag_Drop != null)
            {
                LeftDrag_Drop(this, new LibraryDragDropEventArgs(files));
            }
        }

        private void rtbRight_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && RightDrag_Drop != null)
            {
                RightDrag_Drop(this, new LibraryDragDropEventArgs(files));
            }
        }

        #endregion
    }
}
