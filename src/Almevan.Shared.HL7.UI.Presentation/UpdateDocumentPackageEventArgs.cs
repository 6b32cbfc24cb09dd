using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments asking the host to update a library document whose content was saved.
    /// </summary>
    public class UpdateDocumentPackageEventArgs : EventArgs
    {
        public UpdateDocumentPackageEventArgs(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            LibraryDocument = libraryDocument;
            DocumentPackage = documentPackage;
        }

        public LibraryDocument LibraryDocument { get; private set; }

        public DocumentPackage DocumentPackage { get; private set; }
    }
}
