/*
 * Declares the contract a provider fulfils to manage LibraryDocument entries in a Library: import
 * or replace from an OpenSaveEntry, delete, move, rename, copy, export and save. Changing
 * operations report success as a bool or return the resulting LibraryDocument. They also take a
 * saveLibrary flag, and move and rename take an unlockDocument flag, both chosen by the caller.
 */
using System.IO;
using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    public interface IDocumentLibraryUtilProvider
    {
        LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry);

        /// <summary>
        /// The out document is typed object, like the document parameter of SaveLibraryDocument.
        /// </summary>
        LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry, out object document);

        LibraryDocument ImportDocument(Library library, LibraryFolder parentFolder, FileInfo fileInfo, bool saveLibrary, out object document);

        bool DeleteDocument(Library library, LibraryDocument libraryDocument, bool saveLibrary);

        bool MoveDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, bool saveLibrary, bool unlockDocument);

        bool RenameDocument(Library library, LibraryDocument libraryDocument, string newName, bool saveLibrary, bool unlockDocument);

        /// <summary>
        /// Both a destination folder and a new name are passed in one call.
        /// </summary>
        bool MoveAndRenameDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary, bool unlockDocument);

        LibraryDocument CopyDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary);

        OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, string rootFolder);

        OpenSaveEntry GetOpenSaveEntry(LibraryDocument libraryDocument);

        void SaveLibraryDocument(LibraryDocument libraryDocument, object document);
    }
}
