// Stand-in for AutocompleteMenuNS.ScintillaWrapper (the AutocompleteMenu-ScintillaNET library, not served by
// a package registry): lets the autocomplete menu work on a ScintillaNET editor.
namespace AutocompleteMenuNS
{
    using System.Drawing;
    using System.Windows.Forms;
    using ScintillaNET;

    /// <summary>
    /// <see cref="ITextBoxWrapper"/> of a <see cref="Scintilla"/> editor.
    /// </summary>
    public class ScintillaWrapper : ITextBoxWrapper
    {
        #region Fields

        private readonly Scintilla _target;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScintillaWrapper"/> class.
        /// </summary>
        /// <param name="target">The editor.</param>
        public ScintillaWrapper(Scintilla target)
        {
            this._target = target;
        }

        #endregion Constructors

        #region ITextBoxWrapper

        /// <inheritdoc />
        public Control TargetControl
        {
            get { return this._target; }
        }

        /// <inheritdoc />
        public string Text
        {
            get { return this._target.Text; }
        }

        /// <inheritdoc />
        public int SelectionStart
        {
            get { return this._target.SelectionStart; }
            set { this._target.SelectionStart = value; }
        }

        /// <inheritdoc />
        public int SelectionLength
        {
            get { return this._target.SelectionLength; }
            set { this._target.SelectionLength = value; }
        }

        /// <inheritdoc />
        public string SelectedText
        {
            get { return this._target.SelectedText; }
            set { this._target.ReplaceSelection(value); }
        }

        /// <inheritdoc />
        public Point GetPositionFromCharIndex(int position)
        {
            return this._target.GetPositionFromCharIndex(position);
        }

        #endregion ITextBoxWrapper
    }
}
