// Stand-in for ScintillaNET.InsertCheckEventArgs (ScintillaNET library, not served by a package registry):
// the argument of Scintilla.InsertCheck, raised before text is inserted; a handler may change the text.
namespace ScintillaNET
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="Scintilla.InsertCheck"/> event.
    /// </summary>
    public class InsertCheckEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertCheckEventArgs"/> class.
        /// </summary>
        /// <param name="position">The position where the text is inserted.</param>
        /// <param name="text">The text to insert.</param>
        public InsertCheckEventArgs(int position, string text)
        {
            this.Position = position;
            this.Text = text;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the position where the text is inserted.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Gets or sets the text being inserted; the control inserts the value set here.
        /// </summary>
        public string Text { get; set; }

        #endregion Properties
    }
}
