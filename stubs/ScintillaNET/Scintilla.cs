// Stand-in for ScintillaNET.Scintilla (ScintillaNET library, not served by a package registry):
// the source code editor control, here on a RichTextBox. It keeps the members the suite calls:
// styles and keyword colouring of the C/JavaScript lexer, lines and positions, selection,
// the InsertCheck/CharAdded events around typed characters, and the line indentation messages.
namespace ScintillaNET
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// A source code editor control.
    /// </summary>
    public class Scintilla : RichTextBox
    {
        #region Constants

        /// <summary>Message that sets the indentation of a line (wParam: line, lParam: columns).</summary>
        private const int SCI_SETLINEINDENTATION = 2126;

        /// <summary>Message that gets the indentation of a line (wParam: line).</summary>
        private const int SCI_GETLINEINDENTATION = 2127;

        /// <summary>The tokens of the C/JavaScript lexer, in the order they are recognised.</summary>
        private static readonly Regex CppTokens = new Regex(
            @"(?<doc>///[^\n]*)|(?<line>//[^\n]*)|(?<block>/\*[\s\S]*?(\*/|$))|(?<str>""(\\.|[^""\\\n])*""?)|(?<chr>'(\\.|[^'\\\n])*'?)|(?<num>\b\d+(\.\d+)?\b)|(?<word>\b[A-Za-z_$][\w$]*\b)",
            RegexOptions.Compiled);

        #endregion Constants

        #region Fields

        private readonly StyleCollection _styles = new StyleCollection();
        private readonly LineCollection _lines;
        private readonly HashSet<string> _keywords = new HashSet<string>(StringComparer.Ordinal);
        private bool _colouring;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Scintilla"/> class.
        /// </summary>
        public Scintilla()
        {
            this._lines = new LineCollection(this);
            this.AcceptsTab = true;
            this.WordWrap = false;
            this.DetectUrls = false;
            this.TabWidth = 4;
            this.Lexer = Lexer.Null;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs after the user typed a character.
        /// </summary>
        public event EventHandler<CharAddedEventArgs> CharAdded;

        /// <summary>
        /// Occurs before typed text is inserted; handlers may change the text inserted.
        /// </summary>
        public event EventHandler<InsertCheckEventArgs> InsertCheck;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the styles of the control, by style number.
        /// </summary>
        public StyleCollection Styles
        {
            get { return this._styles; }
        }

        /// <summary>
        /// Gets the lines of the control.
        /// </summary>
        public new LineCollection Lines
        {
            get { return this._lines; }
        }

        /// <summary>
        /// Gets or sets the lexer that colours the text.
        /// </summary>
        public Lexer Lexer { get; set; }

        /// <summary>
        /// Gets or sets the width of a tab, in columns.
        /// </summary>
        public int TabWidth { get; set; }

        /// <summary>
        /// Gets the position of the end of the selection.
        /// </summary>
        public int SelectionEnd
        {
            get { return this.SelectionStart + this.SelectionLength; }
        }

        /// <summary>
        /// Gets the position of the caret.
        /// </summary>
        public int CurrentPosition
        {
            get { return this.SelectionStart; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Replaces the selected text (or inserts at the caret) with the given text.
        /// </summary>
        /// <param name="text">The new text.</param>
        public void ReplaceSelection(string text)
        {
            this.SelectedText = text ?? string.Empty;
        }

        /// <summary>
        /// Resets the default style to the control's defaults.
        /// </summary>
        public void StyleResetDefault()
        {
            this._styles.ResetDefault();
        }

        /// <summary>
        /// Gives every style the look of the default style and applies the default font.
        /// </summary>
        public void StyleClearAll()
        {
            this._styles.ClearAll();
            Style defaultStyle = this._styles[Style.Default];
            this.Font = new Font(defaultStyle.Font, defaultStyle.Size);
            this.ForeColor = defaultStyle.ForeColor;
            this.Colourise();
        }

        /// <summary>
        /// Sets a keyword list of the lexer; set 0 holds the words shown in the <see cref="Style.Cpp.Word"/> style.
        /// </summary>
        /// <param name="set">The keyword set.</param>
        /// <param name="keywords">The keywords, separated by spaces.</param>
        public void SetKeywords(int set, string keywords)
        {
            if (set != 0)
            {
                return;
            }

            this._keywords.Clear();
            foreach (string keyword in (keywords ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                this._keywords.Add(keyword);
            }

            this.Colourise();
        }

        /// <summary>
        /// Gets the line that holds the given position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>The zero-based line index.</returns>
        public int LineFromPosition(int position)
        {
            return this.GetLineFromCharIndex(position);
        }

        /// <summary>
        /// Gets the text of a range.
        /// </summary>
        /// <param name="position">The start position.</param>
        /// <param name="length">The length of the range.</param>
        /// <returns>The text of the range, clipped to the document.</returns>
        public string GetTextRange(int position, int length)
        {
            string text = this.Text;
            int start = Math.Max(0, Math.Min(position, text.Length));
            int end = Math.Max(start, Math.Min(position + length, text.Length));
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Sends a Scintilla message. The messages of line indentation
        /// (SCI_SETLINEINDENTATION 2126, SCI_GETLINEINDENTATION 2127) are understood.
        /// </summary>
        /// <param name="msg">The message number.</param>
        /// <param name="wParam">The first argument.</param>
        /// <param name="lParam">The second argument.</param>
        /// <returns>The result of the message.</returns>
        public IntPtr DirectMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                case SCI_SETLINEINDENTATION:
                    this.SetLineIndentation(wParam.ToInt32(), lParam.ToInt32());
                    return IntPtr.Zero;

                case SCI_GETLINEINDENTATION:
                    return new IntPtr(this.GetLineIndentation(wParam.ToInt32()));

                default:
                    throw new NotSupportedException(string.Format("Scintilla message {0} is not supported.", msg));
            }
        }

        #endregion Methods

        #region Overrides

        /// <summary>
        /// Raises <see cref="InsertCheck"/> before a typed character is inserted, inserts the
        /// (possibly changed) text, then raises <see cref="CharAdded"/>.
        /// </summary>
        /// <param name="e">The key press.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            char ch = e.KeyChar;
            if (e.Handled || this.ReadOnly || (char.IsControl(ch) && ch != '\r' && ch != '\n' && ch != '\t'))
            {
                return;
            }

            string text = (ch == '\r' || ch == '\n') ? "\n" : ch.ToString();
            InsertCheckEventArgs insertCheck = new InsertCheckEventArgs(this.SelectionStart, text);
            this.InsertCheck?.Invoke(this, insertCheck);

            e.Handled = true;
            this.SelectedText = insertCheck.Text ?? string.Empty;

            this.CharAdded?.Invoke(this, new CharAddedEventArgs(text[0]));
        }

        /// <summary>
        /// Colours the text again after it changed.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Colourise();
        }

        #endregion Overrides

        #region Private methods

        /// <summary>
        /// Gets the indentation of a line in columns, a tab counting up to the next tab stop.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>The indentation.</returns>
        private int GetLineIndentation(int line)
        {
            int indent = 0;
            foreach (char c in this.Lines[line].Text)
            {
                if (c == ' ')
                {
                    indent++;
                }
                else if (c == '\t')
                {
                    indent = ((indent / this.TabWidth) + 1) * this.TabWidth;
                }
                else
                {
                    break;
                }
            }

            return indent;
        }

        /// <summary>
        /// Replaces the leading white space of a line by tabs and spaces worth the given columns;
        /// the caret keeps its place in the text.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="indent">The new indentation in columns (below zero counts as zero).</param>
        private void SetLineIndentation(int line, int indent)
        {
            indent = Math.Max(0, indent);
            int start = this.Lines[line].Position;
            string lineText = this.Lines[line].Text;
            int oldLength = 0;
            while (oldLength < lineText.Length && (lineText[oldLength] == ' ' || lineText[oldLength] == '\t'))
            {
                oldLength++;
            }

            StringBuilder whiteSpace = new StringBuilder();
            whiteSpace.Append('\t', indent / this.TabWidth);
            whiteSpace.Append(' ', indent % this.TabWidth);

            int caret = this.SelectionStart;
            this.Select(start, oldLength);
            this.SelectedText = whiteSpace.ToString();

            int delta = whiteSpace.Length - oldLength;
            this.Select(caret >= start + oldLength ? caret + delta : Math.Min(caret, start + whiteSpace.Length), 0);
        }

        /// <summary>
        /// Colours the text with the styles of the lexer (keywords, numbers, strings, comments).
        /// </summary>
        private void Colourise()
        {
            if (this._colouring || this.Lexer != Lexer.Cpp || this.TextLength == 0)
            {
                return;
            }

            this._colouring = true;
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;
            try
            {
                this.SelectAll();
                this.SelectionColor = this._styles[Style.Default].ForeColor;

                foreach (Match match in CppTokens.Matches(this.Text))
                {
                    int style = GetTokenStyle(match);
                    if (style >= 0 && this._styles.Contains(style))
                    {
                        this.Select(match.Index, match.Length);
                        this.SelectionColor = this._styles[style].ForeColor;
                    }
                }
            }
            finally
            {
                this.Select(selectionStart, selectionLength);
                this._colouring = false;
            }
        }

        /// <summary>
        /// Gets the style number of a token found by the lexer.
        /// </summary>
        /// <param name="match">The token.</param>
        /// <returns>The style number, or -1 for a token shown in the default style.</returns>
        private int GetTokenStyle(Match match)
        {
            if (match.Groups["doc"].Success)
            {
                return Style.Cpp.CommentLineDoc;
            }

            if (match.Groups["line"].Success)
            {
                return Style.Cpp.CommentLine;
            }

            if (match.Groups["block"].Success)
            {
                return Style.Cpp.Comment;
            }

            if (match.Groups["str"].Success)
            {
                return Style.Cpp.String;
            }

            if (match.Groups["chr"].Success)
            {
                return Style.Cpp.Character;
            }

            if (match.Groups["num"].Success)
            {
                return Style.Cpp.Number;
            }

            return this._keywords.Contains(match.Value) ? Style.Cpp.Word : -1;
        }

        #endregion Private methods
    }
}
