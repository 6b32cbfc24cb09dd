/*
 * Carries the library document whose specification is to be updated; the document is set at
 * construction and has no public setter.
 */
using System;


namespace Almevan.Conformance.Shared.Presentation
{
    public class UpdateSpecificationEventArgs : EventArgs
    {
        public UpdateSpecificationEventArgs(global::Almevan.Shared.LibraryDocument libraryDocument)
        {
            LibraryDocument = libraryDocument;
        }

        public global::Almevan.Shared.LibraryDocument LibraryDocument { get; private set; }
    }
}
