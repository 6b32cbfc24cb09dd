/*
 * Wraps a rich text box (rtxText) in a user control that renders lists of typed text parts in
 * per-type colors, lets callers highlight, select, underline or replace character ranges, and
 * forwards the inner box's events as the control's own. Every bulk formatting step runs between
 * SuspendRedrawing and ResumeRedrawing, which share a nesting counter, detach the text-changed and
 * scroll handlers and freeze painting so a rewrite appears as one repaint. The last list written
 * by WriteStringParts is kept so SetTextFont can render the parts again before applying a new
 * highlight. When a highlight keeps the earlier formatting, the types of the characters it covers
 * are saved in _oldSelection so ResetOldSelection can paint them back later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class NumberedTextBoxControl : UserControl
    {
        /// <summary>
        /// Overload whose IntPtr result carries the answer of messages such as EM_GETEVENTMASK; it
        /// also sends WM_SETREDRAW and EM_SETEVENTMASK.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Overload that passes a Point by reference, which EM_GETSCROLLPOS fills and
        /// EM_SETSCROLLPOS reads, in pixels of the whole document.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwndLock, int wMsg, int wParam, ref Point pt);

        // WM_SETREDRAW
        private const int WM_SETREDRAW = 11;

        // WM_USER
        private const int WM_USER = 0x400;

        // EM_GETEVENTMASK
        private const int EM_GETEVENTMASK = (WM_USER + 59);

        // EM_SETEVENTMASK
        private const int EM_SETEVENTMASK = (WM_USER + 69);

        // EM_GETSCROLLPOS
        private const int EM_GETSCROLLPOS = (WM_USER + 221);

        // EM_SETSCROLLPOS
        private const int EM_SETSCROLLPOS = (WM_USER + 222);

        /// <summary>
        /// Runs of consecutive characters with the same part type, recorded before a highlight that
        /// keeps old formatting; ResetOldSelection consumes and clears them.
        /// </summary>
        private List<StringSelectionPart> _oldSelection;
        /// <summary>
        /// Volatile so that a StopWriting call from another thread is seen by the loop in
        /// WriteStringParts before its next part.
        /// </summary>
        volatile private bool _stopWriting = false;
        /// <summary>
        /// Zero when drawing is live; each SuspendRedrawing lowers it by one and each
        /// ResumeRedrawing raises it, so a negative value is the nesting depth.
        /// </summary>
        private int _suspendedRedrawingCount;
        /// <summary>
        /// Event mask read at the outermost SuspendRedrawing and written back at the matching
        /// outermost ResumeRedrawing.
        /// </summary>
        private IntPtr _eventMaskRtxText;
        /// <summary>
        /// Parts from the last WriteStringParts call; together with the next field, SetTextFont
        /// renders from them again to remove earlier highlighting.
        /// </summary>
        private List<StringPart> _stringPart;
        private List<StringPartType> _partTypeToDisplay;

        public NumberedTextBoxControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises this control's TextChanged with the inner box as sender; this handler is detached
        /// while redrawing is suspended.
        /// </summary>
        private void rtxText_TextChanged(Object sender, EventArgs e)
        {
            OnTextChanged(sender, e);
        }

        /// <summary>
        /// Forwards any horizontal scroll as a SmallIncrement with zero values, so handlers learn
        /// only which axis moved, not by how much.
        /// </summary>
        private void rtxText_HScroll(object sender, EventArgs e)
        {
            OnScroll(new ScrollEventArgs(ScrollEventType.SmallIncrement, 0, 0, ScrollOrientation.HorizontalScroll));
        }

        private void rtxText_VScroll(object sender, EventArgs e)
        {
            OnScroll(new ScrollEventArgs(ScrollEventType.SmallIncrement, 0, 0, ScrollOrientation.VerticalScroll));
        }

        /// <summary>
        /// Reports the selection with an inclusive end index: start 5 and length 3 give end 7, and
        /// an empty selection gives an end equal to the start. Exceptions are logged rather than
        /// rethrown.
        /// </summary>
        private void rtxText_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                OnDoubleClick(sender, new NumeredTextBoxSelectionEventArgs(rtxText.SelectionStart
                                                                         , rtxText.SelectionStart + (rtxText.SelectionLength - 1 >= 0 ? rtxText.SelectionLength - 1 : 0)
                                                                         , rtxText.SelectedText));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void rtxText_ToolTip_Needed(object sender, ToolTipNeededEventArgs e)
        {
            OnToolTip_Needed(e);
        }

        private void rtxText_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            OnActions_Needed(e);
        }

        private void rtxText_Content_Pasted(object sender, PasteContentOnSelectionEventArgs e)
        {
            OnContent_Pasted(e);
        }

        private void rtxText_DragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        private void rtxText_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        #region Public Members

        /// <summary>
        /// Hides the inherited Text so that reads and writes go to the inner box.
        /// </summary>
        public new string Text
        {
            get { return rtxText.Text; }
            // Replacing the text keeps the caret index and the scroll offset. Suspension detaches
            // the inner TextChanged handler, so the event is raised here once by hand. The finally
            // block restores the scroll before resuming, so the restored view is the one that gets
            // painted.
            set
            {
                var scrollPosition = ScrollPosition;
                try
                {
                    int indexStart = rtxText.SelectionStart;
                    SuspendRedrawing();
                    rtxText.Text = value;
                    rtxText.SelectionStart = indexStart;
                    rtxText.SelectionLength = 0;
                    OnTextChanged(this, EventArgs.Empty);
                }
                finally
                {
                    ScrollPosition = scrollPosition;
                    ResumeRedrawing();
                }
            }
        }

        public Stream TextStream
        {
            get
            {
                MemoryStream returnStream = null;
                try
                {
                    // Each read gives a new stream at position zero holding the UTF-8 bytes of the
                    // current text; if encoding throws, the error is logged and null is returned.
                    returnStream = new MemoryStream(Encoding.UTF8.GetBytes(Text));

                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }
                return returnStream;
            }
        }

        public new ControlBindingsCollection DataBindings { get { return rtxText.DataBindings; } }

        /// <summary>
        /// Scroll offset in document pixels; a failing message leaves (0,0) on read and is ignored
        /// on write.
        /// </summary>
        public Point ScrollPosition
        {
            get
            {
                Point returnVal = new Point(0, 0);
                try
                {
                    SendMessage(rtxText.Handle, EM_GETSCROLLPOS, 0, ref returnVal);
                }
                catch
                {
                    //DO NOTHING
                }
                return returnVal;
            }
            set
            {
                try
                {
                    // Skips the message when the view is already there, which costs one extra
                    // EM_GETSCROLLPOS per write.
                    if (value != ScrollPosition)
                    {
                        SendMessage(rtxText.Handle, EM_SETSCROLLPOS, 0, ref value);
                    }
                }
                catch
                {
                    //DO NOTHING
                }
            }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return rtxText.ContextMenuStrip; }
            set { rtxText.ContextMenuStrip = value; }
        }

        public string SelectedText
        {
            get { return rtxText.SelectedText; }
        }

        public int SelectionStart
        {
            get { return rtxText.SelectionStart; }
            set { rtxText.SelectionStart = value; }
        }

        /// <summary>
        /// Start plus length, so this is the index just past the selection, unlike the inclusive
        /// end indexes taken by SelectText and the other range methods.
        /// </summary>
        public int SelectionEnd
        {
            get { return SelectionStart + SelectionLength; }
        }

        public int SelectionLength
        {
            get { return rtxText.SelectionLength; }
            set { rtxText.SelectionLength = value; }
        }

        /// <summary>
        /// Maps to the inner box's ReadOnly; ReplaceText lifts it briefly for its own edit.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool TextReadOnly
        {
            set { rtxText.ReadOnly = value; }
            get { return rtxText.ReadOnly; }
        }

        /// <summary>
        /// indexEnd is inclusive. With keepOldSelection true, the types under the range are saved
        /// for ResetOldSelection; with false, the text is rendered again first, dropping all
        /// earlier highlights.
        /// </summary>
        public void SelectText(int indexStart, int indexEnd, int scrollToIndex, bool keepOldSelection)
        {
            SetTextFont(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(indexStart, indexEnd) }, scrollToIndex, keepOldSelection, rtxText.Font, BrandedColor.Text_Selected_ForeColor, BrandedColor.Text_Selected_BackColor);
        }

        /// <summary>
        /// Always clears earlier highlighting first, since keepOldSelection is passed as false; a
        /// new underline font is created on each call.
        /// </summary>
        public void UnderlineText(int indexStart, int indexEnd, int scrollToIndex)
        {
            SetTextFont(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(indexStart, indexEnd) }, scrollToIndex, false, new Font(rtxText.Font, FontStyle.Underline), BrandedColor.Text_Underlined_ForeColor, BrandedColor.Text_Underlined_BackColor);
        }

        public void HighlightText(int indexStart, int indexEnd, int scrollToIndex)
        {
            HighlightText(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(indexStart, indexEnd) }, scrollToIndex);
        }

        /// <summary>
        /// Always keeps the old formatting and records it, so a later ResetOldSelection can repaint
        /// the covered characters. A scrollToIndex below zero keeps the first visible character in
        /// place.
        /// </summary>
        public void HighlightText(List<KeyValuePair<int, int>> indexList, int scrollToIndex)
        {
            SetTextFont(indexList, scrollToIndex, true, rtxText.Font, BrandedColor.Text_Highlighted_ForeColor, BrandedColor.Text_Highlighted_BackColor);
        }

        /// <summary>
        /// Scrolls both axes back to the top left, not only the vertical one.
        /// </summary>
        public void ResetVerticalScrollPosition()
        {
            ScrollPosition = Point.Empty;
        }

        /// <summary>
        /// The point is in the inner box's client coordinates; Point.Empty gives the first visible
        /// character.
        /// </summary>
        public int GetPositionFromPoint(Point point)
        {
            return rtxText.GetCharIndexFromPosition(point);
        }

        /// <summary>
        /// Drops all formatting by copying the text, clearing the box and inserting the copy back
        /// through SelectedText.
        /// </summary>
        public void ClearAllSelection()
        {
            // Save current position
            var scrollPosition = ScrollPosition;

            try
            {
                var buff = Text;
                int indexStart = rtxText.SelectionStart;
                SuspendRedrawing();
                rtxText.ResetText();
                // Setting the selection font to the box's default before inserting makes the
                // reinserted text plain.
                rtxText.SelectionFont = rtxText.Font;
                rtxText.SelectedText = buff;
                rtxText.SelectionStart = indexStart;
                rtxText.SelectionLength = 0;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            finally
            {
                ScrollPosition = scrollPosition;
                ResumeRedrawing();
            }
        }

        /// <summary>
        /// indexEnd is inclusive and must lie inside the text, otherwise nothing happens. For
        /// "abcdef", ReplaceText(1, 3, "X") selects 3 characters and gives "aXef". ReadOnly is
        /// lifted around the edit because assigning SelectedText does not change a read-only box.
        /// </summary>
        public void ReplaceText(int indexStart, int indexEnd, string newText)
        {
            if (indexStart >= 0 && indexEnd >= indexStart && indexEnd < Text.Length)
            {
                bool oldReadOnlyVal = rtxText.ReadOnly;
                rtxText.ReadOnly = false;
                rtxText.Select(indexStart, indexEnd - indexStart + 1);
                rtxText.SelectedText = newText;
                rtxText.ReadOnly = oldReadOnlyVal;
            }
        }

        /// <summary>
        /// Normal parts use the box's own font; each of the three special types gets a new regular
        /// font of the same family and size, with its branded fore and back colors.
        /// </summary>
        public void WriteStringParts(List<StringPart> textList, List<StringPartType> partTypeToDisplay)
        {
            var normalFont = rtxText.Font;
            var normalColor = BrandedColor.Text_Normal_ForeColor;
            var normalBackColor = BrandedColor.Text_Normal_BackColor;
            var special1Font = new Font(rtxText.Font.FontFamily, rtxText.Font.Size, FontStyle.Regular);
            var special1Color = BrandedColor.Text_Special1_ForeColor;
            var special1BackColor = BrandedColor.Text_Special1_BackColor;
            var special2Font = new Font(rtxText.Font.FontFamily, rtxText.Font.Size, FontStyle.Regular);
            var special2Color = BrandedColor.Text_Special2_ForeColor;
            var special2BackColor = BrandedColor.Text_Special2_BackColor;
            var special3Font = new Font(rtxText.Font.FontFamily, rtxText.Font.Size, FontStyle.Regular);
            var special3Color = BrandedColor.Text_Special3_ForeColor;
            var special3BackColor = BrandedColor.Text_Special3_BackColor;

            WriteStringParts(textList, partTypeToDisplay, normalFont, normalColor, normalBackColor, special1Font, special1Color, special1BackColor, special2Font, special2Color, special2BackColor, special3Font, special3Color, special3BackColor);
        }

        /// <summary>
        /// Only sets the flag; the render stops before its next part, and whatever was written so
        /// far stays in the box.
        /// </summary>
        public void StopWriting()
        {
            _stopWriting = true;
        }

        /// <summary>
        /// Repaints each saved run with the colors of its type; fonts are not restored. Runs are
        /// applied in list order, so where two runs share a boundary character the later run
        /// decides its color. Nothing happens when no runs are saved.
        /// </summary>
        public void ResetOldSelection()
        {
            if (_oldSelection != null && _oldSelection.Count > 0)
            {
                try
                {
                    SuspendRedrawing();
                    foreach (var selectionPart in _oldSelection)
                    {
                        rtxText.SelectionStart = selectionPart.SelectionStart;
                        // SelectionEnd is inclusive here, hence the plus one.
                        rtxText.SelectionLength = selectionPart.SelectionEnd - selectionPart.SelectionStart + 1;
                        switch (selectionPart.PartType)
                        {
                            case StringPartType.Special1:
                                rtxText.SelectionColor = BrandedColor.Text_Special1_ForeColor;
                                rtxText.SelectionBackColor = BrandedColor.Text_Special1_BackColor;
                                break;
                            case StringPartType.Special2:
                                rtxText.SelectionColor = BrandedColor.Text_Special2_ForeColor;
                                rtxText.SelectionBackColor = BrandedColor.Text_Special2_BackColor;
                                break;
                            case StringPartType.Special3:
                                rtxText.SelectionColor = BrandedColor.Text_Special3_ForeColor;
                                rtxText.SelectionBackColor = BrandedColor.Text_Special3_BackColor;
                                break;
                            default:
                                rtxText.SelectionColor = BrandedColor.Text_Normal_ForeColor;
                                rtxText.SelectionBackColor = BrandedColor.Text_Normal_BackColor;
                                break;
                        }
                    }
                    // Cleared only when every run was repainted; if one throws, the list is kept
                    // and the error is logged.
                    _oldSelection = null;
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }
                finally
                {
                    ResumeRedrawing();
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// These protected raisers fire the control's own events; TextChanged and DoubleClick pass
        /// the given sender on, while the other three always pass this control.
        /// </summary>
        protected void OnTextChanged(Object sender, EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(sender, e);
            }
        }

        protected void OnContent_Pasted(PasteContentOnSelectionEventArgs e)
        {
            if (Content_Pasted != null)
            {
                Content_Pasted(this, e);
            }
        }

        protected void OnDoubleClick(object sender, NumeredTextBoxSelectionEventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(sender, e);
            }
        }

        protected void OnToolTip_Needed(ToolTipNeededEventArgs e)
        {
            if (ToolTip_Needed != null)
            {
                ToolTip_Needed(this, e);
            }
        }

        protected void OnActions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }

        /// <summary>
        /// These declarations hide the inherited TextChanged and DoubleClick of the same names, so
        /// subscribers need this control's typed events to receive the forwarded ones.
        /// </summary>
        public event EventHandler<EventArgs> TextChanged;
        public event EventHandler<NumeredTextBoxSelectionEventArgs> DoubleClick;
        public event EventHandler<ToolTipNeededEventArgs> ToolTip_Needed;
        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<PasteContentOnSelectionEventArgs> Content_Pasted;
        #endregion

        /// <summary>
        /// Core of the select, underline and highlight methods; each pair in indexList is an
        /// inclusive start and end index. All work runs inside one redraw suspension, and the
        /// finally block scrolls and resumes even after a logged error.
        /// </summary>
        private void SetTextFont(List<KeyValuePair<int, int>> indexList, int scrollToIndex, bool keepOldSelection, Font font, Color color, Color backColor)
        {
            try
            {
                SuspendRedrawing();

                // Save the current char position if one has not been specified
                scrollToIndex = scrollToIndex >= 0 ? scrollToIndex : GetPositionFromPoint(Point.Empty);

                // Without keepOldSelection, earlier highlights are wiped. Rendered parts are
                // written again, which nests a second suspension (depth goes from -1 to -2 and
                // back to -1). Plain text is instead reset with the Special1 colors and given a
                // trailing newline if it lacks one.
                if (!keepOldSelection)
                {
                    if (_stringPart != null)
                    {
                        WriteStringParts(_stringPart, _partTypeToDisplay);
                    }
                    else
                    {
                        var bakupText = rtxText.Text;
                        rtxText.SelectionStart = 0;
                        rtxText.SelectionLength = 0;
                        rtxText.SelectionFont = rtxText.Font;
                        rtxText.SelectionColor = BrandedColor.Text_Special1_ForeColor;
                        rtxText.SelectionBackColor = BrandedColor.Text_Special1_BackColor;
                        rtxText.ForeColor = BrandedColor.Text_Special1_ForeColor;
                        rtxText.BackColor = BrandedColor.Text_Special1_BackColor;
                        rtxText.ResetText();
                        // An empty text also gets the newline, so the box then holds "\n".
                        if (string.IsNullOrEmpty(bakupText) || bakupText[bakupText.Length - 1] != '\n')
                        {
                            bakupText += "\n";
                        }
                        rtxText.Text = bakupText;
                    }
                }

                // Select every selection
                if (indexList != null)
                {
                    // Starting a new list discards any runs saved by an earlier call that were not
                    // yet restored.
                    if (keepOldSelection)
                    {
                        _oldSelection = new List<StringSelectionPart>();
                    }
                    foreach (var select in indexList)
                    {
                        if (keepOldSelection)
                        {
                            StringSelectionPart oldSelectionPart = null;
                            // Getting all old selection parts in the range
                            for (int pos = select.Key; pos <= select.Value; pos++)
                            {
                                // Classifies each character by its foreground color alone; a color
                                // that matches none of the first three branded colors counts as
                                // Special3. When the type changes, the previous run's end is set
                                // to the current index, so colors Normal, Normal, Special1 over
                                // 10..12 give runs (10..12, Normal) and (12..12, Special1).
                                rtxText.SelectionStart = pos;
                                rtxText.SelectionLength = 1;
                                var currentType = rtxText.SelectionColor == BrandedColor.Text_Normal_ForeColor ? StringPartType.Normal :
                                    rtxText.SelectionColor == BrandedColor.Text_Special1_ForeColor ? StringPartType.Special1 :
                                    rtxText.SelectionColor == BrandedColor.Text_Special2_ForeColor ? StringPartType.Special2 : StringPartType.Special3;
                                if (oldSelectionPart == null || oldSelectionPart.PartType != currentType)
                                {
                                    if (oldSelectionPart != null)
                                    {
                                        oldSelectionPart.SelectionEnd = pos;
                                    }
                                    oldSelectionPart = new StringSelectionPart(pos, currentType);
                                    _oldSelection.Add(oldSelectionPart);
                                }
                            }
                            // The last run of the range ends at the range end.
                            if (oldSelectionPart != null)
                            {
                                oldSelectionPart.SelectionEnd = select.Value;
                            }
                        }
                        // The length is end minus start plus one because indexList ends are
                        // inclusive: (4, 9) selects 6 characters.
                        rtxText.SelectionStart = select.Key;
                        rtxText.SelectionLength = select.Value - select.Key + 1;
                        rtxText.SelectionFont = font;
                        rtxText.SelectionColor = color;
                        rtxText.SelectionBackColor = backColor;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            finally
            {
                // GetPositionFromCharIndex is relative to the visible area, so adding the current
                // offset yields document pixels and puts that character at the top left: client
                // (0, 120) with scroll (0, 300) gives a new scroll of (0, 420).
                if (scrollToIndex >= 0)
                {
                    var clientPoint = rtxText.GetPositionFromCharIndex(scrollToIndex);
                    var currentScroll = ScrollPosition;
                    ScrollPosition = new Point(clientPoint.X + currentScroll.X, clientPoint.Y + currentScroll.Y);
                }
                ResumeRedrawing();
            }
        }

        /// <summary>
        /// Clears the box and appends each visible part at the caret through SelectedText, so the
        /// inserted text takes the formatting set just before it. Formatting changes only when a
        /// part's type differs from the previous part's, and skipped parts count as previous parts
        /// too.
        /// </summary>
        private void WriteStringParts(List<StringPart> textList, List<StringPartType> partTypeToDisplay
            , Font normalFont, Color normalColor, Color normalBackColor
            , Font special1Font, Color special1Color, Color special1BackColor
            , Font special2Font, Color special2Color, Color special2BackColor
            , Font special3Font, Color special3Color, Color special3BackColor)
        {
            try
            {
                var indexStart = rtxText.SelectionStart;
                _stringPart = textList;
                // With a null list of types nothing is shown, because every Contains check then
                // fails.
                _partTypeToDisplay = partTypeToDisplay ?? new List<StringPartType>();
                SuspendRedrawing();
                rtxText.ResetText();
                // Select every selection
                if (textList != null)
                {
                    var pastType = StringPartType.Undefined;
                    // Reset here, so a StopWriting call made before this point has no effect on
                    // this render.
                    _stopWriting = false;
                    foreach (var selection in textList)
                    {
                        if (_stopWriting)
                        {
                            break;
                        }
                        // A part shows if its type is listed, except that a Special2 part right
                        // after a Normal part is hidden when Normal itself is not listed. With
                        // parts Normal, Special2 and only Special2 listed, neither part is
                        // written.
                        if (_partTypeToDisplay.Contains(selection.PartType) &&
                            (_partTypeToDisplay.Contains(StringPartType.Normal) || pastType != StringPartType.Normal || selection.PartType != StringPartType.Special2))
                        {
                            if (pastType != selection.PartType)
                            {
                                switch (selection.PartType)
                                {
                                    case StringPartType.Special1:
                                        rtxText.SelectionBackColor = special1BackColor;
                                        rtxText.SelectionColor = special1Color;
                                        rtxText.SelectionFont = special1Font;
                                        break;
                                    case StringPartType.Special2:
                                        rtxText.SelectionBackColor = special2BackColor;
                                        rtxText.SelectionColor = special2Color;
                                        rtxText.SelectionFont = special2Font;
                                        break;
                                    case StringPartType.Special3:
                                        rtxText.SelectionBackColor = special3BackColor;
                                        rtxText.SelectionColor = special3Color;
                                        rtxText.SelectionFont = special3Font;
                                        break;
                                    default:
                                        rtxText.SelectionBackColor = normalBackColor;
                                        rtxText.SelectionColor = normalColor;
                                        rtxText.SelectionFont = normalFont;
                                        break;
                                }
                            }
                            // Inserting at the caret moves the caret past the new text, so the
                            // parts appear in list order.
                            rtxText.SelectedText = selection.Text;
                        }
                        pastType = selection.PartType;
                    }
                    // Puts the caret back at its old index after the rewrite; this is skipped when
                    // textList is null.
                    rtxText.SelectionStart = indexStart;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            finally
            {
                ResumeRedrawing();
            }
        }

        /// <summary>
        /// Only the outermost call, made while the counter is not negative, detaches handlers,
        /// stops painting and saves the event mask; inner calls just go one level deeper. The
        /// counter is set to zero first, so the outermost level always ends at -1.
        /// </summary>
        private void SuspendRedrawing()
        {
            if (_suspendedRedrawingCount >= 0)
            {
                //Disbale events
                rtxText.TextChanged -= rtxText_TextChanged;
                rtxText.VScroll -= rtxText_VScroll;
                rtxText.HScroll -= rtxText_HScroll;
                SendMessage(rtxText.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                this._eventMaskRtxText = SendMessage(rtxText.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
                _suspendedRedrawingCount = 0;
            }
            _suspendedRedrawingCount--;
        }

        /// <summary>
        /// Painting, the event mask and the handlers come back only when the counter returns to
        /// zero; Invalidate then repaints the whole box once. The methods in this class call it
        /// from finally blocks, so it also runs after logged errors.
        /// </summary>
        private void ResumeRedrawing()
        {
            _suspendedRedrawingCount++;
            if (_suspendedRedrawingCount == 0)
            {
                SendMessage(rtxText.Handle, EM_SETEVENTMASK, 0, _eventMaskRtxText);
                SendMessage(rtxText.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                rtxText.Invalidate();
                //Renable events
                rtxText.TextChanged += rtxText_TextChanged;
                rtxText.VScroll += rtxText_VScroll;
                rtxText.HScroll += rtxText_HScroll;
            }
        }

        /// <summary>
        /// Unhooks every handler that InitializeComponent attached and releases the designer
        /// container; any exception during disposal is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    rtxText.TextChanged -= rtxText_TextChanged;
                    rtxText.HScroll -= rtxText_HScroll;
                    rtxText.VScroll -= rtxText_VScroll;
                    rtxText.DoubleClick -= rtxText_DoubleClick;
                    rtxText.ToolTip_Needed -= rtxText_ToolTip_Needed;
                    rtxText.Actions_Needed -= rtxText_Actions_Needed;
                    rtxText.Content_Pasted -= rtxText_Content_Pasted;
                    rtxText.DragEnter -= rtxText_DragEnter;
                    rtxText.DragDrop -= rtxText_DragDrop;
                    if (_oldSelection != null)
                    {
                        _oldSelection.Clear();
                        _oldSelection = null;
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {
                //DO NOTHING
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the inner box to fill the control, with no word wrap and a fixed Courier New
        /// font, then attaches the nine handlers; SuspendRedrawing and ResumeRedrawing later detach
        /// and reattach three of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rtxText = new Almevan.Shared.UI.CxRichTextBox();
            this.SuspendLayout();
            // 
            // rtxText
            // 
            this.rtxText.AccessibleName = "rtxText";
            this.rtxText.AllowDrop = true;
            this.rtxText.BackColor = System.Drawing.Color.White;
            this.rtxText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.rtxText.Location = new System.Drawing.Point(0, 0);
            this.rtxText.Name = "rtxText";
            this.rtxText.Size = new System.Drawing.Size(150, 150);
            this.rtxText.TabIndex = 0;
            this.rtxText.Text = "";
            this.rtxText.WordWrap = false;
            this.rtxText.VScroll += new System.EventHandler(this.rtxText_VScroll);
            this.rtxText.ToolTip_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.ToolTipNeededEventArgs>(this.rtxText_ToolTip_Needed);
            this.rtxText.HScroll += new System.EventHandler(this.rtxText_HScroll);
            this.rtxText.DragDrop += new System.Windows.Forms.DragEventHandler(this.rtxText_DragDrop);
            this.rtxText.Content_Pasted += new System.EventHandler<Almevan.Shared.UI.Presentation.PasteContentOnSelectionEventArgs>(this.rtxText_Content_Pasted);
            this.rtxText.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.rtxText_Actions_Needed);
            this.rtxText.DoubleClick += new System.EventHandler(this.rtxText_DoubleClick);
            this.rtxText.DragEnter += new System.Windows.Forms.DragEventHandler(this.rtxText_DragEnter);
            this.rtxText.TextChanged += new System.EventHandler(this.rtxText_TextChanged);
            // 
            // NumberedTextBoxControl
            // 
            this.AccessibleName = "NumberedTextBoxControl";
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtxText);
            this.Name = "NumberedTextBoxControl";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds all text and formatting; every public member above reads or changes it.
        /// </summary>
        private CxRichTextBox rtxText;
    }
}
