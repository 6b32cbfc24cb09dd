/*
 * Routes library document operations to a provider chosen by DocumentPackageType and answers
 * library lookup events raised elsewhere. A static map links each package type to a provider
 * class. Each operation creates a new instance of the mapped class, or uses
 * DocumentLibraryUtil.Instance when the type has no entry, and forwards its arguments. The event
 * handlers record Adapter.Instance.UseServer on the event args, find a document or folder by id or
 * library path, and write back an OpenSaveEntry, a directory listing or a local path. Register a
 * provider before any operation on its type, because calls made earlier go to the default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    public class DocumentLibraryUtilProvider
    {
        /// <summary>
        /// Created on first access through the Providers getter, so callers of that property never
        /// get null.
        /// </summary>
        private static Dictionary<DocumentPackageType, Type> _providers = null;
        private static Dictionary<DocumentPackageType, Type> Providers
        {
            get
            {
                if (_providers == null)
                {
                    _providers = new Dictionary<DocumentPackageType, Type>();
                }

                return _providers;
            }
        }

        /// <summary>
        /// A null provider is ignored, and so is a second registration for a type already present.
        /// The first class registered for a type stays in use. The class needs a public
        /// parameterless constructor, because GetProvider creates it with Activator.CreateInstance.
        /// </summary>
        public static void AddProvider(DocumentPackageType type, Type provider)
        {
            if (provider != null && !Providers.ContainsKey(type))
            {
                Providers[type] = provider;
            }
        }

        #region Public Methods
        /// <summary>
        /// The caller supplies the package type here, because no library document exists yet to
        /// read it from.
        /// </summary>
        public static LibraryDocument ImportOrReplaceDocument(DocumentPackageType type, OpenSaveEntry saveEntry)
        {
            return GetProvider(type).ImportOrReplaceDocument(saveEntry);
        }

        public static LibraryDocument ImportOrReplaceDocument(DocumentPackageType type, OpenSaveEntry saveEntry, out object document)
        {
            return GetProvider(type).ImportOrReplaceDocument(saveEntry, out document);
        }

        public static LibraryDocument ImportDocument(DocumentPackageType type, Library library, LibraryFolder parentFolder, FileInfo fileInfo, bool saveLibrary, out object document)
        {
            return GetProvider(type).ImportDocument(library, parentFolder, fileInfo, saveLibrary, out document);
        }

        /// <summary>
        /// The provider is chosen by the document's own Type. A null document falls back to the
        /// Standard type, and the chosen provider still receives null.
        /// </summary>
        public static bool DeleteDocument(Library library, LibraryDocument libraryDocument, bool saveLibrary)
        {
            return GetProvider(GetDocumentType(libraryDocument)).DeleteDocument(library, libraryDocument, saveLibrary);
        }

        public static bool MoveDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, bool saveLibrary)
        {
            // The trailing true is always passed to the provider, so callers of this wrapper
            // cannot change it.
            return GetProvider(GetDocumentType(libraryDocument)).MoveDocument(library, libraryDocument, parentDestination, saveLibrary, true);
        }

        public static bool RenameDocument(Library library, LibraryDocument libraryDocument, string newName, bool saveLibrary)
        {
            return GetProvider(GetDocumentType(libraryDocument)).RenameDocument(library, libraryDocument, newName, saveLibrary, true);
        }

        public static bool MoveAndRenameDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary)
        {
            return GetProvider(GetDocumentType(libraryDocument)).MoveAndRenameDocument(library, libraryDocument, parentDestination, newName, saveLibrary, true);
        }

        /// <summary>
        /// The document is resolved from its library path first. If nothing is found, null is
        /// returned and no provider is called.
        /// </summary>
        public static OpenSaveEntry ExportDocumentToLocalFolder(string documentPath, string rootFolder)
        {
            LibraryDocument libDocument = DocumentLibraryUtil.GetLibraryDocument(documentPath);

            return (libDocument == null) ? null : GetProvider(libDocument.Type).ExportDocumentToLocalFolder(libDocument, rootFolder);
        }

        public static OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, string rootFolder)
        {
            return GetProvider(GetDocumentType(libraryDocument)).ExportDocumentToLocalFolder(libraryDocument, rootFolder);
        }

        public static OpenSaveEntry GetOpenSaveEntry(LibraryDocument libraryDocument)
        {
            return GetProvider(GetDocumentType(libraryDocument)).GetOpenSaveEntry(libraryDocument);
        }

        /// <summary>
        /// The lookup tries the Id first and then the library full name. OpenSaveEntry is assigned
        /// only when a document is found, so on a miss it keeps whatever value the sender set.
        /// </summary>
        public static void GetLibraryDocument(object sender, GetLibraryDocumentEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                LibraryDocument libDocument = GetLibraryDocument(e.Id, e.LibraryFullName);

                if (libDocument != null)
                {
                    e.OpenSaveEntry = new OpenSaveEntry(null, new LibraryFileInfo(libDocument));
                }
            }
        }

        public static void GetLibraryFolder(object sender, GetLibraryFolderEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                LibraryFolder libFolder = GetLibraryFolder(e.LibraryFullName);

                if (libFolder != null)
                {
                    e.OpenSaveEntry = new OpenSaveEntry(null, new LibraryFileInfo(libFolder, null));
                }
            }
        }

        /// <summary>
        /// A new listing is created only when the folder resolves. It is filled using the event's
        /// recursion, pattern and regex options.
        /// </summary>
        public static void ListLibraryFolder(object sender, ListLibraryFolderEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                LibraryFolder libFolder = GetLibraryFolder(e.Directory);

                if (libFolder != null)
                {
                    e.DirectoryListing = new DirectoryListingVariableListResult();

                    libFolder.ListLibraryFolder(e.Recursive, e.FilenamePattern, e.UseRegex).ForEach(p => e.DirectoryListing.AddEntry(p));
                }
            }
        }

        /// <summary>
        /// Re-reads the document the entry already points at, so the entry picks up current library
        /// data. When LibraryName is empty, an empty full name is passed, so the path fallback in
        /// GetLibraryDocument is skipped and only the Id is used.
        /// </summary>
        public static void UpdateLibraryInfo(object sender, UpdateLibraryInfoEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                OpenSaveEntry openSaveEntry = e.OpenSaveEntry;

                if (openSaveEntry != null && openSaveEntry.UseLibrary && openSaveEntry.LibraryFile.LibraryDocument != null)
                {
                    string libraryFullName = !string.IsNullOrEmpty(openSaveEntry.LibraryName) ? openSaveEntry.LibraryFullName : string.Empty;

                    LibraryDocument libDocument = GetLibraryDocument(openSaveEntry.LibraryFile.LibraryDocument.Id, libraryFullName);

                    if (libDocument != null)
                    {
                        openSaveEntry.SetLibraryFile(libDocument);
                    }
                }
            }
        }

        /// <summary>
        /// The document is exported into the shared temp path, and the entry's local file is
        /// pointed at that copy. If the export yields null, the entry is left unchanged.
        /// </summary>
        public static void DownloadLibraryDocument(object sender, DownloadLibraryDocumentEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                OpenSaveEntry openSaveEntry = e.OpenSaveEntry;

                if (openSaveEntry != null && !string.IsNullOrEmpty(openSaveEntry.LibraryFullName))
                {
                    OpenSaveEntry exportedEntry = ExportDocumentToLocalFolder(openSaveEntry.LibraryFullName, Shared.Util.LibraryUtil.TempPath);

                    if (exportedEntry != null)
                    {
                        openSaveEntry.SetLocalFile(exportedEntry.LocalFullName);
                    }
                }
            }
        }
        
        public static void SaveLibraryDocument(object sender, SaveLibraryDocumentEventArgs e)
        {
            if (e != null)
            {
                e.UseServer = Adapter.Instance.UseServer;

                GetProvider(GetDocumentType(e.LibraryDocument)).SaveLibraryDocument(e.LibraryDocument, e.Document);
            }
        }

        /// <summary>
        /// The lookup is by path only, with a null id. Unlike the other handlers, UseServer is set
        /// only after a library export succeeds. A plain file that exists on disk is used as-is. If
        /// neither case applies, LocalPath is left untouched.
        /// </summary>
        public static void FindDocument(object sender, FindDocumentEventArgs e)
        {
            if (e != null)
            {
                LibraryDocument libDocument = GetLibraryDocument(null, e.Path);

                if (libDocument != null)
                {
                    // The export uses the document's root name and name rather than e.Path, so the
                    // path form that the path-based export overload resolves is the one
                    // GetRootNameAndName builds.
                    OpenSaveEntry exportedEntry = ExportDocumentToLocalFolder(libDocument.GetRootNameAndName(), Shared.Util.LibraryUtil.TempPath);

                    if (exportedEntry != null)
                    {
                        e.LocalPath = exportedEntry.LocalFullName;
                        e.UseLibrary = true;
                        e.UseServer = Adapter.Instance.UseServer;
                    }
                }
                else if (File.Exists(e.Path))
                {
                    e.LocalPath = e.Path;
                }
            }
        }
        #endregion

        #region Helper Methods
        private static IDocumentLibraryUtilProvider GetProvider(DocumentPackageType type)
        {
            // A new provider object is made on every call, so providers keep no state between
            // operations. For example, if Standard has no entry in the map, every Standard call
            // goes to the shared DocumentLibraryUtil.Instance.
            return Providers.ContainsKey(type) ? Activator.CreateInstance(Providers[type]) as IDocumentLibraryUtilProvider : DocumentLibraryUtil.Instance;
        }

        private static DocumentPackageType GetDocumentType(LibraryDocument libraryDocument)
        {
            return (libraryDocument == null) ? DocumentPackageType.Standard : libraryDocument.Type;
        }

        /// <summary>
        /// An empty id skips the id lookup. For example, if id "a1" matches no document and
        /// libraryFullName is set, the path lookup decides the result. Null is returned only when
        /// both lookups miss or both inputs are empty.
        /// </summary>
        private static LibraryDocument GetLibraryDocument(string id, string libraryFullName)
        {
            LibraryDocument libDocument = null;

            if (!string.IsNullOrEmpty(id))
            {
                libDocument = DocumentLibraryUtil.GetLibraryDocumentById(id);
            }

            if (libDocument == null && !string.IsNullOrEmpty(libraryFullName))
            {
                libDocument = DocumentLibraryUtil.GetLibraryDocument(libraryFullName);
            }

            return libDocument;
        }

        /// <summary>
        /// An empty name returns null without touching the library. Otherwise the folder is
        /// searched in the library from ReuseOrGetLibrary, and the result is null if that library
        /// is null.
        /// </summary>
        private static LibraryFolder GetLibraryFolder(string libraryFullName)
        {
            LibraryFolder libFolder = null;

            if (!string.IsNullOrEmpty(libraryFullName))
            {
                Library library = DocumentLibraryUtil.ReuseOrGetLibrary();

                if (library != null)
                {
                    libFolder = library.GetFolder(libraryFullName, true);
                }
            }

            return libFolder;
        }
        #endregion
    }
}
