// Stand-in for ScintillaNET.LineCollection (ScintillaNET library, not served by a package registry):
// the lines of a Scintilla control, by index.
namespace ScintillaNET
{
    /// <summary>
    /// The lines of a <see cref="Scintilla"/> control.
    /// </summary>
    public class LineCollection
    {
        #region Fields

        private readonly Scintilla _scintilla;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LineCollection"/> class.
        /// </summary>
        /// <param name="scintilla">The control that holds the lines.</param>
        public LineCollection(Scintilla scintilla)
        {
            this._scintilla = scintilla;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the line at the given zero-based index.
        /// </summary>
        /// <param name="index">The line index.</param>
        /// <returns>The line.</returns>
        public Line this[int index]
        {
            get { return new Line(this._scintilla, index); }
        }

        #endregion Properties
    }
}
