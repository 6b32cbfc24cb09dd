// Stand-in for ScintillaNET.Line (ScintillaNET library, not served by a package registry):
// one line of the text of a Scintilla control.
namespace ScintillaNET
{
    /// <summary>
    /// A line of a <see cref="Scintilla"/> control.
    /// </summary>
    public class Line
    {
        #region Fields

        private readonly Scintilla _scintilla;
        private readonly int _index;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Line"/> class.
        /// </summary>
        /// <param name="scintilla">The control that holds the line.</param>
        /// <param name="index">The zero-based line index.</param>
        public Line(Scintilla scintilla, int index)
        {
            this._scintilla = scintilla;
            this._index = index;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the position of the first character of the line.
        /// </summary>
        public int Position
        {
            get { return this._scintilla.GetFirstCharIndexFromLine(this._index); }
        }

        /// <summary>
        /// Gets the text of the line, its line ending included.
        /// </summary>
        public string Text
        {
            get
            {
                string text = this._scintilla.Text;
                int start = this.Position;
                if (start < 0)
                {
                    return string.Empty;
                }

                int end = text.IndexOf('\n', start);
                return end < 0 ? text.Substring(start) : text.Substring(start, end - start + 1);
            }
        }

        #endregion Properties
    }
}
