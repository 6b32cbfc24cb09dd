// Stand-in for ScintillaNET.StyleCollection (ScintillaNET library, not served by a package registry):
// the styles of a Scintilla control, by style number.
namespace ScintillaNET
{
    using System.Collections.Generic;

    /// <summary>
    /// The styles of a <see cref="Scintilla"/> control.
    /// </summary>
    public class StyleCollection
    {
        #region Fields

        private readonly Dictionary<int, Style> _styles = new Dictionary<int, Style>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the style with the given number, created from the defaults on first use.
        /// </summary>
        /// <param name="index">The style number.</param>
        /// <returns>The style.</returns>
        public Style this[int index]
        {
            get
            {
                Style style;
                if (!this._styles.TryGetValue(index, out style))
                {
                    style = new Style();
                    this._styles[index] = style;
                }

                return style;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the default style to the control's defaults.
        /// </summary>
        internal void ResetDefault()
        {
            this._styles[Style.Default] = new Style();
        }

        /// <summary>
        /// Gives every style the look of the default style.
        /// </summary>
        internal void ClearAll()
        {
            Style defaultStyle = this[Style.Default];
            foreach (Style style in this._styles.Values)
            {
                if (style != defaultStyle)
                {
                    style.CopyFrom(defaultStyle);
                }
            }
        }

        /// <summary>
        /// Tells whether a style with the given number was set.
        /// </summary>
        /// <param name="index">The style number.</param>
        /// <returns>True when the style exists.</returns>
        internal bool Contains(int index)
        {
            return this._styles.ContainsKey(index);
        }

        #endregion Methods
    }
}
