// Stand-in for ScintillaNET.Style (ScintillaNET library, not served by a package registry):
// a text style (font, size, colour) of a Scintilla control, and the style numbers of its lexers.
namespace ScintillaNET
{
    using System.Drawing;

    /// <summary>
    /// A visual style of a <see cref="Scintilla"/> control.
    /// </summary>
    public class Style
    {
        #region Constants

        /// <summary>The default style, that every other style starts from.</summary>
        public const int Default = 32;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Style"/> class with the control's defaults.
        /// </summary>
        public Style()
        {
            this.Font = "Courier New";
            this.Size = 10;
            this.ForeColor = Color.Black;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        public string Font { get; set; }

        /// <summary>
        /// Gets or sets the size of the font in points.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the colour of the text.
        /// </summary>
        public Color ForeColor { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the font, size and colour of another style.
        /// </summary>
        /// <param name="other">The style copied.</param>
        internal void CopyFrom(Style other)
        {
            this.Font = other.Font;
            this.Size = other.Size;
            this.ForeColor = other.ForeColor;
        }

        #endregion Methods

        #region Nested types

        /// <summary>
        /// Style numbers of the C/C++/JavaScript lexer (<see cref="Lexer.Cpp"/>).
        /// </summary>
        public static class Cpp
        {
            /// <summary>Block comment.</summary>
            public const int Comment = 1;

            /// <summary>Line comment.</summary>
            public const int CommentLine = 2;

            /// <summary>Number.</summary>
            public const int Number = 4;

            /// <summary>Keyword of keyword set 0.</summary>
            public const int Word = 5;

            /// <summary>Double-quoted string.</summary>
            public const int String = 6;

            /// <summary>Single-quoted string.</summary>
            public const int Character = 7;

            /// <summary>Regular expression literal.</summary>
            public const int Regex = 14;

            /// <summary>Documentation line comment (///).</summary>
            public const int CommentLineDoc = 15;
        }

        #endregion Nested types
    }
}
