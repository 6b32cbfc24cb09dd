/*
 * Represents a folder tree of the document library. Each folder owns lists of sub folders and
 * documents, and each child points back to its folder, so paths such as "root/docs/old" are built
 * by walking up through the parents. Lookups by name or path, recursive listing and search, and
 * whole-tree operations (spreading read-only flags, marking as saved, resetting old names, pruning
 * empty folders, sorting) all recurse from the folder they are called on. After SetIsSaved, first
 * changes of Name and Parent are kept in OldName and OldRootName, as LibraryDocument does. ReadXml
 * builds the tree and its parent links from nested Folder and Document elements.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A folder of the document library, holding sub folders and documents.
    /// Root structure is like root/uppestLibraryFolder.../parent.
    /// </summary>
    public class LibraryFolder : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_CREATOR = "Creator";
        public const string XML_ATTRIBUTE_LAST_CONTRIBUTOR = "LastContributor";
        public const string XML_ATTRIBUTE_CREATION_DATE = "CreationDate";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";
        public const string XML_ATTRIBUTE_IS_WRITE_ONLY = "IsWriteOnly";
        public const string XML_ELEMENT_FOLDER = "Folder";
        public const string XML_ELEMENT_DOCUMENT = "Document";

        #endregion


        #region FIELDS

        /// <summary>
        /// Set by SetIsSaved, or by a parent's SetFolderIsSaved; until it is set, renames and moves
        /// of this folder are not recorded.
        /// </summary>
        private bool _isSaved;
        private string _name;
        /// <summary>
        /// The back link used by RootName and the path methods; null marks the root of the tree.
        /// </summary>
        private LibraryFolder _parent;
        /// <summary>
        /// Both child lists are created lazily. A null list and an empty list both mean "no
        /// children", as the Contains properties check.
        /// </summary>
        private List<LibraryFolder> _libraryFolders;
        private List<LibraryDocument> _libraryDocuments;

        #endregion


        #region CONSTRUCTORS

        public LibraryFolder()
        {
        }

        public LibraryFolder(string name)
            : this(name, null)
        {
        }

        public LibraryFolder(string name, LibraryFolder parent)
        {
            _name = name;
            _parent = parent;
        }

        /// <summary>
        /// Copies the folder recursively. Sub folders and documents are copied and attached to the
        /// new folder. The copy itself keeps the source's parent reference but is not added to that
        /// parent's LibraryFolders.
        /// </summary>
        public LibraryFolder(LibraryFolder copy)
        {
            if (copy != null)
            {
                _isSaved = copy._isSaved;
                _name = copy._name;
                OldName = copy.OldName;
                OldRootName = copy.OldRootName;
                _parent = copy._parent;
                Creator = copy.Creator;
                LastContributor = copy.LastContributor;
                CreationDate = copy.CreationDate;
                LastModifiedDate = copy.LastModifiedDate;
                IsReadOnly = copy.IsReadOnly;
                IsWriteOnly = copy.IsWriteOnly;
                if (copy.ContainsLibraryFolder)
                {
                    foreach (LibraryFolder libraryFolder in copy.LibraryFolders)
                    {
                        // _parent is set directly, so a saved flag copied from the source does not
                        // turn the new parent link into a recorded move.
                        LibraryFolders.Add(new LibraryFolder(libraryFolder) { _parent = this });
                    }
                }
                if (copy.ContainsLibraryDocument)
                {
                    foreach (LibraryDocument libraryDocument in copy.LibraryDocuments)
                    {
                        // Each document is copied without its folder and then attached to this
                        // copy.
                        LibraryDocuments.Add(new LibraryDocument(libraryDocument, false) { Parent = this });
                    }
                }
            }
        }

        #endregion


        #region PROPERTIES

        /// <summary>
        /// Name of the folder; a saved folder keeps its former name in OldName until ResetOldName.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Only the first rename after saving is recorded; later renames keep the earliest
                // name until ResetOldName.
                if (_isSaved && OldName == null && _name != value)
                {
                    OldName = _name;
                }
                _name = value;
            }
        }

        public string OldName { get; private set; }

        public string OldRootName { get; private set; }

        /// <summary>
        /// Parent folder; a saved folder keeps its former root name in OldRootName until ResetOldName.
        /// </summary>
        public LibraryFolder Parent
        {
            get { return _parent; }
            set
            {
                // Only the old path is kept, not the old parent object. It is read before _parent
                // changes, so it names the folder being left.
                if (_isSaved && OldRootName == null && _parent != value)
                {
                    OldRootName = RootName;
                }
                _parent = value;
            }
        }

        public string Creator { get; set; }

        public string LastContributor { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsWriteOnly { get; set; }

        /// <summary>
        /// Gets root's name of the library folder.
        /// </summary>
        public string RootName
        {
            // A root folder gives "" and a direct child of root folder "root" gives "root", so
            // this is the path of the parent without this folder's own name.
            get { return _parent == null ? string.Empty : _parent.GetRootNameAndName(); }
        }

        public bool IsSaved
        {
            get { return _isSaved; }
        }

        public List<LibraryFolder> LibraryFolders
        {
            get
            {
                if (_libraryFolders == null)
                {
                    _libraryFolders = new List<LibraryFolder>();
                }
                return _libraryFolders;
            }
            set { _libraryFolders = value; }
        }

        public bool ContainsLibraryFolder
        {
            get { return _libraryFolders != null && _libraryFolders.Count > 0; }
        }

        public List<LibraryDocument> LibraryDocuments
        {
            get
            {
                if (_libraryDocuments == null)
                {
                    _libraryDocuments = new List<LibraryDocument>();
                }
                return _libraryDocuments;
            }
            set { _libraryDocuments = value; }
        }

        public bool ContainsLibraryDocument
        {
            get { return _libraryDocuments != null && _libraryDocuments.Count > 0; }
        }

        /// <summary>
        /// Size of the documents of the folder and of its sub folders.
        /// </summary>
        public long Size
        {
            get
            {
                // A recursive total of document sizes over the whole subtree; a folder with no
                // documents anywhere below gives 0.
                long size = ContainsLibraryDocument ? LibraryDocuments.Sum(p => p.Size) : 0;
                if (ContainsLibraryFolder)
                {
                    size += LibraryFolders.Sum(p => p.Size);
                }
                return size;
            }
        }

        #endregion


        #region METHODS

        public string GetRootNameAndName()
        {
            string rootName = RootName;
            // A root folder returns just its name, for example "root", and its child "docs"
            // returns "root/docs".
            return rootName + (!string.IsNullOrEmpty(rootName) ? "/" : string.Empty) + Name;
        }

        public string GetOldRootNameAndName()
        {
            // Uses this folder's recorded old path, or else the parent's old path rebuilt
            // recursively. For example, if saved folder "x" under "root" is renamed to "a", then
            // its child "b" gives "root/x/b".
            string rootName = OldRootName ?? (_parent != null ? _parent.GetOldRootNameAndName() : string.Empty);
            string name = OldName ?? Name;
            return rootName + (!string.IsNullOrEmpty(rootName) ? "/" : string.Empty) + name;
        }

        public void SetAllProperties(string creator, string lastContributor, bool isReadOnly, bool isWriteOnly)
        {
            Creator = creator;
            LastContributor = lastContributor;
            IsReadOnly = isReadOnly;
            IsWriteOnly = isWriteOnly;
            // DateTime.Now is read once, so both dates are the same local time.
            CreationDate = DateTime.Now;
            LastModifiedDate = CreationDate;
        }

        public LibraryFolder GetFolder(string folderName)
        {
            if (ContainsLibraryFolder && !string.IsNullOrEmpty(folderName))
            {
                // Both sides are lowercased with the current culture, so the match ignores case.
                // Only direct children are searched, and the first match is returned.
                folderName = folderName.ToLower();
                return LibraryFolders.FirstOrDefault(p => p.Name != null && p.Name.ToLower() == folderName);
            }
            return null;
        }

        public LibraryFolder GetFolder(string folderName, bool recursively)
        {
            // Without recursion the whole string is one child name, so "a/b" looks for a child
            // literally named "a/b".
            if (string.IsNullOrEmpty(folderName) || !recursively)
            {
                return GetFolder(folderName);
            }
            // Empty segments are dropped, so "a//b/" becomes ["a", "b"]. The path is relative to
            // this folder and must not start with this folder's own name.
            return GetFolder(folderName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList());
        }

        public LibraryFolder GetFolder(List<string> folderNames)
        {
            if (folderNames != null && folderNames.Count > 0)
            {
                // Walks down one level per name: ["docs", "old"] finds child "docs" and then asks
                // it for "old". A missing level gives null.
                LibraryFolder libraryFolder = GetFolder(folderNames[0]);
                if (libraryFolder != null)
                {
                    // GetRange copies the remaining names at each level, so a path of n names
                    // makes n-1 list copies.
                    return folderNames.Count > 1 ? libraryFolder.GetFolder(folderNames.GetRange(1, folderNames.Count - 1)) : libraryFolder;
                }
            }
            // An empty or null list gives null, not this folder.
            return null;
        }

        public List<LibraryFolder> GetFolders()
        {
            // Pre-order traversal: this folder comes first, then each sub folder's subtree in list
            // order.
            List<LibraryFolder> result = new List<LibraryFolder> { this };
            if (ContainsLibraryFolder)
            {
                result.AddRange(LibraryFolders.SelectMany(p => p.GetFolders()));
            }
            return result;
        }

        public List<LibraryFolder> GetRenamedFolders()
        {
            List<LibraryFolder> result = new List<LibraryFolder>();
            // This folder is included when it has a recorded rename or move; each descendant is
            // checked on its own, whatever its parent's state.
            if (OldName != null || OldRootName != null)
            {
                result.Add(this);
            }
            if (ContainsLibraryFolder)
            {
                result.AddRange(LibraryFolders.SelectMany(p => p.GetRenamedFolders()));
            }
            return result;
        }

        public List<string> GetReadOnlyFolders()
        {
            List<string> result = new List<string>();
            // Only the folder's own flag is checked. Inherited read-only status shows here only
            // after UpdateDocumentReadOnly has set it on the descendants.
            if (IsReadOnly)
            {
                result.Add(GetRootNameAndName());
            }
            if (ContainsLibraryFolder)
            {
                result.AddRange(LibraryFolders.SelectMany(p => p.GetReadOnlyFolders()));
            }
            return result;
        }

        /// <summary>
        /// Names of the folders and documents directly in this folder.
        /// </summary>
        public List<string> GetAllChildrenNames()
        {
            // Direct children only, folders first and then documents. Null names are included as
            // they are.
            List<string> result = ContainsLibraryFolder ? LibraryFolders.Select(p => p.Name).ToList() : new List<string>();
            if (ContainsLibraryDocument)
            {
                result.AddRange(LibraryDocuments.Select(p => p.Name));
            }
            return result;
        }

        public List<LibraryDocument> GetAllLibraryDocuments()
        {
            // A new list, so callers can change it without touching the tree. It holds this
            // folder's documents first, then each sub folder's documents, depth-first.
            List<LibraryDocument> result = ContainsLibraryDocument ? new List<LibraryDocument>(LibraryDocuments) : new List<LibraryDocument>();
            if (ContainsLibraryFolder)
            {
                result.AddRange(LibraryFolders.SelectMany(p => p.GetAllLibraryDocuments()));
            }
            return result;
        }

        /// <summary>
        /// Documents of the folder (and of its sub folders when recursive) whose name matches the pattern
        /// (a regular expression, or a file pattern with * and ?).
        /// </summary>
        public List<LibraryDocument> ListLibraryFolder(bool recursive, string filenamePattern, bool useRegex)
        {
            Regex regex = null;
            if (!string.IsNullOrEmpty(filenamePattern))
            {
                // In wildcard mode, Regex.Escape turns * into \* and ? into \?, and these are then
                // replaced. For example "*.txt" becomes "^.*\.txt$", which matches "a.TXT" because
                // case is ignored. A regex pattern is not anchored, so it can match anywhere in
                // the name, and an invalid one makes the Regex constructor throw.
                regex = useRegex
                    ? new Regex(filenamePattern, RegexOptions.IgnoreCase)
                    : new Regex("^" + Regex.Escape(filenamePattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
            }

            // The non-recursive branch copies the direct documents; reading LibraryDocuments here
            // creates the list if it is missing.
            List<LibraryDocument> documents = recursive ? GetAllLibraryDocuments() : new List<LibraryDocument>(LibraryDocuments);
            // A null or empty pattern returns every document; documents with a null name never
            // match a pattern.
            return regex == null ? documents : documents.Where(p => p.Name != null && regex.IsMatch(p.Name)).ToList();
        }

        /// <summary>
        /// Documents of the folder whose name matches the regular expression.
        /// </summary>
        public List<LibraryDocument> ListFileInFolder(Regex regex)
        {
            // The regex is used only when documents exist; only direct documents are searched, not
            // sub folders.
            return !ContainsLibraryDocument ? new List<LibraryDocument>() : LibraryDocuments.Where(p => p.Name != null && regex.IsMatch(p.Name)).ToList();
        }

        public bool ContainsDocument(string name)
        {
            return GetDocumentByName(name) != null;
        }

        public LibraryDocument GetDocumentByName(string name)
        {
            if (ContainsLibraryDocument && !string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                // Matches ignore case in the same way as GetFolder, and the first matching
                // document is returned.
                return LibraryDocuments.FirstOrDefault(p => p.Name != null && p.Name.ToLower() == name);
            }
            return null;
        }

        /// <summary>
        /// Gets a name that no document or sub folder of the folder uses yet.
        /// </summary>
        public string GetUnusedName(string name)
        {
            string result = name;
            int i = 1;
            // A name counts as used if any direct document or sub folder has it, ignoring case.
            while (ContainsDocument(result) || GetFolder(result) != null)
            {
                // The counter is appended after the whole name, extension included: with "a.txt"
                // taken, the result is "a.txt1", then "a.txt2". An empty name is returned as it
                // is, because both lookups reject it.
                result = name + i.ToString();
                i++;
            }
            return result;
        }

        public List<SearchResultEntry> SearchDocuments(string search)
        {
            List<SearchResultEntry> result = new List<SearchResultEntry>();
            if (string.IsNullOrEmpty(search))
            {
                // An empty search returns no results rather than every document.
                return result;
            }
            search = search.ToLower();
            foreach (LibraryDocument document in GetAllLibraryDocuments())
            {
                if (document.Name != null && document.Name.ToLower().Contains(search))
                {
                    // Each hit records its folder path, name, shortcut flag and type, with the
                    // document Id as UniqueId. Matching is a case-insensitive substring test over
                    // the whole subtree.
                    result.Add(new SearchDocumentResultEntry(document.RootName, document.Name, document.IsShortcut, document.Type) { UniqueId = document.Id });
                }
            }
            return result;
        }

        /// <summary>
        /// Documents of a read-only folder are read-only.
        /// </summary>
        public void UpdateDocumentReadOnly()
        {
            // A read-only folder makes all its direct documents read-only. Flags already true are
            // never cleared.
            if (IsReadOnly && ContainsLibraryDocument)
            {
                foreach (LibraryDocument document in LibraryDocuments)
                {
                    document.IsReadOnly = true;
                }
            }
            if (ContainsLibraryFolder)
            {
                foreach (LibraryFolder folder in LibraryFolders)
                {
                    // The OR keeps a sub folder that is already read-only read-only under a
                    // writable parent. The flag is set before recursing so the sub folder's
                    // documents see it.
                    folder.IsReadOnly |= IsReadOnly;
                    folder.UpdateDocumentReadOnly();
                }
            }
        }

        public void SetIsSaved()
        {
            // Marks only this folder; SetFolderIsSaved marks its contents.
            _isSaved = true;
        }

        /// <summary>
        /// Marks the sub folders and the documents as saved.
        /// </summary>
        public void SetFolderIsSaved()
        {
            // This folder itself is not marked, so call SetIsSaved on it as well to track its own
            // renames.
            if (ContainsLibraryDocument)
            {
                foreach (LibraryDocument document in LibraryDocuments)
                {
                    document.SetIsSaved();
                }
            }
            if (ContainsLibraryFolder)
            {
                foreach (LibraryFolder folder in LibraryFolders)
                {
                    // Each sub folder is marked before recursing, so the whole subtree tracks
                    // renames once this call returns.
                    folder.SetIsSaved();
                    folder.SetFolderIsSaved();
                }
            }
        }

        public void ResetOldName()
        {
            OldName = null;
            // A folder keeps no old parent object, so clearing these two ends its tracking until
            // the next change.
            OldRootName = null;
        }

        /// <summary>
        /// Forgets the former names of the folder, its sub folders and documents.
        /// </summary>
        public void ResetAllRootOldName()
        {
            // Clears this folder and then the whole subtree, its documents included.
            ResetOldName();
            if (ContainsLibraryDocument)
            {
                foreach (LibraryDocument document in LibraryDocuments)
                {
                    document.ResetOldName();
                }
            }
            if (ContainsLibraryFolder)
            {
                foreach (LibraryFolder folder in LibraryFolders)
                {
                    folder.ResetAllRootOldName();
                }
            }
        }

        public void RemoveEmptyFolders()
        {
            if (ContainsLibraryFolder)
            {
                // Loops over a copy because removing from a list while a foreach walks it throws
                // InvalidOperationException.
                foreach (LibraryFolder subFolder in new List<LibraryFolder>(LibraryFolders))
                {
                    // Pruning runs bottom-up, so a folder that holds only empty folders becomes
                    // empty and is removed in the same pass. The folder this is called on is never
                    // removed.
                    subFolder.RemoveEmptyFolders();
                    if (!subFolder.ContainsLibraryFolder && !subFolder.ContainsLibraryDocument)
                    {
                        LibraryFolders.Remove(subFolder);
                    }
                }
            }
        }

        public void OrderFoldersAndDocuments()
        {
            if (ContainsLibraryDocument)
            {
                // Uses the default culture-sensitive string order, with null names first. New
                // lists replace the old ones, so a reference kept to an old list no longer follows
                // the tree.
                LibraryDocuments = LibraryDocuments.OrderBy(p => p.Name).ToList();
            }
            if (ContainsLibraryFolder)
            {
                LibraryFolders = LibraryFolders.OrderBy(p => p.Name).ToList();
                foreach (LibraryFolder folder in LibraryFolders)
                {
                    folder.OrderFoldersAndDocuments();
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement, because an empty element has no end tag to read
                // afterwards.
                bool isEmptyElement = reader.IsEmptyElement;

                // Fields are set directly, so loading never records a rename.
                _name = reader[XML_ATTRIBUTE_NAME];
                Creator = reader[XML_ATTRIBUTE_CREATOR];
                LastContributor = reader[XML_ATTRIBUTE_LAST_CONTRIBUTOR];
                CreationDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_CREATION_DATE]);
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                IsReadOnly = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_READ_ONLY]);
                IsWriteOnly = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_WRITE_ONLY]);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FOLDER)
                        {
                            LibraryFolder folder = new LibraryFolder();
                            folder.ReadXml(reader);
                            // The back link is set after the sub folder has read its own children;
                            // _parent is set directly, so no move is recorded.
                            folder._parent = this;
                            LibraryFolders.Add(folder);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT)
                        {
                            LibraryDocument document = new LibraryDocument();
                            document.ReadXml(reader);
                            // The new document is not saved, so the Parent setter only links it
                            // and records nothing.
                            document.Parent = this;
                            LibraryDocuments.Add(document);
                        }
                        else
                        {
                            // Unknown child elements are skipped whole, so only Folder and
                            // Document elements build the tree.
                            reader.Skip();
                        }
                    }
                    // Children are appended to any lists the folder already has, and ReadXml
                    // accepts folders and documents in any order.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The name is always written. The optional attributes are omitted when empty or false,
            // and ReadXml reads them back as null or false.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (!string.IsNullOrEmpty(Creator))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CREATOR, Creator);
            }
            if (!string.IsNullOrEmpty(LastContributor))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LAST_CONTRIBUTOR, LastContributor);
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_CREATION_DATE, CreationDate.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            if (IsReadOnly)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_READ_ONLY, IsReadOnly.ToString());
            }
            if (IsWriteOnly)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_WRITE_ONLY, IsWriteOnly.ToString());
            }
            if (ContainsLibraryFolder)
            {
                // Sub folders are written before documents, each as a Folder element that carries
                // its own subtree.
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FOLDER, LibraryFolders);
            }
            if (ContainsLibraryDocument)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DOCUMENT, LibraryDocuments);
            }
        }

        #endregion
    }
}
