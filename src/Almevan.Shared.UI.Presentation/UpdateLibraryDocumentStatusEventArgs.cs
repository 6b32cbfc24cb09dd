using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Asks the library to update the status shown for a document (saved, changed, locked).
    /// </summary>
    public class UpdateLibraryDocumentStatusEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLibraryDocumentStatusEventArgs"/> class.
        /// </summary>
        /// <param name="libraryDocument">The document.</param>
        /// <param name="hasChanged">if set to <c>true</c> the document changed since it was last saved (or was already locked).</param>
        public UpdateLibraryDocumentStatusEventArgs(LibraryDocument libraryDocument, bool hasChanged)
        {
            LibraryDocument = libraryDocument;
            HasChanged = hasChanged;
        }

        #endregion

        #region Properties

        public LibraryDocument LibraryDocument { get; private set; }

        public bool HasChanged { get; private set; }

        #endregion
    }
}
