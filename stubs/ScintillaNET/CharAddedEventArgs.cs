// Stand-in for ScintillaNET.CharAddedEventArgs (ScintillaNET library, not served by a package registry):
// the argument of Scintilla.CharAdded, raised after the user typed a character.
namespace ScintillaNET
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="Scintilla.CharAdded"/> event.
    /// </summary>
    public class CharAddedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CharAddedEventArgs"/> class.
        /// </summary>
        /// <param name="ch">The character added.</param>
        public CharAddedEventArgs(int ch)
        {
            this.Char = ch;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the character added, as a UTF-16 code unit.
        /// </summary>
        public int Char { get; private set; }

        #endregion Properties
    }
}
