/*
 * Rebuilds a library index from a folder tree on disk and writes it out as library.cxl.
 * UpdateLibrary first loads an existing index from the source folder, trying library.cxl and then
 * library.xml. It then walks the source's subfolders through the recursive ProcessFolder and
 * serializes the result to the destination folder. ProcessFolder mirrors each directory into a
 * LibraryFolder, sends specification files to AddSpecification and all other files to AddDocument,
 * then prunes folders and documents that are no longer on disk. Entries that already exist are
 * kept rather than rebuilt, so their ids and properties survive a rerun.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using System.Xml;
using System.Xml.Serialization;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.LibraryUpdater
{
    public class LibraryUtil
    {
        /// <summary>
        /// Does nothing when the source is null or empty. The destination may be the same folder as
        /// the source, which is what Program passes when it gets only one argument.
        /// </summary>
        public static void UpdateLibrary(string pathSource, string pathDestination)
        {
            if (!String.IsNullOrEmpty(pathSource))
            {
                // This fallback index is used when no file exists or loading throws, and its date
                // is the run time. A file that loads replaces this whole object, including the
                // LastUpdatedDate stored in the file.
                Library library = new Library();
                library.LastUpdatedDate = DateTime.Now;

                try
                {
                    // library.cxl takes precedence, and library.xml is read only when no .cxl
                    // exists. The output is written as .cxl either way.
                    string libraryFilePath = Path.Combine(pathSource, "library.cxl");

                    if (!File.Exists(libraryFilePath))
                    {
                        libraryFilePath = Path.Combine(pathSource, "library.xml");
                    }

                    if (File.Exists(libraryFilePath))
                    {
                        using (XmlTextReader reader = new XmlTextReader(libraryFilePath))
                        {
                            // With a null resolver the reader does not fetch external entities or
                            // DTDs referenced by the file.
                            reader.XmlResolver = null;
                            XmlSerializer serializer = new XmlSerializer(typeof(Library));
                            library = serializer.Deserialize(reader) as Library;
                            Console.WriteLine("Library file found: {0}", libraryFilePath);
                        }
                    }
                    else
                    {
                        Console.WriteLine("Library file not found: {0}", libraryFilePath);
                    }
                }
                catch (Exception ex)
                {
                    // A failed load is only logged. The run continues with the empty fallback
                    // library, so every folder and document on disk is added as new, with fresh
                    // ids.
                    Console.WriteLine("Error loading Library file: {0}", ex.Message);
                }

                // Trailing separators are removed before the tree is read; for example
                // "/data/lib/" becomes "/data/lib".
                pathSource = pathSource.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                var directory = new DirectoryInfo(pathSource);
                // This call sits outside any try block, so a missing or unreadable source
                // directory throws out of UpdateLibrary and nothing is written.
                var folders = directory.GetDirectories();

                if (folders != null)
                {
                    // This is the top-level call: parentFolder is omitted, so folders are matched
                    // against, added to and pruned from library.LibraryFolders directly.
                    ProcessFolder(folders, pathSource, library);
                }

                try
                {
                    pathDestination = pathDestination.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    string libraryFilePath = Path.Combine(pathDestination, "library.cxl");

                    MemoryStream stream = new MemoryStream();
                    // The library is serialized into memory first, so an exception while
                    // serializing is caught here before this method writes any file.
                    Almevan.Shared.Util.LibraryUtil.SaveLibraryXml(stream, library);
                    string path = FileUtil.GetRealPath(libraryFilePath, true);
                    if (stream != null)
                    {
                        StreamUtil.SaveToFile(path, stream);
                    }

                    Console.WriteLine("Library file updated: {0}", libraryFilePath);
                }
                catch (Exception ex)
                {
                    // Write failures are only logged, and the method returns normally.
                    Console.WriteLine("Unable to write Library file (" + ex.Message + ")");
                }
            }
        }

        /// <summary>
        /// Mirrors one level of directories into a LibraryFolder list, which is the library's root
        /// list when parentFolder is null, and recurses into ordinary subfolders. A folder is kept
        /// only if, after recursion and file scanning, it holds at least one subfolder or document.
        /// The final loop removes any folder of that list whose name was not kept in this pass.
        /// </summary>
        static private void ProcessFolder(DirectoryInfo[] folders, string parentPath, Library library, LibraryFolder parentFolder = null)
        {
            // Collects the names of the folders kept at this level; the pruning loop at the end
            // removes every other folder from the list.
            List<string> folderNames = new List<string>();

            foreach (var folder in folders)
            {
                // Skips names that start with a dot, such as ".git" or ".DS_Store"; any other
                // non-empty name matches.
                if (Regex.Match(folder.Name, "^[^.].*").Success)
                {
                    // Collects the name of every file seen for this folder, whether or not it
                    // loaded. Documents whose names are missing from this list are removed further
                    // down.
                    List<string> specificationNames = new List<string>();
                    string name = folder.Name;

                    LibraryFolder libraryFolder;
                    if (parentFolder != null)
                    {
                        // Folders are matched by name, and the existing object is reused so that
                        // its documents and ids carry over.
                        libraryFolder = parentFolder.GetFolder(name);
                    }
                    else
                    {
                        libraryFolder = library.GetFolder(name);
                    }

                    if (libraryFolder == null)
                    {
                        // A new folder is not attached yet; that happens only if it turns out to
                        // be non-empty.
                        libraryFolder = new LibraryFolder(name);
                    }

                    // This list is a working copy. The loop walks a second copy because it removes
                    // items from this one while iterating.
                    var subFolders = new List<DirectoryInfo>(folder.GetDirectories());
                    foreach (var subFolder in new List<DirectoryInfo>(subFolders))
                    {
                        if (Regex.Match(subFolder.Name, "^[^.].*").Success)
                        {
                            // A subfolder that contains a file named after itself with the
                            // specification extension, or with .crx, is a packaged specification.
                            // For example, a subfolder "v25" holding "v25.<ext>" is registered as
                            // a document of the current folder, and the subfolder is not recursed
                            // into.
                            string pathSpecification = Path.Combine(subFolder.FullName, String.Format("{0}.{1}", subFolder.Name, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationDefinition)));

                            FileInfo filespecificationInfo = new FileInfo(pathSpecification);
                            FileInfo fileCrxSpecificationInfo = new FileInfo(Path.Combine(subFolder.FullName, String.Format("{0}.{1}", subFolder.Name, "crx")));
                            // When both files exist, the file with the default extension wins.
                            if (filespecificationInfo.Exists)
                            {
                                AddSpecification(library, filespecificationInfo.FullName, filespecificationInfo.Name, specificationNames, libraryFolder);
                                subFolders.Remove(subFolder); //avoid reprocessing
                            }
                            else if (fileCrxSpecificationInfo.Exists)
                            {
                                AddSpecification(library, fileCrxSpecificationInfo.FullName, fileCrxSpecificationInfo.Name, specificationNames, libraryFolder);
                                subFolders.Remove(subFolder); //avoid reprocessing
                            }
                        }
                    }

                    // Only the subfolders that are not specification packages go through the
                    // recursion, and dot-named ones are filtered again there.
                    if (subFolders.Count > 0)
                    {

                        ProcessFolder(subFolders.ToArray(), folder.FullName, library, libraryFolder);

                    }
                    else
                    {
                        // No subfolders remain to mirror, so any child folders stored by an
                        // earlier run are dropped.
                        libraryFolder.LibraryFolders.Clear();
                    }

                    // Files that sit directly in the folder are sorted by extension: specification
                    // files and everything else both end up in specificationNames.
                    foreach (var file in FileUtil.ListFileInDirectory(folder.FullName))
                    {
                        if (Regex.Match(file.Name, "^[^.].*").Success)  //Ex. skip .DS_Store
                        {
                            if (file.Extension == "." + DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationDefinition) || file.Extension == ".crx")
                            {
                                AddSpecification(library, file.FullName, file.Name, specificationNames, libraryFolder);
                            }
                            else
                            {
                                AddDocument(library, file.FullName, file.Name, specificationNames, libraryFolder);
                            }
                        }
                    }

                    // An empty folder is neither attached nor named in folderNames, so the pruning
                    // loop also removes any copy of it from an earlier run. For example, a folder
                    // whose only file was deleted disappears from the index.
                    if (libraryFolder.LibraryFolders.Count > 0 || libraryFolder.LibraryDocuments.Count > 0)
                    {
                        folderNames.Add(libraryFolder.Name);

                        if (parentFolder != null)
                        {
                            // The Contains check stops a folder found through GetFolder from being
                            // added a second time.
                            if (!parentFolder.LibraryFolders.Contains(libraryFolder))
                            {
                                parentFolder.LibraryFolders.Add(libraryFolder);
                            }
                        }
                        else
                        {
                            if (!library.LibraryFolders.Contains(libraryFolder))
                            {
                                library.LibraryFolders.Add(libraryFolder);
                            }
                        }
                    }

                    // Iterates over a copy because documents are removed from the live list. A
                    // document stays if its file name was seen on disk, even when loading the file
                    // failed this time.
                    foreach (LibraryDocument libraryDocument in new List<LibraryDocument>(libraryFolder.LibraryDocuments))
                    {
                        if (!specificationNames.Contains(libraryDocument.Name))
                        {
                            libraryFolder.LibraryDocuments.Remove(libraryDocument);

                            Console.WriteLine("Removing Document from Folder: {0}/{1}", libraryFolder.GetRootNameAndName(), libraryDocument.Name);
                        }
                    }
                }
            }

            // Runs once per call, after every directory at this level is processed. When
            // parentFolder is null it prunes the library's root list.
            foreach(LibraryFolder libraryFolder in new List<LibraryFolder>(parentFolder != null ? parentFolder.LibraryFolders : library.LibraryFolders))
            {
                if(!folderNames.Contains(libraryFolder.Name))
                {
                    if (parentFolder != null)
                    {
                        parentFolder.LibraryFolders.Remove(libraryFolder);

                        Console.WriteLine("Removing Folder from Folder: {0}/{1}", parentFolder.GetRootNameAndName(), libraryFolder.Name);
                    }
                    else
                    {
                        library.LibraryFolders.Remove(libraryFolder);

                        Console.WriteLine("Removing Folder from Library: {0}", libraryFolder.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Records the name, then creates an HL7 document only when the folder has no document with
        /// that name; an existing entry is left as it is, including its version. The new entry
        /// takes its version from the loaded definition's HL7Version, its id from
        /// library.GetNextId() and its read-only flag from the parent folder. Nothing is added when
        /// the load returns null or throws, and exceptions are logged.
        /// </summary>
        static private void AddSpecification(Library library, string specificationPath, string name, List<string> specificationNames, LibraryFolder parent)
        {
            // The name is added before loading, so a file that fails to load still keeps an
            // existing entry from being pruned.
            specificationNames.Add(name);

            LibraryDocument libraryDocument = parent.LibraryDocuments.Where(s => s.Name == name).FirstOrDefault();

            if (libraryDocument == null)
            {
                try
                {
                    if (File.Exists(specificationPath))
                    {
                        SpecificationDefinition specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(specificationPath);
                        if (specificationDefinition != null)
                        {
                            string version = specificationDefinition.HL7Version;

                            libraryDocument = new LibraryDocument(library.GetNextId(), name, DocumentPackageType.HL7, parent, parent.IsReadOnly);
                            libraryDocument.SetPropertyValue(LibraryDocumentPropertyType.VersionId, version);
                            parent.LibraryDocuments.Add(libraryDocument);

                            Console.WriteLine("Adding Profile file to Library: {0}", specificationPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Problem adding Profile file from: {0}. Error:{1}", specificationPath, ex.Message);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as AddSpecification for other files. The package type comes
        /// from the file name, and an entry is added only when the loaded package exposes a
        /// non-null stream.
        /// </summary>
        static private void AddDocument(Library library, string documentPath, string name, List<string> documentNames, LibraryFolder parent)
        {
            documentNames.Add(name);

            LibraryDocument libraryDocument = parent.LibraryDocuments.Where(s => s.Name == name).FirstOrDefault();

            if (libraryDocument == null)
            {
                try
                {
                    if (File.Exists(documentPath))
                    {
                        DocumentPackage documentPackage = new DocumentPackage(StreamUtil.LoadFromFile(documentPath));

                        if (documentPackage.Stream != null)
                        {
                            libraryDocument = new LibraryDocument(library.GetNextId(), name, DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(name), parent, parent.IsReadOnly);
                            parent.LibraryDocuments.Add(libraryDocument);

                            Console.WriteLine("Adding Document file to Library: {0}", documentPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Problem adding Document file from: {0}. Error:{1}", documentPath, ex.Message);
                }
            }
        }
    }
}
