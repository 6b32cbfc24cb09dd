/*
 * Wraps the server adapter's document-library operations and keeps the in-memory Library tree in
 * step with each server-side change. These operations cover import, replace, move, rename, copy,
 * delete, locking, versions and settings. Public methods check their arguments and return null or
 * false when one is missing, then call a wrapper that invokes Adapter.Instance and turns each
 * ServerAdapterException into a GenericException with a localized message. Document delete, move,
 * rename and save paths first go through TryLockDocument, then apply the server change, then
 * update the Library, and finally persist the whole Library through SaveLibrary. The class keeps
 * no state of its own beyond its singleton; everything else lives in Adapter.Instance and the
 * Library objects it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.ServerAdapter.Resources;

namespace Almevan.ServerAdapter
{
    /// <summary>
    /// The interface is met through the instance members, while most of the work sits in static
    /// members that callers can use without the singleton.
    /// </summary>
    public class DocumentLibraryUtil : IDocumentLibraryUtilProvider
    {
        /// <summary>
        /// Created eagerly when the type initializes; GetOpenSaveEntry and
        /// GetOpenSaveEntryFromFileName go through this object to reach the instance overload of
        /// ExportDocumentToLocalFolder.
        /// </summary>
        private static DocumentLibraryUtil _instance = new DocumentLibraryUtil();

        public static DocumentLibraryUtil Instance
        {
            get { return _instance; }
        }

        #region Importation Document Local -> DocumentLibrary

        /// <summary>
        /// Convenience overload for callers that do not need the package; the out value is
        /// discarded.
        /// </summary>
        public LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry)
        {
            object documentPackage = null;
            return ImportOrReplaceDocument(saveEntry, out documentPackage);
        }

        /// <summary>
        /// Chooses between replace and import by whether the target library folder already holds a
        /// document named saveEntry.LocalName. Returns null without touching the library when the
        /// entry is null, does not use the library, no library can be obtained, or no target folder
        /// is set. On both paths SetLibraryFile re-points the entry at the resulting
        /// LibraryDocument, so afterwards it refers to the stored document.
        /// </summary>
        public LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry, out object document)
        {
            // Cleared first so that every early return leaves the out value null.
            document = null;

            if(saveEntry == null || !saveEntry.UseLibrary)
                return null;

            // Obtained through ReuseOrGetLibrary, so server failures here arrive as
            // GenericException rather than as a null return.
            Library library = ReuseOrGetLibrary();
            if(library == null || saveEntry.LibraryFile.LibraryFolder == null)
                return null;

            LibraryDocument libraryDocument = null;

            // ReplaceDocument
            if(saveEntry.LibraryFile.LibraryFolder.ContainsDocument(saveEntry.LocalName))
            {
                // The existing entry is reused, so its id is kept. ReplaceDocument locks it,
                // uploads a package built from LocalFile, re-files it and saves the library;
                // document receives that package, or null if none could be built.
                libraryDocument = saveEntry.LibraryFile.LibraryFolder.GetDocumentByName(saveEntry.LocalName);
                document = ReplaceDocument(library, libraryDocument, saveEntry.LocalFile);
                saveEntry.SetLibraryFile(libraryDocument);
                return libraryDocument;
            }

            // ImportDocument
            libraryDocument = ImportDocument(library, saveEntry.LibraryFile.LibraryFolder, saveEntry.LocalFile, true, out document);
            saveEntry.SetLibraryFile(libraryDocument);
            return libraryDocument;
        }

        /// <summary>
        /// Builds a package from the local file, exposes it through the out parameter, then files
        /// it under a fresh id from library.GetNextId using the file's own name. Returns null when
        /// the library or file is missing or no package is produced; adapter failures surface as
        /// GenericException from ImportDocumentPackage.
        /// </summary>
        public LibraryDocument ImportDocument(Library library, LibraryFolder parentFolder, FileInfo fileInfo, bool saveLibrary, out object document)
        {
            document = null;
            if(library == null || fileInfo == null)
                return null;

            DocumentPackage newPackage = CreateDocumentPackage(library, fileInfo);
            if(newPackage == null)
                return null;

            // Assigned before filing, so the caller still receives the package when
            // AddDocumentPackageToFolder creates a document without adding it, which happens for a
            // null parentFolder.
            document = newPackage;
            return AddDocumentPackageToFolder(library, parentFolder, library.GetNextId(), fileInfo.Name, newPackage, saveLibrary);
        }

        #endregion

        #region Modification Document

        /// <summary>
        /// Locks first; a lock held by someone else throws GenericException from Lock rather than
        /// returning false. Returns false only for a missing library or document.
        /// </summary>
        public bool DeleteDocument(Library library, LibraryDocument libraryDocument, bool saveLibrary)
        {
            if(library == null || libraryDocument == null)
                return false;

            if(!TryLockDocument(libraryDocument))
                return false;

            // The server package is removed before the library entry, so a server error thrown
            // here leaves the library untouched.
            DeleteDocumentPackage(libraryDocument);
            // The second argument is true here, whereas SaveDocumentPackage passes false when it
            // only re-files an entry.
            library.RemoveDocumentById(libraryDocument.Id, true);
            if(saveLibrary)
                SaveLibrary(library);
            return true;
        }

        /// <summary>
        /// Unlike DeleteDocument, no lock is taken. The shortcut is removed on the server and then
        /// from the library, and true is returned whenever both arguments are present and no
        /// exception is thrown.
        /// </summary>
        public bool DeleteShortcut(Library library, LibraryDocument libraryDocument, bool saveLibrary)
        {
            if(library == null || libraryDocument == null)
                return false;

            DeleteShortcut(libraryDocument);
            library.RemoveDocumentById(libraryDocument.Id, true);
            if(saveLibrary)
                SaveLibrary(library);
            return true;
        }

        /// <summary>
        /// Passes the current name, so MoveAndRenameDocument only moves the document.
        /// </summary>
        public bool MoveDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, bool saveLibrary, bool unlockDocument)
        {
            return MoveAndRenameDocument(library, libraryDocument, parentDestination, libraryDocument.Name, saveLibrary, unlockDocument);
        }

        /// <summary>
        /// Passes the current parent folder as the destination, so MoveAndRenameDocument only
        /// renames the document.
        /// </summary>
        public bool RenameDocument(Library library, LibraryDocument libraryDocument, string newName, bool saveLibrary, bool unlockDocument)
        {
            return MoveAndRenameDocument(library, libraryDocument, libraryDocument.Parent, newName, saveLibrary, unlockDocument);
        }

        /// <summary>
        /// Checks arguments and name clashes before locking, moves on the server before touching
        /// the library, and saves last. Returns false on a missing argument, an empty name, a
        /// clash, or a refused lock; server errors throw GenericException instead.
        /// </summary>
        public bool MoveAndRenameDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary, bool unlockDocument)
        {
            if(library == null || libraryDocument == null || parentDestination == null || String.IsNullOrEmpty(newName))
                return false;

            // A name that already exists in the destination stops the operation before any lock or
            // server call.
            if(parentDestination.ContainsDocument(newName))
                return false;

            // The lock taken here stays held afterwards unless unlockDocument is true, so a caller
            // can keep working on the document under the same lock.
            if(!TryLockDocument(libraryDocument))
                return false;

            // Type is re-derived only when the extension changes. For example, renaming
            // "notes.txt" to "notes.md" recomputes Type from "notes.md", while renaming
            // "notes.txt" to "draft.txt" keeps it.
            if(FileUtil.GetExtension(newName, false) != libraryDocument.Extension)
                libraryDocument.Type = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(newName);

            // One server call receives both the destination's root-and-name path and the new name,
            // which covers a move, a rename, or both.
            MoveDocument(libraryDocument, parentDestination, newName);

            // The library tree is rearranged only when the parent changes, and ResetOldName runs
            // only in this branch; a pure rename makes no library-side change here.
            if(libraryDocument.Parent != parentDestination)
            {
                // The old parent is read from the document itself, before the library re-files it
                // under the destination.
                library.MoveDocument(libraryDocument.Id, libraryDocument.Parent, parentDestination);
                libraryDocument.ResetOldName();
            }

            // UnlockDocument releases the lock only when the current user owns it, or, without a
            // server, when the document is dirty.
            if(unlockDocument)
                UnlockDocument(libraryDocument);
            if(saveLibrary)
                SaveLibrary(library);
            return true;
        }

        /// <summary>
        /// Copies a document on the server and mirrors the copy in the library as a new saved entry
        /// whose metadata comes from the server. Returns null on missing arguments or an empty
        /// name.
        /// </summary>
        public LibraryDocument CopyDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary)
        {
            if(library == null || libraryDocument == null || parentDestination == null || String.IsNullOrEmpty(newName))
                return null;

            // Vérifie ou créé le parent de destination
            if(parentDestination != null)
            {
                // Looks the destination up in this library by its full root-and-name path. If it
                // is not found, a folder of the same name is created under the root found by
                // RootName, so the copy is filed in a folder object held by this library.
                LibraryFolder verifiedParentFolder = library.GetFolder(parentDestination.GetRootNameAndName(), true);
                if(verifiedParentFolder == null)
                {
                    // CreateFolder also creates the folder on the server and saves the library
                    // before the copy itself is made.
                    LibraryFolder root = library.GetFolder(parentDestination.RootName, true);
                    verifiedParentFolder = CreateFolder(library, root, parentDestination.Name);
                }
                parentDestination = verifiedParentFolder;
            }

            if(parentDestination != null)
            {
                if(String.IsNullOrEmpty(newName))
                    newName = ResourceUtil.GetResource(Resource.ResourceManager, "namNewDocumentName");
                // GetUnusedName adjusts the requested name to avoid a clash in the destination.
                // The name kept locally is the one the server returns.
                newName = parentDestination.GetUnusedName(newName);

                // The id is reserved locally and passed to the server, so both sides use the same
                // id for the copy.
                string newId = library.GetNextId();

                // Fait une copie du document original sur le serveur
                var serverLibraryDocument = CopyDocument(libraryDocument, parentDestination, newName, newId);

                // Recréé un élément de la librairie avec l'élément retourné par le serveur
                LibraryDocument newLibraryDocument = new LibraryDocument(newId, serverLibraryDocument.Name, libraryDocument.Type, parentDestination, false);
                // Creator, dates, version and size are copied from the server's copy; Type is
                // taken from the source document.
                newLibraryDocument.Creator = serverLibraryDocument.Creator;
                newLibraryDocument.CreationDate = serverLibraryDocument.CreationDate;
                newLibraryDocument.LastContributor = serverLibraryDocument.LastContributor;
                newLibraryDocument.LastModifiedDate = serverLibraryDocument.LastModifiedDate;
                newLibraryDocument.Version = serverLibraryDocument.Version;
                newLibraryDocument.Size = serverLibraryDocument.Size;

                // Ajoute à la librairie local
                newLibraryDocument.SetIsSaved();
                // The entry was marked saved just before this, so TryLockDocument will lock it on
                // its next edit, since unsaved entries skip locking.
                library.AddDocumentToFolder(newLibraryDocument, parentDestination);
                if(saveLibrary)
                    SaveLibrary(library);

                return newLibraryDocument;
            }
            return null;
        }

        /// <summary>
        /// Passing a null package makes the static overload fetch it from the server. Returns null
        /// for a missing document or an empty folder.
        /// </summary>
        public OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, string rootFolder)
        {
            if(libraryDocument == null || String.IsNullOrEmpty(rootFolder))
                return null;

            return ExportDocumentToLocalFolder(libraryDocument, null, rootFolder);
        }

        /// <summary>
        /// With a server, the package is downloaded into LibraryUtil.TempPath. Without one, the
        /// entry points directly at the document's path under the local library directory, joined
        /// with Path.Combine, and nothing is copied. A null document yields null.
        /// </summary>
        public OpenSaveEntry GetOpenSaveEntry(LibraryDocument libraryDocument)
        {
            OpenSaveEntry saveEntry = null;
            if(libraryDocument != null)
            {
                if(Adapter.Instance.UseServer)
                    saveEntry = Instance.ExportDocumentToLocalFolder(libraryDocument, LibraryUtil.TempPath);
                else
                    saveEntry = new OpenSaveEntry(new FileInfo(Path.Combine(Adapter.Instance.LocalLibraryDirectoryPath, libraryDocument.GetRootNameAndName())), new LibraryFileInfo(libraryDocument));
            }
            return saveEntry;
        }

        /// <summary>
        /// Saves only when the object is a DocumentPackage; anything else, including null, is
        /// ignored. This path takes no lock and neither re-files the document nor saves the
        /// library.
        /// </summary>
        public void SaveLibraryDocument(LibraryDocument libraryDocument, object document)
        {
            if(libraryDocument != null && document is DocumentPackage)
            {
                DocumentPackage documentPackage = document as DocumentPackage;
                SaveDocumentPackage(libraryDocument, documentPackage);
            }
        }

        #endregion

        #region Modification Folder

        /// <summary>
        /// The folder's new name must already be set while its old name is still recorded, because
        /// the server rename goes from GetOldRootNameAndName to GetRootNameAndName. Old names are
        /// reset, and the library saved, only when the server reports success.
        /// </summary>
        public static bool RenameFolder(Library library, LibraryFolder libraryFolder, bool saveLibrary)
        {
            if(library == null || libraryFolder == null)
                return false;

            // A false result from the adapter is returned as-is, with nothing reset or saved.
            bool success = RenameFolder(libraryFolder);
            if(success)
            {
                libraryFolder.ResetAllRootOldName();
                if(saveLibrary)
                    SaveLibrary(library);
            }
            return success;
        }

        /// <summary>
        /// Moves on the server first. The library tree is rearranged, followed by ResetOldName,
        /// only when the folder's Parent is not already the destination. Returns true unless the
        /// library or folder is missing; server errors throw.
        /// </summary>
        public static bool MoveFolder(Library library, LibraryFolder libraryFolder, LibraryFolder parentDestination, bool saveLibrary)
        {
            if(library == null || libraryFolder == null)
                return false;

            // A null destination reaches the private MoveFolder, which then targets the top level
            // by the bare folder name.
            MoveFolder(libraryFolder, parentDestination);

            if(libraryFolder.Parent != parentDestination)
            {
                library.MoveFolder(libraryFolder, parentDestination);
                libraryFolder.ResetOldName();
            }

            if(saveLibrary)
                SaveLibrary(library);
            return true;
        }

        /// <summary>
        /// The server returns the copied folder. It is then renamed locally, stamped with the
        /// current user, attached under the destination, and has its old names reset. Returns null
        /// on missing arguments, or when the server returns null, in which case nothing is attached
        /// or saved.
        /// </summary>
        public static LibraryFolder CopyFolder(Library library, LibraryFolder libraryFolder, LibraryFolder parentDestination, string newName, bool saveLibrary)
        {
            if(library == null || libraryFolder == null || parentDestination == null || String.IsNullOrEmpty(newName))
                return null;

            LibraryFolder newLibraryFolder = CopyFolder(libraryFolder, parentDestination, newName);
            if(newLibraryFolder != null)
            {
                // newName is applied to the returned folder even though the server copy was
                // already made under that name.
                newLibraryFolder.Name = newName;
                // Both user arguments are the current user id, and both flags are false, for the
                // whole copied folder.
                newLibraryFolder.SetAllProperties(Adapter.Instance.CurrentUserId, Adapter.Instance.CurrentUserId, false, false);
                if(parentDestination != null)
                {
                    parentDestination.LibraryFolders.Add(newLibraryFolder);
                    newLibraryFolder.Parent = parentDestination;
                }
                else
                {
                    library.LibraryFolders.Add(newLibraryFolder);
                    newLibraryFolder.Parent = null;
                }
                newLibraryFolder.ResetAllRootOldName();
                if(saveLibrary)
                    SaveLibrary(library);
            }
            return newLibraryFolder;
        }

        /// <summary>
        /// Deletes the folder on the server by its root-and-name path; no library-side removal
        /// happens here, only the optional save.
        /// </summary>
        public static void DeleteFolder(Library library, LibraryFolder libraryFolder, bool saveLibrary)
        {
            if(library == null || libraryFolder == null)
                return;

            DeleteFolder(libraryFolder);
            if(saveLibrary)
                SaveLibrary(library);
        }

        #endregion

        #region DocumentPackage

        /// <summary>
        /// The library argument is only checked for null; the package itself is produced by the
        /// adapter from the file's full path.
        /// </summary>
        public static DocumentPackage CreateDocumentPackage(Library library, FileInfo fileInfo)
        {
            if(library == null || fileInfo == null)
                return null;
            return ImportDocumentPackage(fileInfo);
        }

        #endregion

        /// <summary>
        /// Resolves an id against the library returned by ReuseOrGetLibrary. Returns null for an
        /// empty id or when no library is available.
        /// </summary>
        public static LibraryDocument GetLibraryDocumentById(string id)
        {
            if(String.IsNullOrEmpty(id))
                return null;

            Library library = ReuseOrGetLibrary();
            if(library == null)
                return null;
            return library.GetDocumentById(id);
        }

        /// <summary>
        /// Splits documentPath into a parent path and a name, then looks both up together. Both
        /// parts must be non-empty, so a path that yields no parent part returns null.
        /// </summary>
        public static LibraryDocument GetLibraryDocument(string documentPath)
        {
            if(String.IsNullOrEmpty(documentPath))
                return null;

            string parentPath;
            string documentName;
            LibraryUtil.GetParentPathAndName(documentPath, out parentPath, out documentName);

            Library library = ReuseOrGetLibrary();
            if(library == null || String.IsNullOrEmpty(parentPath) || String.IsNullOrEmpty(documentName))
                return null;
            return library.GetDocumentByRootNameAndName(parentPath, documentName);
        }

        /// <summary>
        /// Builds a package from the file and saves it through the locking overload, which also
        /// re-files the document and saves the library. Returns the package, or null on missing
        /// arguments or when no package is produced.
        /// </summary>
        public static DocumentPackage ReplaceDocument(Library library, LibraryDocument libraryDocument, FileInfo fileInfo)
        {
            if(library == null || libraryDocument == null || fileInfo == null)
                return null;

            DocumentPackage newPackage = CreateDocumentPackage(library, fileInfo);
            if(newPackage == null)
                return null;

            // The boolean result is not read; lock and save failures arrive as GenericException.
            SaveDocumentPackage(library, libraryDocument, newPackage);
            return newPackage;
        }

        /// <summary>
        /// After the server move, the document is re-filed under the destination's parent, renamed
        /// to the destination's name, and its old name is cleared. The library is saved here only
        /// in local mode.
        /// </summary>
        public static void MoveShortcut(Library library, LibraryDocument sourceLibraryDocument, LibraryDocument destinationLibraryDocument)
        {
            if(library == null || sourceLibraryDocument == null || destinationLibraryDocument == null)
                return;

            MoveShortcut(sourceLibraryDocument, destinationLibraryDocument);
            library.MoveDocument(sourceLibraryDocument.Id, sourceLibraryDocument.Parent, destinationLibraryDocument.Parent);

            // Looked up by id after the move; the name and old-name changes are applied to the
            // object the library returns for that id.
            var libraryFromCache = library.GetDocumentById(sourceLibraryDocument.Id);
            libraryFromCache.Name = destinationLibraryDocument.Name;
            libraryFromCache.ResetOldName();

            if(!Adapter.Instance.UseServer)
                SaveLibrary(library);
        }

        /// <summary>
        /// Files a package as a new LibraryDocument. The parent is resolved as in CopyDocument:
        /// found by its full path, or recreated under its root. When parentFolder is null, the
        /// document object is still created and returned, but its package is not saved and it is
        /// not added to the library.
        /// </summary>
        public static LibraryDocument AddDocumentPackageToFolder(Library library, LibraryFolder parentFolder, string id, string name, DocumentPackage documentPackage, bool saveLibrary)
        {
            if(library == null || documentPackage == null)
                return null;

            if(parentFolder != null)
            {
                LibraryFolder verifiedParentFolder = library.GetFolder(parentFolder.GetRootNameAndName(), true);
                if(verifiedParentFolder == null)
                {
                    LibraryFolder root = library.GetFolder(parentFolder.RootName, true);
                    verifiedParentFolder = CreateFolder(library, root, parentFolder.Name);
                }
                parentFolder = verifiedParentFolder;
            }

            // Type is derived from the requested name before any clash adjustment below; a null
            // name reaches GetDocumentPackageTypeFromName unchanged.
            LibraryDocument newLibraryDocument = new LibraryDocument(id, name, DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(name), parentFolder, false);
            if(parentFolder != null)
            {
                // An empty name becomes the localized default name, and GetUnusedName then makes
                // it distinct within the folder.
                if(String.IsNullOrEmpty(name))
                    name = ResourceUtil.GetResource(Resource.ResourceManager, "namNewDocumentName");
                name = parentFolder.GetUnusedName(name);
                newLibraryDocument.Name = name;
                // The package is saved without taking a lock, and before the document joins the
                // folder.
                SaveDocumentPackage(newLibraryDocument, documentPackage);
                library.AddDocumentToFolder(newLibraryDocument, parentFolder);
            }

            if(saveLibrary)
                SaveLibrary(library);

            return newLibraryDocument;
        }

        /// <summary>
        /// Uses the supplied package, or fetches one from the server, and returns null if neither
        /// is available. The local path is rootFolder and the document's root-and-name path
        /// concatenated as-is, so any separator between them must already be part of one of the two
        /// strings; for example, "temp" and "Docs" give "tempDocs".
        /// </summary>
        public static OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, DocumentPackage documentPackage, string rootFolder)
        {
            if(libraryDocument == null)
                return null;

            if(documentPackage == null)
            {
                documentPackage = GetDocumentPackage(libraryDocument);
                if(documentPackage == null)
                    return null;
            }

            return new OpenSaveEntry(ExportDocumentToLocalFolder(documentPackage, String.Format(@"{0}{1}", rootFolder, libraryDocument.GetRootNameAndName())), new LibraryFileInfo(libraryDocument));
        }

        /// <summary>
        /// Writes the package stream to a file and returns a FileInfo for the path actually
        /// written. That path comes from FileUtil.GetUnusedFileName and can differ from
        /// localFullName. A null package returns null before anything is touched.
        /// </summary>
        public static FileInfo ExportDocumentToLocalFolder(DocumentPackage documentPackage, string localFullName)
        {
            if(documentPackage == null)
                return null;

            // FileReaderProvider.ClearReaders runs before the target name is chosen and the file
            // is written.
            FileReaderProvider.ClearReaders();

            localFullName = FileUtil.GetUnusedFileName(localFullName);
            StreamUtil.SaveToFile(localFullName, documentPackage.Stream);
            return new FileInfo(localFullName);
        }

        /// <summary>
        /// Overload for callers that do not need to know whether the element was reported out of
        /// date.
        /// </summary>
        public static bool TryLockDocument(LibraryDocument libraryDocument)
        {
            bool elementOutOfDate = false;
            return TryLockDocument(ref libraryDocument, ref elementOutOfDate);
        }

        /// <summary>
        /// Returns false only for null; every other case returns true, and lock failures throw
        /// GenericException from Lock. elementOutOfDate becomes true if any lock attempt was
        /// answered with an out-of-date reply.
        /// </summary>
        public static bool TryLockDocument(ref LibraryDocument libraryDocument, ref bool elementOutOfDate)
        {
            if(libraryDocument == null)
                return false;

            // Only documents that are saved and not already locked by the current user are locked.
            // Unsaved documents, and documents the user already holds, are accepted without a
            // call.
            if(libraryDocument.IsSaved && !LibraryDocumentUtil.IsLockedByMe(libraryDocument))
                Lock(libraryDocument, 0, ref elementOutOfDate);
            return true;
        }

        public static bool UnlockDocument(LibraryDocument libraryDocument)
        {
            // The single document is wrapped in a list, and the filter in UnlockDocuments drops it
            // when it is null or not eligible.
            return UnlockDocuments(new List<LibraryDocument>() { libraryDocument });
        }

        public static bool UnlockDocuments(List<LibraryDocument> libraryDocuments)
        {
            if(libraryDocuments == null)
                return false;

            // Keeps documents locked by the current user, or, without a server, documents marked
            // dirty; this matches how Lock records a lock in each mode.
            libraryDocuments = libraryDocuments.Where(entry => entry != null && (entry.LockOwner == Adapter.Instance.CurrentUserId || (!Adapter.Instance.UseServer && entry.IsDirty))).ToList();
            // Reached even when the filter removes everything, in which case ReleaseLock receives
            // an empty list; the method still returns true.
            ReleaseLock(libraryDocuments);
            return true;
        }

        /// <summary>
        /// Saves a shortcut on the server. Server errors become GenericException messages that name
        /// the document. The wrappers below that switch on ErrorType follow the same mapping:
        /// unreachable, expired session, unauthorized, and a default that includes
        /// exception.Message.
        /// </summary>
        public static void SaveShortcut(LibraryDocument libraryDocument)
        {
            try
            {
                Adapter.Instance.SaveShortcut(libraryDocument);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        // The session-expired message is formatted with the current user id rather
                        // than with the document name.
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSaveShortcut_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSaveShortcut_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// Moves a shortcut on the server; the error messages name the source document.
        /// </summary>
        public static void MoveShortcut(LibraryDocument sourceLibraryDocument, LibraryDocument destinationLibraryDocument)
        {
            try
            {
                Adapter.Instance.MoveShortcut(sourceLibraryDocument, destinationLibraryDocument);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveShortcut_ServerAdapterException_Unauthorized"), sourceLibraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveShortcut_ServerAdapterException_OtherError"), sourceLibraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// Returns the adapter's result for the deletion; errors are mapped as in SaveShortcut.
        /// </summary>
        public static bool DeleteShortcut(LibraryDocument libraryDocument)
        {
            try
            {
                return Adapter.Instance.DeleteShortcut(libraryDocument);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteShortcut_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteShortcut_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// Creates the folder on the server at its full path, marks it saved, and attaches it under
        /// the parent, or at the library's top level when the parent is null. It then saves the
        /// library unconditionally, even when called from a larger operation that saves again
        /// later.
        /// </summary>
        public static LibraryFolder CreateFolder(Library library, LibraryFolder parentFolder, string newFolderName)
        {
            LibraryFolder newLibraryFolder = new LibraryFolder(newFolderName, parentFolder);
            // The parent is passed to the constructor, so the full path sent to the server already
            // includes the parent's path.
            CreateFolder(newLibraryFolder);

            newLibraryFolder.SetIsSaved();
            if(parentFolder != null)
                parentFolder.LibraryFolders.Add(newLibraryFolder);
            else
                library.LibraryFolders.Add(newLibraryFolder);
            SaveLibrary(library);
            return newLibraryFolder;
        }

        /// <summary>
        /// Overload without a commit entry.
        /// </summary>
        public static bool SaveDocumentPackage(Library library, LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            return SaveDocumentPackage(library, libraryDocument, documentPackage, null);
        }

        /// <summary>
        /// Locks, uploads, re-files the document under the folder the library finds by its parent's
        /// Name, unlocks and saves the library. Returns false for a missing document or package, or
        /// when the lock step refuses; library must not be null.
        /// </summary>
        public static bool SaveDocumentPackage(Library library, LibraryDocument libraryDocument, DocumentPackage documentPackage, ServerCommitEntry serverCommitEntry)
        {
            if(libraryDocument == null || documentPackage == null)
                return false;

            if(!TryLockDocument(libraryDocument))
                return false;

            SaveDocumentPackage(libraryDocument, documentPackage, serverCommitEntry);

            // The lookup uses the parent's bare Name. When nothing is found, the document is left
            // where it is in the library.
            LibraryFolder verifiedParentFolder = library.GetFolder(libraryDocument.Parent.Name, true);
            if(verifiedParentFolder != null)
            {
                // The entry is removed with false as the second argument and added again, so the
                // library entry for this id sits under the folder just found.
                library.RemoveDocumentById(libraryDocument.Id, false);
                library.AddDocumentToFolder(libraryDocument, verifiedParentFolder);
            }
            // The lock taken at the start is released here, but only if the ownership or dirty
            // rule in UnlockDocuments keeps the document.
            UnlockDocument(libraryDocument);
            SaveLibrary(library);
            return true;
        }

        /// <summary>
        /// Persists the whole library through the adapter. Any ServerAdapterException becomes a
        /// GenericException that includes the server message, without per-type cases.
        /// </summary>
        public static void SaveLibrary(Library library)
        {
            try
            {
                Adapter.Instance.SaveLibrary(library);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSaveLibrary_ServerAdapterException"), exception.Message);
                throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
            }
        }

        /// <summary>
        /// Downloads the package for a document; a null document returns null without a call.
        /// PackageException and ServerAdapterException are both converted, and ElementNotFound gets
        /// its own message here.
        /// </summary>
        public static DocumentPackage GetDocumentPackage(LibraryDocument libraryDocument)
        {
            DocumentPackage documentPackage = null;
            if(libraryDocument != null)
            {
                // The name used in messages prefers OldName, so a pending rename shows the
                // previous name in errors; it is not used for the request itself.
                string documentName = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;
                try
                {
                    documentPackage = Adapter.Instance.GetDocumentPackage<DocumentPackage>(libraryDocument);
                }
                catch(PackageException packageException)
                {
                    string exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentPackage_PackageException"), documentName, packageException.Message);
                    throw new GenericException(GetErrorTitle(), exceptionMessage, packageException);
                }
                catch(ServerAdapterException exception)
                {
                    string exceptionMessage;
                    switch(exception.ErrorType)
                    {
                        case ServerExceptionType.ServerUnreachable:
                            exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                            throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                        case ServerExceptionType.SessionExpired:
                            exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                            throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                        case ServerExceptionType.Unauthorized:
                            exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentPackage_ServerAdapterException_Unauthorized"), documentName);
                            throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                        case ServerExceptionType.ElementNotFound:
                            exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentPackage_ServerAdapterException_ElementNotFound"), documentName);
                            throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                        default:
                            exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentPackage_ServerAdapterException_OtherError"), documentName, exception.Message);
                            throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                    }
                }
            }
            return documentPackage;
        }

        /// <summary>
        /// Defaults to falling back on a file on disk when the path is not a library document.
        /// </summary>
        public static OpenSaveEntry GetOpenSaveEntryFromFileName(string fileName)
        {
            return GetOpenSaveEntryFromFileName(fileName, true);
        }

        /// <summary>
        /// Tries the path as a library document first and exports it into LibraryUtil.TempPath.
        /// Otherwise, when allowed and the file exists, it opens the file directly. Returns null
        /// when neither applies.
        /// </summary>
        public static OpenSaveEntry GetOpenSaveEntryFromFileName(string fileName, bool tryLoadLocalFile)
        {
            OpenSaveEntry openSaveEntry = null;
            // GetLibraryDocument splits the path and looks it up in the current library; it
            // returns null for empty input or for a path with no parent part.
            var libraryDocument = GetLibraryDocument(fileName);
            if(libraryDocument != null)
                openSaveEntry = Instance.ExportDocumentToLocalFolder(libraryDocument, LibraryUtil.TempPath);
            else if(tryLoadLocalFile && File.Exists(fileName))
                openSaveEntry = new OpenSaveEntry(fileName);
            return openSaveEntry;
        }

        /// <summary>
        /// Fetches an older version's package and builds a detached LibraryDocument for it, with a
        /// random GUID id and no parent, not added to any library. Returns null, and a null out
        /// package, when no package comes back.
        /// </summary>
        public static LibraryDocument GetSpecificDocumentVersion(DocumentVersion documentVersion, out DocumentPackage documentPackage)
        {
            LibraryDocument libraryDocument = null;
            documentPackage = GetSpecificDocumentPackageVersion(documentVersion);
            if(documentPackage != null)
            {
                FileInfo fileInformation = new System.IO.FileInfo(documentVersion.Path);
                // Replace removes the extension text from the name; for example, "report.docx"
                // with ".docx" becomes "report".
                string fileName = fileInformation.Name.Replace(fileInformation.Extension, string.Empty);
                // The localized pattern receives the base name, the version and the extension, in
                // that order; for "report.docx" these are "report", the version value and ".docx".
                string name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewDocumentPackageFromVersion"), fileName, documentVersion.Version, fileInformation.Extension);
                libraryDocument = new LibraryDocument(RandomUtil.GetGUID(), name, DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(name), null, false);
            }
            return libraryDocument;
        }

        #region --- Private Methods ---

        /// <summary>
        /// Saves a package with no commit entry, no lock, no re-filing and no library save.
        /// </summary>
        public static void SaveDocumentPackage(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            SaveDocumentPackage(libraryDocument, documentPackage, null);
        }

        /// <summary>
        /// Localized title shared by every GenericException thrown here.
        /// </summary>
        private static string GetErrorTitle()
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "ttlError");
        }

        /// <summary>
        /// Any ServerAdapterException becomes a single message naming the file, whatever its
        /// ErrorType.
        /// </summary>
        private static DocumentPackage ImportDocumentPackage(FileInfo fileInfo)
        {
            try
            {
                return Adapter.Instance.ImportDocumentPackage(fileInfo.FullName);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblImportDocumentPackage_ServerAdapterException"), fileInfo.Name);
                throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
            }
        }

        /// <summary>
        /// The overload that calls the adapter; serverCommitEntry is passed through as given, and
        /// may be null.
        /// </summary>
        private static void SaveDocumentPackage(LibraryDocument libraryDocument, DocumentPackage documentPackage, ServerCommitEntry serverCommitEntry)
        {
            try
            {
                Adapter.Instance.SaveDocumentPackage(libraryDocument, documentPackage, serverCommitEntry);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSaveDocumentPackage_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSaveDocumentPackage_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        private static void DeleteDocumentPackage(LibraryDocument libraryDocument)
        {
            try
            {
                // The adapter receives true as its second argument; errors name the document.
                Adapter.Instance.DeleteDocumentPackage(libraryDocument, true);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteDocumentPackage_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteDocumentPackage_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// Renames on the server from the folder's old full path to its current one, and returns
        /// the adapter's result.
        /// </summary>
        private static bool RenameFolder(LibraryFolder libraryFolder)
        {
            try
            {
                return Adapter.Instance.RenameFolder(libraryFolder.GetOldRootNameAndName(), libraryFolder.GetRootNameAndName());
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblRenameFolder_ServerAdapterException_Unauthorized"), libraryFolder.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblRenameFolder_ServerAdapterException_OtherError"), libraryFolder.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// A move is performed as a server rename. The target is the destination's full path plus
        /// "/" and the folder name, or just the folder name for a null destination; for example,
        /// folder "B" moved into "A" targets "A/B". The adapter's result is not used.
        /// </summary>
        private static void MoveFolder(LibraryFolder libraryFolder, LibraryFolder parentDestination)
        {
            try
            {
                Adapter.Instance.RenameFolder(libraryFolder.GetRootNameAndName(), parentDestination != null ? String.Format(@"{0}/{1}", parentDestination.GetRootNameAndName(), libraryFolder.Name) : libraryFolder.Name);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveFolder_ServerAdapterException_Unauthorized"), libraryFolder.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveFolder_ServerAdapterException_OtherError"), libraryFolder.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        private static LibraryFolder CopyFolder(LibraryFolder libraryFolder, LibraryFolder parentDestination, string newName)
        {
            try
            {
                // Same path rule as MoveFolder, but using newName; for example, copying into "A"
                // as "C" targets "A/C". A null destination gives just "C".
                string newPathAndName = parentDestination != null ? String.Format(@"{0}/{1}", parentDestination.GetRootNameAndName(), newName) : newName;
                return Adapter.Instance.CopyFolder(libraryFolder.GetRootNameAndName(), newPathAndName);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCopyFolder_ServerAdapterException_Unauthorized"), libraryFolder.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCopyFolder_ServerAdapterException_OtherError"), libraryFolder.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        private static void DeleteFolder(LibraryFolder libraryFolder)
        {
            try
            {
                // Deletes only on the server, by full path.
                Adapter.Instance.DeleteFolder(libraryFolder.GetRootNameAndName());
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteFolder_ServerAdapterException_Unauthorized"), libraryFolder.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteFolder_ServerAdapterException_OtherError"), libraryFolder.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        private static void MoveDocument(LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName)
        {
            try
            {
                // parentDestination must not be null, because its path is read to build the call.
                Adapter.Instance.MoveDocument(libraryDocument, parentDestination.GetRootNameAndName(), newName);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveDocument_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMoveDocument_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        private static LibraryDocument CopyDocument(LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, string newId)
        {
            try
            {
                // The locally reserved newId is sent with the target path and name. The returned
                // document supplies the final name and metadata used by the public CopyDocument.
                return Adapter.Instance.CopyDocument(libraryDocument, parentDestination.GetRootNameAndName(), newName, newId);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCopyDocument_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCopyDocument_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// In server mode, takes the server lock and records the current user as LockOwner. In
        /// local mode, only IsDirty is set, and UnlockDocuments later treats that as the lock.
        /// recursiveCount counts retries after out-of-date replies.
        /// </summary>
        private static void Lock(LibraryDocument libraryDocument, int recursiveCount, ref bool elementOutOfDate)
        {
            try
            {
                if(Adapter.Instance.UseServer)
                {
                    Adapter.Instance.Lock(libraryDocument);
                    libraryDocument.LockOwner = Adapter.Instance.CurrentUserId;
                }
                // Set in both modes, and only after a server lock has succeeded.
                libraryDocument.IsDirty = true;
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch (exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.ElementLockedError:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_ElementLockedError"), libraryDocument.Name, exception.ExceptionValue);
                        // Records the other holder from ExceptionValue, or an empty string when it
                        // is absent, and clears IsDirty before throwing, so the document shows the
                        // other user's lock.
                        libraryDocument.LockOwner = exception.ExceptionValue != null ? exception.ExceptionValue.ToString() : string.Empty;
                        libraryDocument.IsDirty = false;
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.ElementNotFound:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_ElementNotFound"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    // Out-of-date replies are retried. A DateTime in ExceptionValue replaces
                    // LastModifiedDate, the flag is set, and Lock is called again with a higher
                    // count. Counts run from 0 to 5, so the sixth out-of-date reply in a row
                    // throws a GenericException with no inner exception.
                    case ServerExceptionType.ElementOutOfDateError:
                        if(recursiveCount == 5)
                        {
                            string baseErrorMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_ElementOutOfDateError");
                            exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_OtherError"), libraryDocument.Name, baseErrorMessage);
                            throw new GenericException(GetErrorTitle(), exceptionMessage);
                        }
                        libraryDocument.LastModifiedDate = exception.ExceptionValue is DateTime ? (DateTime)exception.ExceptionValue : libraryDocument.LastModifiedDate;
                        elementOutOfDate = true;
                        // Any other error from the retry propagates out of the nested call, which
                        // ends this one as well.
                        Lock(libraryDocument, ++recursiveCount, ref elementOutOfDate);
                        break;

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblLock_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }

        /// <summary>
        /// The adapter releases all the given locks in one call. LockOwner and IsDirty are cleared
        /// only after that call succeeds, so a failure leaves them unchanged; every error becomes
        /// one generic message.
        /// </summary>
        private static void ReleaseLock(List<LibraryDocument> libraryDocuments)
        {
            try
            {
                Adapter.Instance.ReleaseLock(libraryDocuments);
                foreach(LibraryDocument libraryDocument in libraryDocuments)
                {
                    libraryDocument.LockOwner = string.Empty;
                    libraryDocument.IsDirty = false;
                }
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblReleaseLock_ServerAdapterException");
                throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
            }
        }

        private static void CreateFolder(LibraryFolder libraryFolder)
        {
            try
            {
                // Creates the folder on the server at its full path.
                Adapter.Instance.CreateFolder(libraryFolder.GetRootNameAndName());
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCreateFolder_ServerAdapterException_Unauthorized"), libraryFolder.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCreateFolder_ServerAdapterException_OtherError"), libraryFolder.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);
                }
            }
        }
        #endregion

        #region Document Versioning Methods
        /// <summary>
        /// Lists a document's versions from the server. In this wrapper and the other versioning,
        /// settings and library wrappers below, only the SessionExpired case attaches the server
        /// exception as the inner exception.
        /// </summary>
        public static List<DocumentVersion> GetDocumentVersions(LibraryDocument libraryDocument)
        {
            try
            {
                return Adapter.Instance.GetDocumentVersions(libraryDocument);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentVersions_ServerAdapterException_Unauthorized"), libraryDocument.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetDocumentVersions_ServerAdapterException_OtherError"), libraryDocument.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }

        /// <summary>
        /// A null version skips the call and returns null. Package errors and server errors both
        /// become messages naming the version, without an inner exception.
        /// </summary>
        public static DocumentPackage GetSpecificDocumentPackageVersion(DocumentVersion documentVersion)
        {
            DocumentPackage documentPackage = null;
            try
            {
                if(documentVersion != null)
                    documentPackage = Adapter.Instance.GetSpecificDocumentPackageVersion<DocumentPackage>(documentVersion);
            }
            catch(PackageException packageException)
            {
                string exceptionMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetSpecificDocumentPackageVersion_PackageException"), documentVersion.Name, packageException.Message);
                throw new GenericException(GetErrorTitle(), exceptionMessage);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetSpecificDocumentPackageVersion_ServerAdapterException_Unauthorized"), documentVersion.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetSpecificDocumentPackageVersion_ServerAdapterException_OtherError"), documentVersion.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
            return documentPackage;
        }

        /// <summary>
        /// Deletes one stored version on the server; errors name that version.
        /// </summary>
        public static void DeleteDocumentVersion(DocumentVersion documentVersion)
        {
            try
            {
                Adapter.Instance.DeleteDocumentVersion(documentVersion);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteDocumentVersion_ServerAdapterException_Unauthorized"), documentVersion.Name);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDeleteDocumentVersion_ServerAdapterException_OtherError"), documentVersion.Name, exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }
        #endregion

        #region Parameter Methods
        /// <summary>
        /// Reads library settings, passing specificFolder to the adapter unchanged. Errors are
        /// mapped without naming a document.
        /// </summary>
        public static LibrarySettings GetLibrarySettings(string specificFolder)
        {
            try
            {
                return Adapter.Instance.GetLibrarySettings(specificFolder);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch (exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblGetLibrarySettings_ServerAdapterException_Unauthorized");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetLibrarySettings_ServerAdapterException_OtherError"), exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }

        /// <summary>
        /// Writes the settings back, passing the same folder argument through unchanged.
        /// </summary>
        public static void UpdateLibrarySettings(LibrarySettings librarySettings, string specificFolder)
        {
            try
            {
                Adapter.Instance.UpdateLibrarySettings(librarySettings, specificFolder);
            }
            catch(ServerAdapterException exception)
            {
                string exceptionMessage;
                switch(exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUpdateLibrarySettings_ServerAdapterException_Unauthorized");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblUpdateLibrarySettings_ServerAdapterException_OtherError"), exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }
        #endregion

        #region Library CRUD Methods
        /// <summary>
        /// Used by ImportOrReplaceDocument, GetLibraryDocumentById and GetLibraryDocument to obtain
        /// the current library; errors become GenericException.
        /// </summary>
        public static Library ReuseOrGetLibrary()
        {
            try
            {
                return Adapter.Instance.ReuseOrGetLibrary();
            }
            catch (ServerAdapterException exception)
            {
                string exceptionMessage;
                switch (exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblReuseOrGetLibrary_ServerAdapterException_Unauthorized");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblReuseOrGetLibrary_ServerAdapterException_OtherError"), exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }

        /// <summary>
        /// Passes useCache and a null second argument to the adapter; errors are mapped as in
        /// ReuseOrGetLibrary.
        /// </summary>
        public static Library GetLibrary(bool useCache)
        {
            try
            {
                return Adapter.Instance.GetLibrary(useCache, null);
            }
            catch (ServerAdapterException exception)
            {
                string exceptionMessage;
                switch (exception.ErrorType)
                {
                    case ServerExceptionType.ServerUnreachable:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblUnreachableServer");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    case ServerExceptionType.SessionExpired:
                        exceptionMessage = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                        throw new GenericException(GetErrorTitle(), exceptionMessage, exception);

                    case ServerExceptionType.Unauthorized:
                        exceptionMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblGetLibrary_ServerAdapterException_Unauthorized");
                        throw new GenericException(GetErrorTitle(), exceptionMessage);

                    default:
                        exceptionMessage = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGetLibrary_ServerAdapterException_OtherError"), exception.Message);
                        throw new GenericException(GetErrorTitle(), exceptionMessage);
                }
            }
        }
        #endregion
    }
}
