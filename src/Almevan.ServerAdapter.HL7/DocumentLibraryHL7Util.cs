/*
 * Connects the generic document library operations to HL7 specification definitions stored as
 * packages on the server, all going through the shared Adapter singleton. The instance methods
 * implement IDocumentLibraryUtilProvider: they check their inputs, lock the library document
 * through DocumentLibraryUtil where needed, and run the server-side step through a static helper.
 * Only after that do they update the in-memory Library tree and optionally save it. Because of
 * this order, a failing server call leaves the tree as it was. A SpecificationDefinition is
 * serialized into a package in a MemoryStream both for upload and for local file export.
 * ServerAdapterException and PackageException are turned into GenericException with localized
 * messages chosen by error type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.Specification;
using ResourceStrings = Almevan.ServerAdapter.HL7.Resources.Resource;
using SharedHL7ResourceStrings = Almevan.Shared.HL7.Resources.Resource;
using CommonResourceStrings = Almevan.ServerAdapter.Resources.Resource;

namespace Almevan.ServerAdapter.HL7
{
    /// <summary>
    /// See <see cref="DocumentLibraryUtil"/> for details about how to use the document library.
    /// </summary>
    public class DocumentLibraryHL7Util : IDocumentLibraryUtilProvider
    {
        /// <summary>
        /// Created eagerly by the static field initializer. The class declares no constructor, so
        /// other instances can still be created with new. They behave the same, because every
        /// helper they use is static.
        /// </summary>
        private static DocumentLibraryHL7Util _instance = new DocumentLibraryHL7Util();

        /// <summary>
        /// Singleton instance of the <see cref="DocumentLibraryHL7Util"/>.
        /// </summary>
        public static DocumentLibraryHL7Util Instance
        {
            get { return _instance; }
        }

        /// <inheritdoc/>
        public LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry)
        {
            // The parsed definition is discarded here. Callers that need it use the overload with
            // the out parameter.
            object document = null;
            return this.ImportOrReplaceDocument(saveEntry, out document);
        }

        /// <inheritdoc/>
        public LibraryDocument ImportOrReplaceDocument(OpenSaveEntry saveEntry, out object document)
        {
            // Assigned first because every early return below must still leave the out parameter
            // set.
            document = null;

            // An entry that is null or not bound to the library yields null, and nothing is
            // imported or uploaded.
            if (saveEntry == null || !saveEntry.UseLibrary)
            {
                return null;
            }

            // Both a missing library and a missing target folder end the call with null before any
            // file is read.
            Library library = DocumentLibraryUtil.ReuseOrGetLibrary();

            if (library == null || saveEntry.LibraryFile.LibraryFolder == null)
            {
                return null;
            }

            // A document with the same local name already in the target folder is replaced in
            // place, keeping its Id, instead of being imported beside it. For example, saving
            // "ADT.crx" into a folder that already holds "ADT.crx" takes this branch. Any other
            // name falls through to ImportDocument.
            if (saveEntry.LibraryFile.LibraryFolder.ContainsDocument(saveEntry.LocalName))
            {
                LibraryDocument libraryDocument = saveEntry.LibraryFile.LibraryFolder.GetDocumentByName(saveEntry.LocalName);
                // The local file is parsed and saved over the existing document's package. If
                // parsing yields null, the existing document is still returned, with the out
                // document left null.
                document = DocumentLibraryHL7Util.ReplaceSpecificationDefinition(library, libraryDocument, saveEntry.LocalFile);
                // Points the save entry at the library document it now belongs to, so later saves
                // through this entry target the same document.
                saveEntry.SetLibraryFile(libraryDocument);

                return libraryDocument;
            }

            // This path creates a new library document under the folder from the save entry.
            return ImportDocument(library, saveEntry.LibraryFile.LibraryFolder, saveEntry.LocalFile, true, out document);
        }

        /// <inheritdoc/>
        public LibraryDocument ImportDocument(Library library, LibraryFolder parentFolder, FileInfo fileInfo, bool saveLibrary, out object document)
        {
            document = null;

            if (library == null || fileInfo == null)
            {
                return null;
            }

            // Reads the file through ImportSpecificationDefinition. Package and server failures
            // arrive as GenericException rather than as null.
            SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.CreateSpecificationDefinition(library, fileInfo);

            if (specificationDefinition == null)
            {
                return null;
            }

            // Set before the document is added to the folder. A caller therefore receives the
            // parsed definition even when AddSpecificationDefinitionToFolder then returns null,
            // for example because parentFolder is null.
            document = specificationDefinition;
            // The file name becomes the requested document name.
            // AddSpecificationDefinitionToFolder passes it through the folder's GetUnusedName
            // before storing it.
            return DocumentLibraryHL7Util.AddSpecificationDefinitionToFolder(library, parentFolder, fileInfo.Name, specificationDefinition, true);
        }

        /// <inheritdoc/>
        public bool DeleteDocument(Library library, LibraryDocument libraryDocument, bool saveLibrary)
        {
            if (library == null || libraryDocument == null)
            {
                return false;
            }

            // A document that cannot be locked is left untouched both on the server and in the
            // tree, and false is returned.
            if (!DocumentLibraryUtil.TryLockDocument(libraryDocument))
            {
                return false;
            }

            // The server package is deleted before the tree entry is removed. If the deletion
            // throws a GenericException, the document stays in the library tree.
            DocumentLibraryHL7Util.DeleteSpecificationDefinition(libraryDocument);

            library.RemoveDocumentById(libraryDocument.Id, true);

            if (saveLibrary)
            {
                DocumentLibraryUtil.SaveLibrary(library);
            }

            return true;
        }

        /// <inheritdoc/>
        public bool MoveDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, bool saveLibrary, bool unlockDocument)
        {
            // Moving keeps the current name, and renaming (below) keeps the current parent. Both
            // go through MoveAndRenameDocument, so the checks and locking live in one place.
            return this.MoveAndRenameDocument(library, libraryDocument, parentDestination, libraryDocument.Name, saveLibrary, unlockDocument);
        }

        /// <inheritdoc/>
        public bool RenameDocument(Library library, LibraryDocument libraryDocument, string newName, bool saveLibrary, bool unlockDocument)
        {
            return this.MoveAndRenameDocument(library, libraryDocument, libraryDocument.Parent, newName, saveLibrary, unlockDocument);
        }

        /// <inheritdoc/>
        public bool MoveAndRenameDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary, bool unlockDocument)
        {
            // An empty or null target name is rejected just like a missing library, document or
            // destination.
            if (library == null || libraryDocument == null || parentDestination == null || String.IsNullOrEmpty(newName))
            {
                return false;
            }

            // A name already present in the destination rejects the operation before any lock is
            // taken or any server call is made.
            if (parentDestination.ContainsDocument(newName))
            {
                return false;
            }

            if (!DocumentLibraryUtil.TryLockDocument(libraryDocument))
            {
                return false;
            }

            // The server move runs first. It receives the destination's full root-and-name path
            // plus the new name.
            DocumentLibraryHL7Util.MoveSpecificationDefinition(libraryDocument, parentDestination, newName);

            // The tree node is only re-parented when the folder actually changes. For a rename
            // within the same folder, this method neither moves the node nor calls ResetOldName.
            if (libraryDocument.Parent != parentDestination)
            {
                library.MoveDocument(libraryDocument.Id, libraryDocument.Parent, parentDestination);
                libraryDocument.ResetOldName();
            }

            // When unlockDocument is false, the document stays locked after this method returns.
            if (unlockDocument)
            {
                DocumentLibraryUtil.UnlockDocument(libraryDocument);
            }

            if (saveLibrary)
            {
                DocumentLibraryUtil.SaveLibrary(library);
            }

            return true;
        }

        /// <inheritdoc/>
        public LibraryDocument CopyDocument(Library library, LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName, bool saveLibrary)
        {
            if (library == null || libraryDocument == null || parentDestination == null || String.IsNullOrEmpty(newName))
            {
                return null;
            }

            // The source definition is fetched from the server, and a new SpecificationDefinition
            // is built from it with the copy constructor. No lock is taken on the source document.
            SpecificationDefinition specificationDefinition = new SpecificationDefinition(DocumentLibraryHL7Util.GetSpecificationDefinition(libraryDocument));

            // The copy gets a fresh Id from the library and its own server package, and may
            // receive an altered name from GetUnusedName.
            return DocumentLibraryHL7Util.AddSpecificationDefinitionToFolder(library, parentDestination, newName, specificationDefinition, true);
        }

        /// <inheritdoc/>
        public OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, string rootFolder)
        {
            if (libraryDocument == null || String.IsNullOrEmpty(rootFolder))
            {
                return null;
            }

            // Passing a null definition makes the static overload fetch the current definition
            // from the server before writing the file.
            return DocumentLibraryHL7Util.ExportDocumentToLocalFolder(libraryDocument, null, rootFolder);
        }

        /// <inheritdoc/>
        public OpenSaveEntry GetOpenSaveEntry(LibraryDocument libraryDocument)
        {
            OpenSaveEntry saveEntry = null;
            if (libraryDocument != null)
            {
                // In server mode, a fresh copy of the package is exported into
                // LibraryUtil.TempPath. Otherwise the file is looked up in the local library
                // directory and nothing is written.
                if (ServerAdapter.Adapter.Instance.UseServer)
                {
                    saveEntry = DocumentLibraryHL7Util.Instance.ExportDocumentToLocalFolder(libraryDocument, LibraryUtil.TempPath);
                }
                else
                {
                    // Local mode builds the candidate path from the local library directory and
                    // the document's root-and-name.
                    FileInfo fileInfo = new FileInfo(Path.Combine(ServerAdapter.Adapter.Instance.LocalLibraryDirectoryPath, libraryDocument.GetRootNameAndName()));
                    // Interpolating a FileInfo uses its ToString, which yields the path it was
                    // built from. The extension is then appended to that full path.
                    FileInfo crxFileInfoAsStack = new FileInfo($"{fileInfo}.{DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationPackage)}");
                    FileInfo crxFileInfoAsHL7 = new FileInfo($"{fileInfo}.{"crx"}");
                    if (!fileInfo.Exists)
                    {
                        // Fallback order when the bare path is missing: first the default
                        // specification-package extension, then ".crx". For a document path
                        // "Lib/Spec", this tries "Lib/Spec", then "Lib/Spec.<default extension>",
                        // then "Lib/Spec.crx". If none of them exists, the bare FileInfo is kept.
                        fileInfo = crxFileInfoAsStack.Exists ? crxFileInfoAsStack : crxFileInfoAsHL7.Exists ? crxFileInfoAsHL7 : fileInfo;
                    }
                    // If no candidate file exists, the method returns null and no entry is
                    // created.
                    if (fileInfo.Exists)
                    {
                        saveEntry = new OpenSaveEntry(fileInfo, new LibraryFileInfo(libraryDocument));
                    }
                }
            }

            return saveEntry;
        }

        /// <inheritdoc/>
        public void SaveLibraryDocument(LibraryDocument libraryDocument, object document)
        {
            // Any other document type is ignored without error. Only specification definitions are
            // uploaded, and no lock or library save happens on this path.
            if (document is SpecificationDefinition)
            {
                SpecificationDefinition specificationDefinition = document as SpecificationDefinition;
                DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryDocument, specificationDefinition);
            }
        }

        /// <summary>
        /// Gets the <see cref="SpecificationDefinition"/> associated with the specified <see cref="LibraryDocument"/>.
        /// </summary>
        /// <param name="libraryDocument">
        /// The <see cref="LibraryDocument"/> to find the <see cref="SpecificationDefinition"/> for.
        /// </param>
        /// <returns>
        /// The <see cref="SpecificationDefinition"/> associated with the <see cref="LibraryDocument"/>, 
        /// or <c>null</c> if a <see cref="SpecificationDefinition"/> could not be found or if the <see cref="LibraryDocument"/> is <c>null</c>.
        /// </returns>
        public static SpecificationDefinition GetSpecificationDefinition(LibraryDocument libraryDocument)
        {
            if (libraryDocument == null)
            {
                return null;
            }

            // Kept separate so that the null check stays apart from the error translation in
            // GetSpecificationDefinitionPrivate.
            return DocumentLibraryHL7Util.GetSpecificationDefinitionPrivate(libraryDocument);
        }

        /// <summary>
        /// Creates a <see cref="SpecificationDefinition"/> from the given <see cref="FileInfo"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="SpecificationDefinition"/> created from the given <see cref="FileInfo"/>.
        /// If the <see cref="SpecificationDefinition"/> cannot be created, the return value is <c>null</c>.
        /// </returns>
        public static SpecificationDefinition CreateSpecificationDefinition(Library library, FileInfo fileInfo)
        {
            // Parsing is delegated to ImportSpecificationDefinition, which reads the file by its
            // full path through the Adapter.
            return DocumentLibraryHL7Util.ImportSpecificationDefinition(fileInfo);
        }

        /// <summary>
        /// Creates a <see cref="LibraryDocument"/> and a <see cref="SpecificationDefinition"/> from the given <see cref="FileInfo"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="LibraryDocument"/> that is created from the given <see cref="FileInfo"/> and
        /// the created <see cref="SpecificationDefinition"/>.
        /// If the document cannot be imported, both return values are <c>null</c>.
        /// </returns>
        public static LibraryDocument CreateLibraryDocument(Library library, FileInfo fileInfo, out SpecificationDefinition specificationDefinition)
        {
            LibraryDocument libraryDocument = null;

            // Parse failures surface as GenericException from the import. A null result here only
            // occurs if the Adapter itself returns null.
            specificationDefinition = DocumentLibraryHL7Util.CreateSpecificationDefinition(library, fileInfo);

            if (specificationDefinition != null)
            {
                // The document gets the library's next Id but no parent folder. It is not added to
                // the library, so the caller must place it.
                libraryDocument = new LibraryDocument(library.GetNextId(), fileInfo.Name, DocumentPackageType.HL7, null, false);
                // Records the definition's HL7Version as a document property, so the version is
                // readable from the library entry.
                libraryDocument.SetPropertyValue(LibraryDocumentPropertyType.HL7Version, specificationDefinition.HL7Version);
            }

            return libraryDocument;
        }

        /// <summary>
        /// Imports a <see cref="SpecificationDefinition"/> for the given <see cref="FileInfo"/> and associates it with the given <see cref="LibraryDocument"/>.
        /// </summary>
        /// <returns>
        /// The newly imported <see cref="SpecificationDefinition"/>, or <c>null</c> if the import failed.
        /// </returns>
        public static SpecificationDefinition ReplaceSpecificationDefinition(Library library, LibraryDocument libraryDocument, FileInfo fileInfo)
        {
            if (library == null || libraryDocument == null || fileInfo == null)
            {
                return null;
            }

            SpecificationDefinition specificationDefinition = DocumentLibraryHL7Util.CreateSpecificationDefinition(library, fileInfo);

            if (specificationDefinition == null)
            {
                return null;
            }

            // The four-step save below locks the document, uploads the package, re-inserts the
            // document into its folder, unlocks it and saves the library.
            DocumentLibraryHL7Util.SaveSpecificationDefinition(library, libraryDocument, specificationDefinition);

            return specificationDefinition;
        }

        /// <summary>
        /// Creates a <see cref="LibraryDocument"/> from the given <see cref="SpecificationDefinition"/> and adds it to the given <see cref="LibraryFolder"/> of the given <see cref="Library"/>.
        /// </summary>
        /// <param name="saveLibrary">
        /// <c>true</c> to save the Library, <c>false</c> to leave it as it is.
        /// </param>
        /// <returns>
        /// The created <see cref="LibraryDocument"/>, or <c>null</c> if it could not be created.
        /// </returns>
        public static LibraryDocument AddSpecificationDefinitionToFolder(Library library, LibraryFolder parentFolder, string name, SpecificationDefinition specificationDefinition, bool saveLibrary)
        {
            if (library == null || specificationDefinition == null)
            {
                return null;
            }

            if (parentFolder != null)
            {
                // The given folder is resolved to the library's own folder object through its full
                // root-and-name path. Documents are therefore added to the instance held by this
                // library, not to the caller's copy.
                LibraryFolder libraryFolder = library.GetFolder(parentFolder.GetRootNameAndName(), true);

                if (libraryFolder == null)
                {
                    // When no matching folder exists, a new one is created with only the folder's
                    // Name. It is added to the library's top-level LibraryFolders list.
                    libraryFolder = new LibraryFolder(parentFolder.Name);

                    library.LibraryFolders.Add(libraryFolder);
                }

                parentFolder = libraryFolder;
            }
            else
            {
                // A null parent folder returns null before anything is uploaded, so there is no
                // root-level placement on this path.
                return null;
            }

            if (string.IsNullOrEmpty(name))
            {
                // A missing name is replaced with the localized default specification name plus
                // the default package extension.
                name = $"{ResourceUtil.GetResource(SharedHL7ResourceStrings.ResourceManager, nameof(SharedHL7ResourceStrings.namNewSpecificationName))}.{DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationPackage)}";
            }

            // The document is created with whatever name GetUnusedName returns for this folder,
            // which may differ from the name requested.
            name = parentFolder.GetUnusedName(name);
            LibraryDocument libraryDocument = new LibraryDocument(library.GetNextId(), name, DocumentPackageType.HL7, parentFolder, false);
            libraryDocument.SetPropertyValue(LibraryDocumentPropertyType.HL7Version, specificationDefinition.HL7Version);

            // The package is uploaded before the document joins the folder. If the upload throws,
            // the library tree is unchanged. Unlike the four-argument save, no lock is taken here.
            DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryDocument, specificationDefinition);
            library.AddDocumentToFolder(libraryDocument, parentFolder);

            if (saveLibrary)
            {
                DocumentLibraryUtil.SaveLibrary(library);
            }

            return libraryDocument;
        }

        /// <summary>
        /// Exports the given <see cref="SpecificationDefinition"/>, which is tied to the given
        /// <see cref="LibraryDocument"/>, to the local folder.
        /// </summary>
        /// <param name="specificationDefinition">
        /// The <see cref="SpecificationDefinition"/> to be exported.
        /// </param>
        /// <param name="rootFolder">
        /// The full path to the folder where the <see cref="SpecificationDefinition"/> is exported.
        /// </param>
        /// <returns>
        /// The file path to use when opening the <see cref="SpecificationDefinition"/> in Stack.
        /// </returns>
        public static OpenSaveEntry ExportDocumentToLocalFolder(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, string rootFolder)
        {
            if (libraryDocument == null)
            {
                return null;
            }

            if (specificationDefinition == null)
            {
                specificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(libraryDocument);

                if (specificationDefinition == null)
                {
                    return null;
                }
            }

            // The two parts are joined with no separator inserted. For example, rootFolder
            // "C:\Temp\" and root-and-name "Lib\Spec" give "C:\Temp\Lib\Spec" before the extension
            // is added.
            string localFullName = $"{rootFolder}{libraryDocument.GetRootNameAndName()}";

            // The returned entry links the exported local file with the library document it came
            // from.
            return new OpenSaveEntry(DocumentLibraryHL7Util.ExportDocumentToLocalFolder(specificationDefinition, localFullName), new LibraryFileInfo(libraryDocument));
        }

        /// <summary>
        /// Exports the given <see cref="SpecificationDefinition"/> to a package at the given path, which may include folders that do not exist yet.
        /// </summary>
        /// <param name="specificationDefinition">
        /// The <see cref="SpecificationDefinition"/> that is exported.
        /// </param>
        /// <param name="localFullName">
        /// The full path to the local file where the <see cref="SpecificationDefinition"/> is exported.
        /// </param>
        /// <returns>
        /// The local <see cref="FileInfo"/> that represents the exported <see cref="SpecificationDefinition"/>, 
        /// or <c>null</c> if the exported <see cref="SpecificationDefinition"/> does not exist.
        /// </returns>
        public static FileInfo ExportDocumentToLocalFolder(SpecificationDefinition specificationDefinition, string localFullName)
        {
            if (specificationDefinition == null)
            {
                return null;
            }

            // Paths ending in "crx" or in the default package extension are kept as given. Any
            // other path gets the default extension appended, for example "Spec" becomes
            // "Spec.<default extension>".
            if (!localFullName.EndsWith("crx") && !localFullName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationPackage)))
            {
                localFullName = $"{localFullName}.{DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationPackage)}";
            }

            MemoryStream memoryStream = new MemoryStream();
            // The package is serialized fully into memory before anything is written, so
            // serialization errors occur before the file is touched.
            SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(specificationDefinition, memoryStream);
            StreamUtil.SaveToFile(localFullName, memoryStream);

            // The FileInfo is built from the final path, including any appended extension.
            return new FileInfo(localFullName);
        }

        #region Private

        /// <summary>
        /// Saves the given <see cref="SpecificationDefinition"/> as a package on server for the given 
        /// <see cref="LibraryDocument"/> into the given <see cref="Library"/>.
        /// </summary>
        /// <remarks>
        /// Throw exceptions if it goes wrong.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if the save is successful, <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="GenericException">
        /// If the <see cref="LibraryDocument"/> could not be locked, the save fails.
        /// </exception>
        public static bool SaveSpecificationDefinition(Library library, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            // Passes no ServerCommitEntry, so the commit details are left to the server adapter.
            return DocumentLibraryHL7Util.SaveSpecificationDefinition(library, libraryDocument, specificationDefinition, null);
        }

        /// <summary>
        /// Saves the given <see cref="SpecificationDefinition"/> as a package on server for the given 
        /// <see cref="LibraryDocument"/> into the given <see cref="Library"/>, with the given <see cref="string"/> 
        /// comment for the document version on the server.
        /// </summary>
        /// <remarks>
        /// Throw exceptions if it goes wrong.
        /// </remarks>
        /// <param name="serverCommitEntry">
        /// The commit details to use when saving the document.
        /// </param>
        /// <returns>
        /// <c>true</c> if the save is successful, <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="GenericException">
        /// If the <see cref="LibraryDocument"/> could not be locked, the save fails.
        /// </exception>
        public static bool SaveSpecificationDefinition(Library library, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, ServerCommitEntry serverCommitEntry)
        {
            if (libraryDocument == null || specificationDefinition == null)
            {
                return false;
            }

            // Lock failure returns false before anything is uploaded.
            if (!DocumentLibraryUtil.TryLockDocument(libraryDocument))
            {
                return false;
            }

            DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryDocument, specificationDefinition, serverCommitEntry);

            // The folder is looked up by the parent's Name only, whereas
            // AddSpecificationDefinitionToFolder looks it up by its full root-and-name path.
            LibraryFolder libraryFolder = library.GetFolder(libraryDocument.Parent.Name, true);

            if (libraryFolder != null)
            {
                // The document is removed and added back so that the folder's entry is refreshed
                // with the document after the upload. This happens only when the folder lookup
                // succeeds.
                library.RemoveDocumentById(libraryDocument.Id, false);
                library.AddDocumentToFolder(libraryDocument, libraryFolder);
            }
            
            DocumentLibraryUtil.UnlockDocument(libraryDocument);
            // The document is unlocked before the library is saved, so the saved library no longer
            // carries this lock.
            DocumentLibraryUtil.SaveLibrary(library);

            return true;
        }

        /// <summary>
        /// Gets the specific version of the <see cref="SpecificationDefinition"/> from the specific version of the <see cref="LibraryDocument"/>
        /// specified in the given <see cref="DocumentVersion"/>.
        /// </summary>
        /// <returns>
        /// The specific version of the <see cref="LibraryDocument"/> and its <see cref="SpecificationDefinition"/>, or
        /// null if the given <see cref="DocumentVersion"/> is null.
        /// </returns>
        public static LibraryDocument GetSpecificSpecificationVersion(DocumentVersion documentVersion, out SpecificationDefinition specificationDefinition)
        {
            LibraryDocument libraryDocument = null;

            // A null version yields a null definition, and the method then returns null without
            // building a document.
            specificationDefinition = DocumentLibraryHL7Util.GetSpecificSpecificationDefinitionVersion(documentVersion);

            if (specificationDefinition != null)
            {
                FileInfo fileInfo = new FileInfo(documentVersion.Name);
                // Strips the extension from the bare file name. For the name "Spec.crx" at version
                // 3, tempFilename is "Spec", and the format arguments are "Spec", 3 and ".crx",
                // with the extension keeping its leading dot.
                string tempFilename = string.IsNullOrEmpty(fileInfo.Extension) ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, string.Empty);
                string specificationName = string.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.namNewSpecificationDefinitionFromVersion)), tempFilename, documentVersion.Version, fileInfo.Extension);

                // Uses a random GUID instead of library.GetNextId. The document has no parent and
                // is never added to a library, so it only stands for that past version.
                libraryDocument = new LibraryDocument(RandomUtil.GetGUID(), specificationName, DocumentPackageType.HL7, null, false);
                libraryDocument.SetPropertyValue(LibraryDocumentPropertyType.HL7Version, specificationDefinition.HL7Version);
            }

            return libraryDocument;
        }

        /// <summary>
        /// Save the updated <see cref="SpecificationDefinition"/> as a package in the document on server.
        /// </summary>
        public static void SaveSpecificationDefinition(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            // Forwards with no commit entry. This overload neither locks the document nor updates
            // or saves the library.
            DocumentLibraryHL7Util.SaveSpecificationDefinition(libraryDocument, specificationDefinition, null);
        }

        /// <summary>
        /// Translates import failures into GenericException with localized messages. Package errors
        /// include the exception message, while server errors name only the file. Any other
        /// exception type propagates unchanged.
        /// </summary>
        public static SpecificationDefinition ImportSpecificationDefinition(FileInfo fileInfo)
        {
            try
            {
                return Adapter.Instance.ImportSpecificationDefinition(fileInfo.FullName);
            }
            catch (PackageException ex)
            {
                string errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblImportSpecificationDefinition_PackageException)), fileInfo.Name, ex.Message);
                throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblImportSpecificationDefinition_ServerAdapterException)), fileInfo.Name);
                throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
            }
        }

        /// <summary>
        /// Gives every GenericException thrown by this class the same localized error title.
        /// </summary>
        private static string GetErrorTitle()
        {
            return ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.ttlError));
        }

        private static SpecificationDefinition GetSpecificationDefinitionPrivate(LibraryDocument libraryDocument)
        {
            // Error messages name the document by OldName when it is set, and by Name otherwise.
            string documentName = !string.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

            try
            {
                return Adapter.Instance.GetSpecificationDefinition(libraryDocument);
            }
            catch (PackageException ex)
            {
                string errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_PackageException)), documentName, ex.Message);
                throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                // Every branch throws, so control never leaves the catch block normally.
                // Connection and session errors use shared messages without a document name. The
                // session message names the current user id.
                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_ServerAdapterException_Unauthorized)), documentName);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    // ElementNotFound gets its own message only on this read path. The save,
                    // delete and move helpers send it to their generic branch.
                    case Server.Interface.ServerExceptionType.ElementNotFound:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_ServerAdapterException_ElementNotFound)), documentName);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    default:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_ServerAdapterException_OtherError)), documentName, ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                }
            }
        }

        private static void SaveSpecificationDefinition(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, ServerCommitEntry serverCommitEntry)
        {
            try
            {
                // The package is serialized into memory before any server call. A serialization
                // failure therefore happens before the adapter is changed.
                MemoryStream memoryStream = new MemoryStream();
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(specificationDefinition, memoryStream);
                DocumentPackage documentPackage = new DocumentPackage(memoryStream);

                // The adapter's definition entry for this document Id is updated before the
                // package upload. A failing upload can thus follow an already updated entry.
                Adapter.Instance.UpdateSpecificationDefinitionEntry(libraryDocument.Id, specificationDefinition);
                ServerAdapter.Adapter.Instance.SaveDocumentPackage(libraryDocument, documentPackage, serverCommitEntry);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        // Save messages name the document by its current Name, not by OldName.
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblSaveSpecificationDefinition_ServerAdapterException_Unauthorized)), libraryDocument.Name);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    default:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblSaveSpecificationDefinition_ServerAdapterException_OtherError)), libraryDocument.Name, ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                }
            }
        }

        private static void DeleteSpecificationDefinition(LibraryDocument libraryDocument)
        {
            // As in the read path, OldName is preferred when set, so messages use the name the
            // document had before any rename.
            string documentName = !string.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

            try
            {
                ServerAdapter.Adapter.Instance.DeleteDocumentPackage(libraryDocument, true);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblDeleteSpecificationDefinition_ServerAdapterException_Unauthorized)), documentName);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    default:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblDeleteSpecificationDefinition_ServerAdapterException_OtherError)), documentName, ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                }
            }
        }

        private static void MoveSpecificationDefinition(LibraryDocument libraryDocument, LibraryFolder parentDestination, string newName)
        {
            try
            {
                // The server receives the destination's full root-and-name path and the new name
                // in a single call, covering move and rename together.
                ServerAdapter.Adapter.Instance.MoveDocument(libraryDocument, parentDestination.GetRootNameAndName(), newName);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        // Move errors name the document by its current Name, which is still the
                        // source name because the tree has not been changed yet.
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblMoveSpecificationDefinition_ServerAdapterException_Unauthorized)), libraryDocument.Name);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    default:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblMoveSpecificationDefinition_ServerAdapterException_OtherError)), libraryDocument.Name, ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                }
            }
        }

        /// <summary>
        /// Get the specific <see cref="SpecificationDefinition"/> version from the given <see cref="DocumentVersion"/>.
        /// </summary>
        public static SpecificationDefinition GetSpecificSpecificationDefinitionVersion(DocumentVersion documentVersion)
        {
            SpecificationDefinition specificationDefinition = null;

            try
            {
                // With a null version, no server call is made and null is returned.
                if (documentVersion != null)
                {
                    SpecificationPackage documentPackage = ServerAdapter.Adapter.Instance.GetSpecificDocumentPackageVersion<SpecificationPackage>(documentVersion);

                    // A missing package also yields null rather than an exception.
                    specificationDefinition = documentPackage?.SpecificationDefinition;
                }
            }
            catch (PackageException ex)
            {
                // The catch blocks read documentVersion.Name without a null check. They only run
                // after the null check above has passed, because the call that can throw sits
                // inside it.
                string errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificSpecificationDefinitionVersion_PackageException)), documentVersion.Name, ex.Message);
                throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificSpecificationDefinitionVersion_ServerAdapterException_Unauthorized)), documentVersion.Name);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                    default:
                        errorMessage = String.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificSpecificationDefinitionVersion_ServerAdapterException_OtherError)), documentVersion.Name, ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                }
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Try to get a specification definition from the management server
        /// </summary>
        public static SpecificationDefinition GetSpecificationDefinition(string id)
        {
            try
            {
                // Fetches the definition by its string id alone, with no LibraryDocument involved.
                return Adapter.Instance.GetSpecificationDefinition(id);
            }
            catch (ServerAdapterException ex)
            {
                string errorMessage;

                // Only ServerAdapterException is translated, and every branch throws. Because only
                // an id is known, the access-denied message carries no document name.
                switch (ex.ErrorType)
                {
                    case Server.Interface.ServerExceptionType.CommunicationException:
                        errorMessage = ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblUnreachableServer));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                    case Server.Interface.ServerExceptionType.Unauthorized:
                        errorMessage = String.Format(ResourceUtil.GetResource(CommonResourceStrings.ResourceManager, nameof(CommonResourceStrings.lblSessionExpired)), ServerAdapter.Adapter.Instance.CurrentUserId);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage, ex);
                    case Server.Interface.ServerExceptionType.AccessDenied:
                        errorMessage = ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_ServerAdapterException_Unauthorized));
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                    default:
                        errorMessage = string.Format(ResourceUtil.GetResource(ResourceStrings.ResourceManager, nameof(ResourceStrings.lblGetSpecificationDefinition_ServerAdapterException_OtherError)), ex.Message);
                        throw new GenericException(DocumentLibraryHL7Util.GetErrorTitle(), errorMessage);
                }
            }
        }
        #endregion Private
    }
}
