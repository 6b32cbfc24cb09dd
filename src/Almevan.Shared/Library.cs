/*
 * Library holds a tree of top-level LibraryFolder objects, along with a list of deleted folder
 * names and a list of deleted documents. Most queries and bulk updates flatten or recurse through
 * LibraryFolder. Moves and inserts keep each sibling list sorted by name. ReadXml builds the tree
 * from a Library element: Folder children become folders, and LibraryEntry or Profile children are
 * placed in a folder named after their FilePath or in a resource-named fallback folder.
 * ReadOnlyRoot and WriteOnlyRoot flags are then applied to folders that were read earlier.
 * WriteXml emits only the header attributes and the folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {
    public class Library : IXmlSerializable {
        #region Members

        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_LAST_UPDATED_DATE = "LastUpdatedDate";
        public const string XML_ATTRIBUTE_IS_LIBRARY_OWNER = "IsLibraryOwner";
        public const string XML_ATTRIBUTE_IS_LIBRARY_MANAGER = "IsLibraryManager";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";

        /// <summary>
        /// Library is the root name that IsLibraryFile checks for; ReadXml dispatches child
        /// elements by these names and skips any name it does not handle.
        /// </summary>
        public const string XML_ELEMENT_LIBRARY = "Library";
        public const string XML_ELEMENT_FOLDER = "Folder";
        public const string XML_ELEMENT_DOCUMENT = "Document";
        public const string XML_ELEMENT_PROFILE = "Profile";
        public const string XML_ELEMENT_LIBRARY_ENTRY = "LibraryEntry";
        public const string XML_ELEMENT_READ_ONLY_ROOT = "ReadOnlyRoot";
        public const string XML_ELEMENT_WRITE_ONLY_ROOT = "WriteOnlyRoot";

        /// <summary>
        /// Created lazily by the LibraryFolders getter; a null or empty list both mean "no folders"
        /// to ContainsLibraryFolder, so read-only queries can test it without allocating.
        /// </summary>
        private List<LibraryFolder> _libraryFolders;
        private List<string> _deletedFolders;
        /// <summary>
        /// Filled by RemoveDocumentById when asked to keep a record of removed documents.
        /// </summary>
        private List<LibraryDocument> _deletedDocuments;

        #endregion Members

        #region Constructors

        public Library() {
        }

        /// <summary>
        /// Each folder is copied through LibraryFolder's copy constructor; the deleted lists become
        /// new lists holding the same strings and document objects, and a null list stays null so
        /// the lazy getters still work. A null source gives an empty library.
        /// </summary>
        public Library(Library copy) {
            if (copy != null) {
                DisplayName = copy.DisplayName;
                IsLibraryOwner = copy.IsLibraryOwner;
                IsLibraryManager = copy.IsLibraryManager;
                LastUpdatedDate = copy.LastUpdatedDate;
                if (copy.ContainsLibraryFolder) {
                    foreach (LibraryFolder folder in copy.LibraryFolders) {
                        LibraryFolders.Add(new LibraryFolder(folder));
                    }
                }

                _deletedFolders = copy._deletedFolders != null ? new List<string>(copy._deletedFolders) : null;
                _deletedDocuments = copy._deletedDocuments != null ? new List<LibraryDocument>(copy._deletedDocuments) : null;
            }
        }

        #endregion Constructors

        #region Properties

        public string DisplayName { get; set; }

        public bool IsLibraryOwner { get; set; }

        public bool IsLibraryManager { get; set; }

        public DateTime LastUpdatedDate { get; set; }

        /// <summary>
        /// The setter may store null; the next read then replaces it with a new empty list, so
        /// callers of the getter never see null.
        /// </summary>
        public List<string> DeletedFolders {
            get {
                if (_deletedFolders == null) {
                    _deletedFolders = new List<string>();
                }
                return _deletedFolders;
            }

            set {
                _deletedFolders = value;
            }
        }

        public List<LibraryDocument> DeletedDocuments {
            get {
                if (_deletedDocuments == null) {
                    _deletedDocuments = new List<LibraryDocument>();
                }
                return _deletedDocuments;
            }
            set {
                _deletedDocuments = value;
            }
        }

        public List<LibraryFolder> LibraryFolders {
            get {
                if (_libraryFolders == null) {
                    _libraryFolders = new List<LibraryFolder>();
                }
                return _libraryFolders;
            }
            set {
                _libraryFolders = value;
            }
        }

        /// <summary>
        /// Used as a guard throughout so queries return empty results without creating the folder
        /// list.
        /// </summary>
        public bool ContainsLibraryFolder => _libraryFolders != null && _libraryFolders.Count > 0;

        /// <summary>
        /// Sums the sizes each top-level folder reports; an empty library gives 0.
        /// </summary>
        public long Size {
            get {
                long size = 0;
                if (ContainsLibraryFolder) {
                    foreach (LibraryFolder folder in this.LibraryFolders) {
                        size += folder.Size;
                    }
                }
                return size;
            }
        }

        #endregion Properties

        #region Method

        /// <summary>
        /// Matching lowercases both sides, so "Reports" finds a folder named "REPORTS"; only
        /// top-level folders are searched and the first match wins. A null or empty name returns
        /// null.
        /// </summary>
        public LibraryFolder GetFolder(string folderName) {
            if (ContainsLibraryFolder && !string.IsNullOrEmpty(folderName)) {
                folderName = folderName.ToLower();
                return LibraryFolders.FirstOrDefault(p => p.Name.ToLower() == folderName);
            }

            return null;
        }

        /// <summary>
        /// A path such as "A/B/C" finds "A" at the top level and then asks that folder for "B/C"
        /// recursively. A slash at position 0 or as the last character, as in "/A" or "A/", makes
        /// the whole string be looked up as a single name.
        /// </summary>
        public LibraryFolder GetFolder(string folderName, bool recursively) {
            if (string.IsNullOrEmpty(folderName) || !recursively) {
                return this.GetFolder(folderName);
            }

            int slashIndex = folderName.IndexOf('/');
            if (!(slashIndex > 0 && slashIndex + 1 < folderName.Length)) {
                return this.GetFolder(folderName);
            }

            string currentFolderName = folderName.Substring(0, slashIndex).Trim('/');
            LibraryFolder currentFolder = this.GetFolder(currentFolderName);
            if (currentFolder == null) {
                return null;
            }

            return currentFolder.GetFolder(folderName.Substring(slashIndex + 1), recursively: true);
        }

        /// <summary>
        /// For ["A", "B"], "A" is found at the top level and the remaining names are passed to that
        /// folder; any missing step returns null.
        /// </summary>
        public LibraryFolder GetFolder(List<string> folderNames) {
            if (folderNames != null && folderNames.Count > 0) {
                LibraryFolder libraryFolder = this.GetFolder(folderNames[0]);
                if (libraryFolder != null) {
                    return folderNames.Count > 1 ? libraryFolder.GetFolder(folderNames.GetRange(1, folderNames.Count - 1)) : libraryFolder;
                }
            }
            return null;
        }

        public void UpdateDocumentReadOnly() {
            if (ContainsLibraryFolder) {
                foreach (LibraryFolder libraryFolder in LibraryFolders) {
                    libraryFolder.UpdateDocumentReadOnly();
                }
            }
        }

        /// <summary>
        /// Concatenates the read-only folder names each top-level folder reports, in folder order.
        /// </summary>
        public List<string> GetReadOnlyFolders() {
            return !ContainsLibraryFolder ? new List<string>() : LibraryFolders.SelectMany(p => p.GetReadOnlyFolders()).ToList();
        }

        public List<LibraryFolder> GetFolders() {
            return !ContainsLibraryFolder ? new List<LibraryFolder>() : LibraryFolders.SelectMany(entry => entry.GetFolders()).ToList();
        }

        /// <summary>
        /// The result is ordered by the number of '/' characters in RootName, so shallower folders
        /// come first. OrderBy is stable, so folders at equal depth keep their traversal order.
        /// </summary>
        public List<LibraryFolder> GetRenamedFolders() {
            return !ContainsLibraryFolder ? new List<LibraryFolder>() : LibraryFolders.SelectMany(p => p.GetRenamedFolders()).OrderBy(f => f.RootName.Count(p => p == '/')).ToList();
        }

        /// <summary>
        /// SetIsSaved and then SetFolderIsSaved are called on each top-level folder.
        /// </summary>
        public void SetFolderIsSaved() {
            if (ContainsLibraryFolder) {
                foreach (LibraryFolder libraryFolder in LibraryFolders) {
                    libraryFolder.SetIsSaved();
                    libraryFolder.SetFolderIsSaved();
                }
            }
        }

        public void ResetAllRootOldName() {
            if (ContainsLibraryFolder) {
                foreach (LibraryFolder libraryFolder in LibraryFolders) {
                    libraryFolder.ResetAllRootOldName();
                }
            }
        }

        public bool ContainsFolder(string folderName) {
            return GetFolder(folderName) != null;
        }

        /// <summary>
        /// The lookup is case-insensitive and covers only top-level folders; an unknown name does
        /// nothing.
        /// </summary>
        public void RemoveFolder(string folderName) {
            if (ContainsLibraryFolder) {
                LibraryFolder libraryFolder = GetFolder(folderName);
                if (libraryFolder != null) {
                    LibraryFolders.Remove(libraryFolder);
                }
            }
        }

        /// <summary>
        /// Appends a counter starting at 1, comparing case-insensitively against top-level names
        /// only; with "Docs" and "Docs1" taken, "Docs" yields "Docs2".
        /// </summary>
        public string GetUnusedName(string folderName) {
            string name = folderName;
            int i = 1;

            while (ContainsFolder(name)) {
                name = folderName + i.ToString();
                i++;
            }

            return name;
        }

        /// <summary>
        /// Flattens every document from every folder into a new list. The id and name searches
        /// below rebuild this list on each call.
        /// </summary>
        public List<LibraryDocument> GetAllLibraryDocuments() {
            return !ContainsLibraryFolder ? new List<LibraryDocument>() : LibraryFolders.SelectMany(p => p.GetAllLibraryDocuments()).ToList();
        }

        public string GetNextId() {
            return RandomUtil.GetGUID();
        }

        /// <summary>
        /// rootName is walked as a '/' path, and the document is then looked up by name inside that
        /// folder only.
        /// </summary>
        public LibraryDocument GetDocumentByRootNameAndName(string rootName, string name) {
            LibraryDocument document = null;
            LibraryFolder folder = GetFolder(rootName, true);
            if (folder != null) {
                document = folder.GetDocumentByName(name);
            }
            return document;
        }

        public List<SearchResultEntry> SearchDocuments(string search) {
            return !ContainsLibraryFolder ? new List<SearchResultEntry>() : LibraryFolders.SelectMany(p => p.SearchDocuments(search)).ToList();
        }

        /// <summary>
        /// Unlike folder names, document names are compared case-sensitively across the whole
        /// library; with "Memo" and "Memo1" present, "Memo" yields "Memo2".
        /// </summary>
        public string GetUnusedDocumentName(string name) {
            string unusedName = name;
            int counter = 1;
            List<LibraryDocument> allLibraryDocuments = GetAllLibraryDocuments();
            while (allLibraryDocuments.Where(e => e.Name.Equals(unusedName)).Any()) {
                unusedName = name + counter.ToString();
                ++counter;
            }
            return unusedName;
        }

        /// <summary>
        /// This is a linear scan over the flattened document list, with an exact, case-sensitive id
        /// comparison.
        /// </summary>
        public bool ContainsDocumentById(string id) {
            return this.GetAllLibraryDocuments().Where(delegate (LibraryDocument e) {
                return e.Id.Equals(id);
            }).Any();
        }

        public LibraryDocument GetDocumentById(string id) {
            return this.GetAllLibraryDocuments().Where(delegate (LibraryDocument e) {
                return e.Id.Equals(id);
            }).FirstOrDefault();
        }

        /// <summary>
        /// Reads only up to the first element: the result is true when the file exists and that
        /// element's local name is Library. Any exception while opening or reading yields false.
        /// </summary>
        public static bool IsLibraryFile(string pathSource) {
            bool returnValue = false;

            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource)) {
                try {
                    using (XmlTextReader xmlReader = new XmlTextReader(pathSource)) {
                        if (xmlReader.MoveToContent() == XmlNodeType.Element && xmlReader.LocalName == XML_ELEMENT_LIBRARY) {
                            returnValue = true;
                        }
                    }
                } catch { }
            }

            return returnValue;
        }

        /// <summary>
        /// Inserts after every sibling whose name compares less than or equal to the new one, so
        /// equal names keep arrival order. For example, with ["a", "c"] and "b", "a" advances the
        /// index to 1, "c" stops the loop, and "b" lands at 1.
        /// </summary>
        public void AddDocumentToFolder(LibraryDocument document, LibraryFolder parent) {
            if (document != null && parent != null) {
                document.Parent = parent;
                int index = 0;
                for (int i = 0; i < parent.LibraryDocuments.Count; i++) {
                    if (string.Compare(parent.LibraryDocuments[i].Name, document.Name) > 0) {
                        break;
                    }

                    index++;
                }

                if (index < parent.LibraryDocuments.Count) {
                    parent.LibraryDocuments.Insert(index, document);
                } else {
                    parent.LibraryDocuments.Add(document);
                }
            }
        }

        public void RemoveDocumentFromFolder(LibraryDocument document, LibraryFolder parent) {
            if (document != null && parent != null) {
                parent.LibraryDocuments.Remove(document);
            }
        }

        /// <summary>
        /// A null Parent means the folder sits at the top level, and a null destination moves it
        /// there. Insertion uses the same sorted scan as AddDocumentToFolder, culture-sensitive via
        /// string.Compare.
        /// </summary>
        public void MoveFolder(LibraryFolder libraryFolder, LibraryFolder parentDestination) {
            if (libraryFolder != null) {
                List<LibraryFolder> source = libraryFolder.Parent != null ? libraryFolder.Parent.LibraryFolders : LibraryFolders;
                source.Remove(libraryFolder);
                libraryFolder.Parent = parentDestination;
                List<LibraryFolder> destination = parentDestination != null ? parentDestination.LibraryFolders : LibraryFolders;
                int index = 0;
                for (int i = 0; i < destination.Count; i++) {
                    if (string.Compare(destination[i].Name, libraryFolder.Name) > 0) {
                        break;
                    }

                    index++;
                }

                if (index < destination.Count) {
                    destination.Insert(index, libraryFolder);
                } else {
                    destination.Add(libraryFolder);
                }
            }
        }

        /// <summary>
        /// The document is found anywhere in the library by id, then removed from parentSource and
        /// inserted in name order into parentDestination, which becomes its Parent.
        /// </summary>
        public void MoveDocument(string id, LibraryFolder parentSource, LibraryFolder parentDestination) {
            if (!string.IsNullOrEmpty(id) && parentSource != null && parentDestination != null) {
                LibraryDocument document = GetDocumentById(id);
                if (document != null) {
                    RemoveDocumentFromFolder(document, parentSource);
                    AddDocumentToFolder(document, parentDestination);
                }
            }
        }

        /// <summary>
        /// Removal uses the document's own Parent rather than a caller-supplied folder; documents
        /// without a Parent are left alone.
        /// </summary>
        public void RemoveDocumentById(string id, bool addToDeletedDocument) {
            LibraryDocument libraryDocument = GetAllLibraryDocuments().Where(e => e.Id.Equals(id)).FirstOrDefault();
            if (libraryDocument != null && libraryDocument.Parent != null) {
                if (addToDeletedDocument) {
                    DeletedDocuments.Add(libraryDocument);
                }

                libraryDocument.Parent.LibraryDocuments.Remove(libraryDocument);
            }
        }

        /// <summary>
        /// Iterates over a copy because removing from LibraryFolders inside a foreach over it would
        /// throw. Each folder is emptied first, so a folder holding only empty subfolders is
        /// removed too.
        /// </summary>
        public void RemoveEmptyFolders() {
            if (ContainsLibraryFolder) {
                foreach (LibraryFolder subFolder in new List<LibraryFolder>(LibraryFolders)) {
                    subFolder.RemoveEmptyFolders();
                    if (subFolder.LibraryFolders.Count == 0 && subFolder.LibraryDocuments.Count == 0) {
                        this.LibraryFolders.Remove(subFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the default culture-sensitive string ordering, like the sorted inserts. An empty
        /// list is replaced by null, which the lazy getter turns back into an empty list when read.
        /// </summary>
        public void OrderFoldersAndDocuments() {
            LibraryFolders = ContainsLibraryFolder ? LibraryFolders.OrderBy(p => p.Name).ToList() : null;
            if (ContainsLibraryFolder) {
                foreach (LibraryFolder folder in LibraryFolders) {
                    folder.OrderFoldersAndDocuments();
                }
            }
        }

        #endregion Methods

        #region IXmlSerializable

        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// IsEmptyElement must be captured before ReadStartElement moves past the start tag; a
        /// self-closing Library has no end tag, so ReadEndElement is skipped for it.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmptyElement = reader.IsEmptyElement;
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                LastUpdatedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_UPDATED_DATE]);
                IsLibraryOwner = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_LIBRARY_OWNER]);
                IsLibraryManager = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_LIBRARY_MANAGER]);

                reader.ReadStartElement();
                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_FOLDER) {
                            LibraryFolder library = new LibraryFolder();
                            library.ReadXml(reader);
                            library.ResetOldName();
                            // Duplicate folder names, compared case-insensitively, keep the first
                            // folder read and discard later ones along with their contents.
                            if (!ContainsFolder(library.Name)) {
                                LibraryFolders.Add(library);
                            }

                        } else if (reader.LocalName == XML_ELEMENT_LIBRARY_ENTRY || reader.LocalName == XML_ELEMENT_PROFILE) {
                            // Entries can create their target folder on demand, so a later Folder
                            // element with the same name is dropped by the check above.
                            ReadLibraryDocument(reader);

                        } else if (reader.LocalName == XML_ELEMENT_READ_ONLY_ROOT) {
                            // The lookup happens immediately, so the flag only applies when the
                            // matching top-level Folder element appeared earlier; unknown names
                            // are ignored.
                            string folderName = reader.ReadElementString();
                            LibraryFolder folder = GetFolder(folderName);
                            if (folder != null) {
                                folder.IsReadOnly = true;
                            }

                        } else if (reader.LocalName == XML_ELEMENT_WRITE_ONLY_ROOT) {
                            string folderName = reader.ReadElementString();
                            LibraryFolder folder = GetFolder(folderName);
                            if (folder != null) {
                                folder.IsWriteOnly = true;
                            }

                        } else {
                            // Skip consumes the whole unhandled element, including its children,
                            // so the loop resumes at the next sibling.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// LastUpdatedDate is written from the current clock, not from the property. Boolean flags
        /// are written only when true and DisplayName only when non-empty. The deleted lists and
        /// the root flag elements are not written here.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            if (!string.IsNullOrEmpty(DisplayName)) {
                writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_UPDATED_DATE, DateTime.Now.ToString(DateUtil.StandardFormat));

            if (IsLibraryOwner) {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_LIBRARY_OWNER, IsLibraryOwner.ToString());
            }

            if (IsLibraryManager) {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_LIBRARY_MANAGER, IsLibraryManager.ToString());
            }

            if (ContainsLibraryFolder) {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FOLDER, LibraryFolders);
            }
        }

        /// <summary>
        /// FilePath has to be read before document.ReadXml, because that call moves the reader past
        /// the element and its attributes.
        /// </summary>
        private void ReadLibraryDocument(XmlReader reader) {
            LibraryDocument document = new LibraryDocument();
            string folderName = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_FILE_PATH]) ? this.GetFolderName(reader[XML_ATTRIBUTE_FILE_PATH]) : string.Empty;
            document.ReadXml(reader);
            if (string.IsNullOrEmpty(folderName)) {
                // Documents with no usable folder segment go to a folder whose name comes from the
                // resource file. It is created on first use and reused, through the
                // case-insensitive lookup, by later entries.
                folderName = ResourceUtil.GetResource(Resource.ResourceManager, "namUnclassifiedLibraryDocumentFolderName");
            }
            LibraryFolder folder = GetFolder(folderName);
            if (folder == null) {
                folder = new LibraryFolder(folderName);
                LibraryFolders.Add(folder);
            }

            document.Parent = folder;
            document.ResetOldName();
            folder.LibraryDocuments.Add(document);
        }

        /// <summary>
        /// Backslashes are normalised to '/' and empty segments dropped. A path whose directory
        /// part is "Reports/2020" gives "Reports", while a directory with a single segment gives an
        /// empty string and so the fallback folder.
        /// </summary>
        private string GetFolderName(string filePath) {
            string[] names = FileUtil.GetDirectoryFromFilePath(filePath).Replace('/', '\\').Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            return names.Length > 1 ? names[0] : string.Empty;
        }

        #endregion IXmlSerializable
    }
}
