// Stand-in for AutocompleteMenuNS.AutocompleteItem (AutocompleteMenu library, not served by a package registry):
// one proposal of the autocomplete list.
namespace AutocompleteMenuNS
{
    using System;

    /// <summary>
    /// An item of the <see cref="AutocompleteMenu"/> list.
    /// </summary>
    public class AutocompleteItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteItem"/> class.
        /// </summary>
        /// <param name="text">The text inserted.</param>
        public AutocompleteItem(string text)
        {
            this.Text = text ?? string.Empty;
            this.ImageIndex = -1;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the text inserted.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the index of the item's image in the menu's image list (-1: none).</summary>
        public int ImageIndex { get; set; }

        /// <summary>Gets the text shown in the list.</summary>
        public virtual string MenuText
        {
            get { return this.Text; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Tells whether the item fits the fragment typed before the caret.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>True when the item is proposed.</returns>
        public virtual bool Matches(string fragment)
        {
            return this.MenuText.StartsWith(fragment, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(this.MenuText, fragment, StringComparison.Ordinal);
        }

        /// <summary>
        /// Gets the text that replaces the fragment.
        /// </summary>
        /// <returns>The text inserted.</returns>
        public virtual string GetTextForReplace()
        {
            return this.Text;
        }

        /// <summary>
        /// Gets the caret position inside the inserted text, once inserted.
        /// </summary>
        /// <returns>The offset of the caret from the start of the inserted text.</returns>
        public virtual int GetCaretOffset()
        {
            return this.GetTextForReplace().Length;
        }

        /// <summary>
        /// Returns the text shown in the list.
        /// </summary>
        /// <returns>The menu text.</returns>
        public override string ToString()
        {
            return this.MenuText;
        }

        #endregion Methods
    }
}
