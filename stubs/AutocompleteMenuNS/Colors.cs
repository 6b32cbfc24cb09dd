// Stand-in for AutocompleteMenuNS.Colors (AutocompleteMenu library, not served by a package registry):
// the colours of the autocomplete drop-down list.
namespace AutocompleteMenuNS
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Colours of the <see cref="AutocompleteMenu"/> list.
    /// </summary>
    [Serializable]
    public class Colors
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Colors"/> class with the system colours.
        /// </summary>
        public Colors()
        {
            this.ForeColor = SystemColors.WindowText;
            this.BackColor = SystemColors.Window;
            this.SelectedForeColor = SystemColors.HighlightText;
            this.SelectedBackColor = SystemColors.Highlight;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the colour of the items' text.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Gets or sets the background colour of the list.</summary>
        public Color BackColor { get; set; }

        /// <summary>Gets or sets the text colour of the selected item.</summary>
        public Color SelectedForeColor { get; set; }

        /// <summary>Gets or sets the background colour of the selected item.</summary>
        public Color SelectedBackColor { get; set; }

        #endregion Properties
    }
}
