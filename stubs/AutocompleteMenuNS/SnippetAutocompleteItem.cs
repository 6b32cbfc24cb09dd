// Stand-in for AutocompleteMenuNS.SnippetAutocompleteItem (AutocompleteMenu library, not served by a package registry):
// a proposal inserting a snippet; a '^' in the snippet marks where the caret goes.
namespace AutocompleteMenuNS
{
    /// <summary>
    /// An autocomplete item that inserts a code snippet.
    /// </summary>
    public class SnippetAutocompleteItem : AutocompleteItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SnippetAutocompleteItem"/> class.
        /// </summary>
        /// <param name="snippet">The snippet; '^' marks the caret position.</param>
        public SnippetAutocompleteItem(string snippet)
            : base(snippet)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the snippet shown in the list, without the caret mark.</summary>
        public override string MenuText
        {
            get { return this.Text.Replace("^", string.Empty); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the snippet inserted, without the caret mark.
        /// </summary>
        /// <returns>The text inserted.</returns>
        public override string GetTextForReplace()
        {
            return this.MenuText;
        }

        /// <summary>
        /// Gets the caret position: at the mark, or at the end.
        /// </summary>
        /// <returns>The offset of the caret from the start of the inserted text.</returns>
        public override int GetCaretOffset()
        {
            int mark = this.Text.IndexOf('^');
            return mark < 0 ? this.GetTextForReplace().Length : mark;
        }

        #endregion Methods
    }
}
