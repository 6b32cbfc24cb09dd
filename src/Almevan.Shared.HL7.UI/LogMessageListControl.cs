/*
 * Shows the HL7 text of one page of messages in a rich text box and turns what the user does with
 * it into events for the presenter: page navigation, selection, edits, pasting, right-click
 * actions, tool tips, Escape and dropped files. The presenter writes text through
 * WriteMessageList, which colours each part by its type, and marks ranges through ReplaceText,
 * UnderlineText, HighlightText and SelectText. The _writing flag tells changes made by code from
 * the user's own: while it is set, SelectionChanged and Text_Changed are not raised, and the
 * private SelectRange and ScrollTo set it around each of their Select and scroll calls. When a
 * write leaves no text, a link for loading messages replaces the text box unless the source itself
 * was empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using LinkLabel = Almevan.Shared.UI.LinkLabel;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// The message list: the raw HL7 text of the messages of a page, with the navigation between pages, the
    /// selection and the context actions of the text.
    /// </summary>
    public class LogMessageListControl : BaseControl, ILogMessageListControlView
    {
        #region Members

        private readonly LogMessageListControlPresenter _presenter;
        private readonly RichTextBox _txtMessages;
        private readonly FlowLayoutPanel _flpPageNavigation;
        private readonly LinkLabel _btnFirstPage;
        private readonly LinkLabel _btnPreviousPage;
        private readonly ComboBox _cbxPagePosition;
        private readonly Label _lblPagePositionTotal;
        private readonly LinkLabel _btnNextPage;
        private readonly LinkLabel _btnLastPage;
        private readonly LinkLabel _btnShowAll;
        private readonly Label _lblDisplayedMessage;
        private readonly LinkLabel _lnkNoMessageLoaded;
        private readonly ContextMenuStrip _ctxMenuActions;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Text of the tip now shown, or null; a tip is only shown again when this text changes.
        /// </summary>
        private string _toolTipText;
        /// <summary>
        /// Never null, since the setter puts an empty list in place of null.
        /// </summary>
        private List<StringPart> _messageParts = new List<StringPart>();
        private LogMessageListModel _logMessageList;
        /// <summary>
        /// Set while the list changes its own text or selection, to hold back SelectionChanged and
        /// Text_Changed; StopWriting clears it from outside.
        /// </summary>
        private bool _writing;
        /// <summary>
        /// Never below 1, as the TotalPage setter clamps it.
        /// </summary>
        private int _totalPage = 1;

        #endregion

        #region Events

        public event EventHandler<EventArgs> ShowAll_Clicked;
        public event EventHandler<EventArgs> PagePosition_SelectionChanged;
        public event EventHandler<EventArgs> FirstPage_Clicked;
        public event EventHandler<EventArgs> PreviousPage_Clicked;
        public event EventHandler<EventArgs> NextPage_Clicked;
        public event EventHandler<EventArgs> LastPage_Clicked;
        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<ToolTipNeededEventArgs> ToolTip_Needed;
        public event EventHandler<NumeredTextBoxSelectionEventArgs> Text_Changed;
        public event EventHandler<PasteContentOnSelectionEventArgs> Content_Pasted;
        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<NumeredTextBoxSelectionEventArgs> SelectionChanged;
        public event EventHandler<EventArgs> LoadMessage_Clicked;

        /// <summary>
        /// Occurs when the text is scrolled; gives the first character shown.
        /// </summary>
        public new event EventHandler<ScrollEventArgs> Scroll;

        #endregion

        #region Constructors

        public LogMessageListControl(LogMessageListControlPresenter presenter)
        {
            _presenter = presenter;

            // Word wrap off keeps each segment of the monospaced text on one screen line;
            // HideSelection false keeps selections made by code painted while focus is in another
            // window.
            _txtMessages = new RichTextBox { Dock = DockStyle.Fill, DetectUrls = false, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9F), HideSelection = false };
            _ctxMenuActions = new ContextMenuStrip();
            _toolTip = new ToolTip();
            _flpPageNavigation = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = false };
            _btnFirstPage = new LinkLabel { Text = "<<", AutoSize = true };
            _btnPreviousPage = new LinkLabel { Text = "<", AutoSize = true };
            // DropDownList allows only listed pages to be picked; the items are the numbers 1 to
            // TotalPage, filled by its setter.
            _cbxPagePosition = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
            _lblPagePositionTotal = new Label { Text = "1", AutoSize = true };
            _btnNextPage = new LinkLabel { Text = ">", AutoSize = true };
            _btnLastPage = new LinkLabel { Text = ">>", AutoSize = true };
            _btnShowAll = new LinkLabel { Text = "Show all", AutoSize = true };
            _lblDisplayedMessage = new Label { AutoSize = true };
            // Hidden until WriteMessageList finds no text from a source that had some.
            _lnkNoMessageLoaded = new LinkLabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Visible = false };
            _flpPageNavigation.Controls.AddRange(new Control[] { _btnFirstPage, _btnPreviousPage, _cbxPagePosition, _lblPagePositionTotal, _btnNextPage, _btnLastPage, _btnShowAll, _lblDisplayedMessage });
            Controls.Add(_txtMessages);
            Controls.Add(_lnkNoMessageLoaded);
            // The navigation bar is added last, so it docks first at the bottom; the text box and
            // the link both fill the rest, and WriteMessageList keeps only one of them visible.
            Controls.Add(_flpPageNavigation);

            _btnFirstPage.Click += (sender, e) => FirstPage_Clicked?.Invoke(this, EventArgs.Empty);
            _btnPreviousPage.Click += (sender, e) => PreviousPage_Clicked?.Invoke(this, EventArgs.Empty);
            _btnNextPage.Click += (sender, e) => NextPage_Clicked?.Invoke(this, EventArgs.Empty);
            _btnLastPage.Click += (sender, e) => LastPage_Clicked?.Invoke(this, EventArgs.Empty);
            _btnShowAll.Click += (sender, e) => ShowAll_Clicked?.Invoke(this, EventArgs.Empty);
            _lnkNoMessageLoaded.Click += (sender, e) => LoadMessage_Clicked?.Invoke(this, EventArgs.Empty);
            // SelectionChangeCommitted is raised only for a user's pick, not when CurrentPage sets
            // SelectedIndex, so setting the page from code raises no event.
            _cbxPagePosition.SelectionChangeCommitted += (sender, e) => PagePosition_SelectionChanged?.Invoke(this, EventArgs.Empty);
            _txtMessages.SelectionChanged += TxtMessages_SelectionChanged;
            _txtMessages.TextChanged += TxtMessages_TextChanged;
            _txtMessages.MouseUp += TxtMessages_MouseUp;
            _txtMessages.KeyDown += TxtMessages_KeyDown;
            _txtMessages.MouseMove += TxtMessages_MouseMove;
            // Pressing a button or leaving the text box removes any tip, and MouseMove only shows
            // tips again while no button is down.
            _txtMessages.MouseDown += (sender, e) => HideToolTip();
            _txtMessages.MouseLeave += (sender, e) => HideToolTip();
            // Each vertical scroll reports the index of the character at the top-left corner, as
            // read through ScrollPosition.
            _txtMessages.VScroll += (sender, e) => Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, ScrollPosition));
            // Drops are allowed from the start; DragDropAvailable can turn them off.
            _txtMessages.AllowDrop = true;
            _txtMessages.DragEnter += TxtMessages_DragEnter;
            _txtMessages.DragDrop += TxtMessages_DragDrop;

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether files can be dropped on the list.
        /// </summary>
        public bool DragDropAvailable
        {
            get { return _txtMessages.AllowDrop; }
            set { _txtMessages.AllowDrop = value; }
        }

        public bool SaveResultAvailable { get; set; }

        public bool ShowAllEnabled
        {
            get { return _btnShowAll.Visible; }
            set { _btnShowAll.Visible = value; }
        }

        public LogMessageListModel LogMessageList
        {
            get { return _logMessageList; }
            set { _logMessageList = value; }
        }

        public string Messages
        {
            get { return _txtMessages.Text; }
            set { _txtMessages.Text = value; }
        }

        public Stream MessageStream
        {
            // Each read builds a new UTF-8 stream over the current text, positioned at its start;
            // the caller owns it and disposes it.
            get { return new MemoryStream(Encoding.UTF8.GetBytes(_txtMessages.Text)); }
        }

        public List<StringPart> MessageParts
        {
            get { return _messageParts; }
            set { _messageParts = value ?? new List<StringPart>(); }
        }

        public int DisplayedMessageNumber
        {
            // Write-only: it only updates the label in the navigation bar.
            set { _lblDisplayedMessage.Text = value.ToString(); }
        }

        public int TotalPage
        {
            get { return _totalPage; }
            set
            {
                // A value of 0 or less still gives one page; for 3, the combo box gets 1, 2 and 3
                // and the label shows 3. Rebuilding the items drops the selection, so CurrentPage
                // reads 1 until it is set again.
                _totalPage = Math.Max(1, value);
                _lblPagePositionTotal.Text = _totalPage.ToString();
                _cbxPagePosition.Items.Clear();
                for (int page = 1; page <= _totalPage; page++)
                {
                    _cbxPagePosition.Items.Add(page);
                }
                // The bar is shown only with more than one page or with Show all on; visibility is
                // worked out only here, so ShowAllEnabled has to be set before TotalPage to count.
                _flpPageNavigation.Visible = _totalPage > 1 || ShowAllEnabled;
            }
        }

        public int CurrentPage
        {
            // Reads 1 when nothing is selected, as right after TotalPage rebuilt the items.
            get { return _cbxPagePosition.SelectedItem is int ? (int)_cbxPagePosition.SelectedItem : 1; }
            set
            {
                // Pages outside 1 to the item count are ignored and keep the current selection;
                // page 2 selects index 1.
                if (value >= 1 && value <= _cbxPagePosition.Items.Count)
                {
                    _cbxPagePosition.SelectedIndex = value - 1;
                }
            }
        }

        public int CurrentPosition
        {
            // The caret position, which is the start of the selection.
            get { return _txtMessages.SelectionStart; }
        }

        public int SelectionStart
        {
            get { return _txtMessages.SelectionStart; }
        }

        public int SelectionEnd
        {
            // The end is exclusive: four characters selected from index 10 give 14.
            get { return _txtMessages.SelectionStart + _txtMessages.SelectionLength; }
        }

        public string SelectedText
        {
            get { return _txtMessages.SelectedText; }
        }

        public bool IsSearching
        {
            // The list counts as searching while the find and replace window is visible.
            get { return NavigationManager.Instance.IsFindReplaceVisible; }
        }

        public string NoMessageLoadedText
        {
            set { _lnkNoMessageLoaded.Text = value; }
        }

        public bool TextReadOnly
        {
            get { return _txtMessages.ReadOnly; }
            set { _txtMessages.ReadOnly = value; }
        }

        /// <summary>
        /// Gets or sets the position of the first character shown, to keep two lists at the same place.
        /// </summary>
        public int ScrollPosition
        {
            // Index of the character at the top-left corner of the text area, the first one shown;
            // setting it goes through ScrollTo, which brings that character into view and keeps
            // the selection.
            get { return _txtMessages.GetCharIndexFromPosition(new Point(0, 0)); }
            set { ScrollTo(value); }
        }

        #endregion

        #region Methods

        public void WriteMessageList(List<StringPart> textList, List<StringPartType> partTypeToDisplay, bool isEmptySource)
        {
            // Set for the whole rewrite so Clear, AppendText and Select raise neither
            // SelectionChanged nor Text_Changed; finally clears it even when a part throws.
            _writing = true;
            try
            {
                _txtMessages.SuspendLayout();
                _txtMessages.Clear();
                // A null type list colours nothing, and a null text list writes no text.
                var types = new HashSet<StringPartType>(partTypeToDisplay ?? new List<StringPartType>());
                foreach (var part in textList ?? new List<StringPart>())
                {
                    // The part's start in the box, taken before appending, so the colouring below
                    // covers only this part's text.
                    int start = _txtMessages.TextLength;
                    // A segment's lone carriage return ends its line (Mono's text box breaks lines at line feeds only).
                    _txtMessages.AppendText(System.Text.RegularExpressions.Regex.Replace(part.Text ?? string.Empty, "\r(?!\n)", "\n"));
                    // Only parts whose type is listed get a colour; with types {Segment}, a Field
                    // part keeps the box's own text colour.
                    if (types.Contains(part.PartType))
                    {
                        _txtMessages.Select(start, _txtMessages.TextLength - start);
                        _txtMessages.SelectionColor = GetColor(part.PartType);
                    }
                }
                // Collapses the selection at the start so no coloured part is left selected and
                // the caret sits at the beginning.
                _txtMessages.Select(0, 0);
                _txtMessages.ResumeLayout();
                bool empty = _txtMessages.TextLength == 0;
                // With no text, the link shows when the source had messages and a blank text box
                // shows when the source was empty.
                _lnkNoMessageLoaded.Visible = empty && !isEmptySource;
                _txtMessages.Visible = !_lnkNoMessageLoaded.Visible;
            }
            finally
            {
                _writing = false;
            }
        }

        public void StopWriting()
        {
            // Clears the flag without touching the text, so selection and edit events are raised
            // again from here on.
            _writing = false;
        }

        public MessageStructureControlPresenter ShowMessageStructure()
        {
            // TopForm, the form this control sits in, is passed as the owner of the window shown.
            return NavigationManager.Instance.ShowMessageStructure(TopForm);
        }

        public HL7FindReplacePresenter ShowHL7FindReplace(bool afterLoad, bool replaceEnabled, bool replaceSelected, string selectedText, FindInHL7MessageFilterModel data)
        {
            return NavigationManager.Instance.ShowHL7FindReplace(TopForm, afterLoad, replaceEnabled, replaceSelected, selectedText, data);
        }

        public TableEditorPresenter ShowTableEditor(TableEditorModel data)
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowTableEditor(TopForm, data);
        }

        public SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data)
        {
            return NavigationManager.Instance.ShowSplittedResultsFile(TopForm, data);
        }

        public void ReplaceText(int indexStart, int indexEnd, string newText)
        {
            // indexEnd is exclusive, and an end before the start inserts at indexStart. The
            // selection here is not wrapped like SelectRange, so the select and the replacement
            // can raise SelectionChanged, and Text_Changed when the box is editable, unless the
            // flag is already set.
            _txtMessages.Select(indexStart, Math.Max(0, indexEnd - indexStart));
            _txtMessages.SelectedText = newText ?? string.Empty;
        }

        public void UnderlineText(int indexStart, int indexEnd, int scrollToIndex)
        {
            // Saves the current selection, underlines the range by selecting it, puts the
            // selection back and scrolls, all without raising SelectionChanged; the range takes
            // the box's font underlined, in place of any font it had.
            int selectionStart = _txtMessages.SelectionStart;
            int selectionLength = _txtMessages.SelectionLength;
            SelectRange(indexStart, Math.Max(0, indexEnd - indexStart));
            _txtMessages.SelectionFont = new Font(_txtMessages.Font, FontStyle.Underline);
            SelectRange(selectionStart, selectionLength);
            ScrollTo(scrollToIndex);
        }

        public void HighlightText(List<KeyValuePair<int, int>> indexList)
        {
            // Key is each range's start and Value its exclusive end, so a pair (5, 9) paints
            // characters 5 to 8 yellow; nothing here resets the back colour, so highlights from
            // earlier calls stay.
            foreach (var range in indexList ?? new List<KeyValuePair<int, int>>())
            {
                SelectRange(range.Key, Math.Max(0, range.Value - range.Key));
                _txtMessages.SelectionBackColor = Color.Yellow;
            }
            // The selection ends collapsed at 0 rather than restored, so the caret moves to the
            // start.
            SelectRange(0, 0);
        }

        public void SelectText(int indexStart, int indexEnd, int scrollToIndex)
        {
            // The range is selected and the view scrolls to scrollToIndex, which may lie outside
            // the range; SelectionChanged is not raised.
            SelectRange(indexStart, Math.Max(0, indexEnd - indexStart));
            ScrollTo(scrollToIndex);
        }

        public void SelectText(int indexStart, int indexEnd, bool keepOldSelection)
        {
            // A text box holds a single selection, so the new range replaces the old either way;
            // with keepOldSelection false the selection is first collapsed at 0.
            if (!keepOldSelection)
            {
                ResetOldSelection();
            }
            SelectRange(indexStart, Math.Max(0, indexEnd - indexStart));
        }

        public void ResetOldSelection()
        {
            SelectRange(0, 0);
        }

        private void ScrollTo(int index)
        {
            // Indexes outside 0 to the text length are ignored. The caret is moved to the index,
            // scrolled into view and the earlier selection put back, so the user's selection
            // survives the scroll.
            if (index >= 0 && index <= _txtMessages.TextLength)
            {
                int selectionStart = _txtMessages.SelectionStart;
                int selectionLength = _txtMessages.SelectionLength;
                SelectRange(index, 0);
                WithoutSelectionChanged(_txtMessages.ScrollToCaret);
                SelectRange(selectionStart, selectionLength);
            }
        }

        private void SelectRange(int start, int length)
        {
            WithoutSelectionChanged(() => _txtMessages.Select(start, length));
        }

        /// <summary>
        /// Runs a change of the selection that the list makes itself without raising SelectionChanged: it is no user's
        /// selection (Mono raises SelectionChanged on every Select and ScrollToCaret, even an unchanged one).
        /// </summary>
        private void WithoutSelectionChanged(Action change)
        {
            // Restores the earlier value instead of clearing it, so a call made during
            // WriteMessageList leaves the flag set for the rest of the rewrite.
            bool writing = _writing;
            _writing = true;
            try
            {
                change();
            }
            finally
            {
                _writing = writing;
            }
        }

        private static Color GetColor(StringPartType partType)
        {
            // Each text variant shares the colour of its plain type, and types not listed here are
            // written in black.
            switch (partType)
            {
                case StringPartType.Segment:
                case StringPartType.TextSegment:
                    return Color.DarkBlue;
                case StringPartType.Field:
                case StringPartType.TextField:
                    return Color.DarkGreen;
                case StringPartType.Component:
                case StringPartType.TextComponent:
                    return Color.DarkOrange;
                case StringPartType.SubComponent:
                    return Color.Purple;
                case StringPartType.Error:
                case StringPartType.Invalid:
                    return Color.Red;
                default:
                    return Color.Black;
            }
        }

        #endregion

        #region Control events

        private void TxtMessages_SelectionChanged(object sender, EventArgs e)
        {
            // Raised only for selection changes not made by the list itself.
            if (!_writing)
            {
                SelectionChanged?.Invoke(this, new NumeredTextBoxSelectionEventArgs(SelectionStart, SelectionEnd, SelectedText));
            }
        }

        private void TxtMessages_TextChanged(object sender, EventArgs e)
        {
            // Edits are reported only when the list is not writing and the box is editable.
            if (!_writing && !TextReadOnly)
            {
                Text_Changed?.Invoke(this, new NumeredTextBoxSelectionEventArgs(SelectionStart, SelectionEnd, SelectedText));
            }
        }

        private void TxtMessages_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu. Handlers fill in the actions for the current
            // selection, which are ordered by group so items of one group sit together, and the
            // menu shows only when at least one item was added.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            var args = new TextSelectionActionsNeededEventArgs(SelectionStart, SelectionEnd, SelectedText);
            Actions_Needed?.Invoke(this, args);
            _ctxMenuActions.Items.Clear();
            _ctxMenuActions.Items.AddToolStripItemsToCollection(args.Actions.OrderBy(entry => entry.GroupID).ToList(), true, MenuUtil.ItemClickEventHandler);
            if (_ctxMenuActions.Items.Count > 0)
            {
                _ctxMenuActions.Show(_txtMessages, e.Location);
            }
        }

        /// <summary>
        /// Shows the tip of the character under the mouse, as the screen that owns the list gives it (below the mouse,
        /// as CxRichTextBox shows it).
        /// </summary>
        private void TxtMessages_MouseMove(object sender, MouseEventArgs e)
        {
            // Asked only while some handler listens and no button is down; the index of the
            // character under the mouse goes to the handler so it can give that character's tip.
            if (ToolTip_Needed != null && e.Button == MouseButtons.None)
            {
                var args = new ToolTipNeededEventArgs(_txtMessages.GetCharIndexFromPosition(e.Location));
                ToolTip_Needed(this, args);
                // Empty text hides any tip; an unchanged text leaves the shown tip alone, so it is
                // not shown again at every pixel the mouse moves.
                if (string.IsNullOrEmpty(args.ToolTipText))
                {
                    HideToolTip();
                }
                else if (args.ToolTipText != _toolTipText)
                {
                    _toolTipText = args.ToolTipText;
                    // Shown 13 pixels left of and 12 below the pointer, for 10000 milliseconds.
                    _toolTip.Show(args.ToolTipText, _txtMessages, e.X - 13, e.Y + 12, 10000);
                }
            }
        }

        private void HideToolTip()
        {
            // Forgetting the text lets the same tip show again on the next move.
            _toolTipText = null;
            _toolTip.Hide(_txtMessages);
        }

        private void TxtMessages_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V with text on the clipboard goes first to the handlers with that text and the
            // selection; when they mark it handled, the key press is suppressed so the box does
            // not paste as well, otherwise the box pastes as usual.
            if (e.Control && e.KeyCode == Keys.V && Clipboard.ContainsText())
            {
                var args = new PasteContentOnSelectionEventArgs(Clipboard.GetText(), SelectionStart, SelectionEnd);
                Content_Pasted?.Invoke(this, args);
                e.Handled = args.Handled;
                e.SuppressKeyPress = args.Handled;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape raises Cancel_Clicked and is not marked handled.
                Cancel_Clicked?.Invoke(this, EventArgs.Empty);
            }
        }

        private void TxtMessages_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, as copies; any other data shows the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void TxtMessages_DragDrop(object sender, DragEventArgs e)
        {
            // Data that is not a file list gives null, and an empty list is ignored as well, so
            // Messages_DragDrop always carries at least one path.
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            {
                Messages_DragDrop?.Invoke(this, new LibraryDragDropEventArgs(files));
            }
        }

        #endregion
    }
}
