// Stand-in for AutocompleteMenuNS.ITextBoxWrapper (AutocompleteMenu library, not served by a package registry):
// the text control the autocomplete menu works on.
namespace AutocompleteMenuNS
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Wraps the text control that an <see cref="AutocompleteMenu"/> completes.
    /// </summary>
    public interface ITextBoxWrapper
    {
        /// <summary>Gets the wrapped control.</summary>
        Control TargetControl { get; }

        /// <summary>Gets the text of the control.</summary>
        string Text { get; }

        /// <summary>Gets or sets the start of the selection.</summary>
        int SelectionStart { get; set; }

        /// <summary>Gets or sets the length of the selection.</summary>
        int SelectionLength { get; set; }

        /// <summary>Gets or sets the selected text; setting it replaces the selection.</summary>
        string SelectedText { get; set; }

        /// <summary>
        /// Gets the client location of the character at the given position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>The location.</returns>
        Point GetPositionFromCharIndex(int position);
    }
}
