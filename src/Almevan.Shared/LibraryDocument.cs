/*
 * Holds one library document's metadata and writes it to XML as attributes plus Property child
 * elements. After SetIsSaved, the Name and Parent setters record the first former name and folder
 * in OldName, OldParent and OldRootName. IsRootNameOrNameChanged then reports a pending rename or
 * move until ResetOldName clears them. Paths are built by walking the parent LibraryFolder chain.
 * The copy constructor can leave a copy without its folder, and ReadXml sets the name field
 * directly, so loading a document is never counted as a rename.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A document of the document library (local library or library server): its name, type,
    /// folder, lock and version information.
    /// </summary>
    public class LibraryDocument : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_SHORTCUT_PATH = "ShortcutPath";
        public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";
        public const string XML_ATTRIBUTE_LOCK_OWNER = "LockOwner";
        public const string XML_ATTRIBUTE_CREATOR = "Creator";
        public const string XML_ATTRIBUTE_LAST_CONTRIBUTOR = "LastContributor";
        public const string XML_ATTRIBUTE_CREATION_DATE = "CreationDate";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ATTRIBUTE_SIZE = "Size";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_PROPERTY = "Property";
        public const string XML_ATTRIBUTE_PROPERTY_TYPE = "Type";

        #endregion


        #region FIELDS

        /// <summary>
        /// Set by SetIsSaved or copied from another document; while it is false, renames and moves
        /// are not recorded.
        /// </summary>
        private bool _isSaved;
        private string _name;
        /// <summary>
        /// Kept as a field so that the Parent setter can compare the old folder with the new one
        /// and record it.
        /// </summary>
        private LibraryFolder _parent;
        /// <summary>
        /// Created lazily. Null and empty both mean "no properties", which is what
        /// ContainsPropertyValue checks.
        /// </summary>
        private Dictionary<LibraryDocumentPropertyType, string> _propertyValues;

        #endregion


        #region CONSTRUCTORS

        public LibraryDocument()
        {
        }

        public LibraryDocument(string id, string name)
            : this(id, name, DocumentPackageType.Unknown, null, false)
        {
        }

        public LibraryDocument(string id, string name, DocumentPackageType type)
            : this(id, name, type, null, false)
        {
        }

        /// <summary>
        /// Fields are set directly and a new object is not saved, so no old name or folder is
        /// recorded here.
        /// </summary>
        public LibraryDocument(string id, string name, DocumentPackageType type, LibraryFolder parent, bool isReadOnly)
        {
            Id = id;
            _name = name;
            Type = type;
            _parent = parent;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Creates a copy of a document; the parent folder is copied only when copyParent is set.
        /// </summary>
        public LibraryDocument(LibraryDocument copy, bool copyParent)
        {
            // A null source leaves every member at its default value.
            if (copy != null)
            {
                // The saved flag and old names are copied too, so the copy reports the same
                // pending rename as its source.
                _isSaved = copy._isSaved;
                Id = copy.Id;
                _name = copy._name;
                OldName = copy.OldName;
                OldRootName = copy.OldRootName;
                Type = copy.Type;
                ShortcutPath = copy.ShortcutPath;
                // Without copyParent the copy has no folder, so RootName is empty and
                // GetRootNameAndName returns only the name until Parent is set.
                if (copyParent)
                {
                    _parent = copy._parent;
                    OldParent = copy.OldParent;
                }
                IsReadOnly = copy.IsReadOnly;
                IsDirty = copy.IsDirty;
                LockOwner = copy.LockOwner;
                Creator = copy.Creator;
                LastContributor = copy.LastContributor;
                CreationDate = copy.CreationDate;
                LastModifiedDate = copy.LastModifiedDate;
                Size = copy.Size;
                Version = copy.Version;
                if (copy.ContainsPropertyValue)
                {
                    // A new dictionary with the same entries, so changing either document's
                    // properties leaves the other unchanged. When the source has no properties,
                    // the copy's dictionary stays null.
                    PropertyValues = new Dictionary<LibraryDocumentPropertyType, string>(copy.PropertyValues);
                }
            }
        }

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        /// <summary>
        /// Name of the document; a saved document keeps its former name in OldName until ResetOldName.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Only the first rename after saving is recorded. Renaming "a.txt" to "b.txt" and
                // then to "c.txt" leaves OldName "a.txt". Renaming back to "a.txt" still leaves it
                // set. Assigning the same name records nothing.
                if (_isSaved && OldName == null && _name != value)
                {
                    OldName = _name;
                }
                _name = value;
            }
        }

        public string OldName { get; private set; }

        public DocumentPackageType Type { get; set; }

        public string ShortcutPath { get; set; }

        /// <summary>
        /// Any non-empty ShortcutPath makes the document a shortcut.
        /// </summary>
        public bool IsShortcut
        {
            get { return !string.IsNullOrEmpty(ShortcutPath); }
        }

        /// <summary>
        /// Folder of the document; a saved document keeps its former folder in OldParent/OldRootName until ResetOldName.
        /// </summary>
        public LibraryFolder Parent
        {
            get { return _parent; }
            set
            {
                // Folders are compared by reference. OldRootName is read before _parent changes,
                // so it holds the old folder's path, for example "root/docs" when the document is
                // moved out of docs.
                if (_isSaved && OldParent == null && _parent != value)
                {
                    OldParent = _parent;
                    OldRootName = RootName;
                }
                _parent = value;
            }
        }

        public LibraryFolder OldParent { get; private set; }

        public string OldRootName { get; private set; }

        /// <summary>
        /// Path of the folder of the document (root/folder/.../parent).
        /// </summary>
        public string RootName
        {
            // For a document in folder "docs" under root folder "root" this gives "root/docs"; a
            // document with no folder gives "".
            get { return _parent != null ? _parent.GetRootNameAndName() : string.Empty; }
        }

        public bool IsRootNameOrNameChanged
        {
            // True once a rename or move has been recorded, even if the name or folder was later
            // set back to its old value.
            get { return OldName != null || OldRootName != null; }
        }

        public string Extension
        {
            // The result includes the dot: "report.pdf" gives ".pdf". A name with no extension,
            // and a missing name, both give "".
            get { return !string.IsNullOrEmpty(_name) ? Path.GetExtension(_name) : string.Empty; }
        }

        public bool IsReadOnly { get; set; }

        public bool IsDirty { get; set; }

        public string LockOwner { get; set; }

        public bool IsLocked
        {
            // Any non-empty LockOwner counts as a lock.
            get { return !string.IsNullOrEmpty(LockOwner); }
        }

        public bool IsSaved
        {
            get { return _isSaved; }
        }

        public string Creator { get; set; }

        public string LastContributor { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public long Size { get; set; }

        public string Version { get; set; }

        public Dictionary<LibraryDocumentPropertyType, string> PropertyValues
        {
            get
            {
                if (_propertyValues == null)
                {
                    _propertyValues = new Dictionary<LibraryDocumentPropertyType, string>();
                }
                // Reading this property creates the dictionary, so use ContainsPropertyValue when
                // you only need to check for entries.
                return _propertyValues;
            }
            set { _propertyValues = value; }
        }

        public bool ContainsPropertyValue
        {
            get { return _propertyValues != null && _propertyValues.Count > 0; }
        }

        #endregion


        #region METHODS

        public string GetRootNameAndName()
        {
            string rootName = RootName;
            // The separator is added only when there is a folder path: "root/docs" plus "a.txt"
            // gives "root/docs/a.txt", and no folder gives "a.txt".
            return rootName + (!string.IsNullOrEmpty(rootName) ? "/" : string.Empty) + Name;
        }

        public string GetPropertyValue(LibraryDocumentPropertyType type)
        {
            string value;
            // ContainsPropertyValue is checked first so that a lookup does not allocate the
            // dictionary. A missing type gives null, the same as a stored null.
            return ContainsPropertyValue && PropertyValues.TryGetValue(type, out value) ? value : null;
        }

        public void SetPropertyValue(LibraryDocumentPropertyType type, string value)
        {
            // Replaces any earlier value for the same type and creates the dictionary if needed.
            PropertyValues[type] = value;
        }

        /// <summary>
        /// Marks the document as saved: later renames and moves are tracked.
        /// </summary>
        public void SetIsSaved()
        {
            // Also clears IsDirty. Old names already recorded are kept.
            _isSaved = true;
            IsDirty = false;
        }

        /// <summary>
        /// Forgets the former name and folder (after the rename or move was applied).
        /// </summary>
        public void ResetOldName()
        {
            // All three are cleared together. Because the setters record only when these are null,
            // the next rename or move is recorded again.
            OldName = null;
            OldRootName = null;
            OldParent = null;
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
                // Taken before ReadStartElement because an empty element has no end tag to read
                // later.
                bool isEmptyElement = reader.IsEmptyElement;

                Id = reader[XML_ATTRIBUTE_ID];
                // The field is set directly so that loading into an already saved document does
                // not record OldName.
                _name = reader[XML_ATTRIBUTE_NAME];
                // Unknown is passed as the fallback when the attribute is missing or not
                // recognized.
                Type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_TYPE], DocumentPackageType.Unknown);
                ShortcutPath = reader[XML_ATTRIBUTE_SHORTCUT_PATH];
                IsReadOnly = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_READ_ONLY]);
                LockOwner = reader[XML_ATTRIBUTE_LOCK_OWNER];
                Creator = reader[XML_ATTRIBUTE_CREATOR];
                LastContributor = reader[XML_ATTRIBUTE_LAST_CONTRIBUTOR];
                CreationDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_CREATION_DATE]);
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                long size;
                // A missing attribute gives null, which long.TryParse rejects, so Size becomes 0.
                // Unparsable text also gives 0.
                Size = long.TryParse(reader[XML_ATTRIBUTE_SIZE], out size) ? size : 0;
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Handles one child element per pass; MoveToContent skips whitespace and the
                    // loop ends at this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PROPERTY)
                        {
                            // NONE is the fallback. Properties with unrecognized types all land on
                            // NONE, and each one overwrites the previous, so only the last is
                            // kept.
                            LibraryDocumentPropertyType type = EnumUtil.TryParse(reader[XML_ATTRIBUTE_PROPERTY_TYPE], LibraryDocumentPropertyType.NONE);
                            // ReadElementString returns the text content and moves the reader past
                            // the property's end tag.
                            SetPropertyValue(type, reader.ReadElementString());
                        }
                        else
                        {
                            // Child elements other than Property are skipped whole, including
                            // their content.
                            reader.Skip();
                        }
                    }
                    // Properties are added to any already present; an existing value survives
                    // unless the same type appears again.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Id, Name and Type are always written. The optional attributes below are omitted when
            // empty or false, and ReadXml reads an omitted one back as null or false.
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, DocumentPackageTypeUtil.GetName(Type));
            if (!string.IsNullOrEmpty(ShortcutPath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SHORTCUT_PATH, ShortcutPath);
            }
            if (IsReadOnly)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_IS_READ_ONLY, IsReadOnly.ToString());
            }
            if (!string.IsNullOrEmpty(LockOwner))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LOCK_OWNER, LockOwner);
            }
            if (!string.IsNullOrEmpty(Creator))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CREATOR, Creator);
            }
            if (!string.IsNullOrEmpty(LastContributor))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LAST_CONTRIBUTOR, LastContributor);
            }
            // Both dates and the size are always written, even at their defaults
            // (DateTime.MinValue and 0).
            writer.WriteAttributeString(XML_ATTRIBUTE_CREATION_DATE, CreationDate.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_SIZE, Size.ToString());
            if (!string.IsNullOrEmpty(Version))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            }
            if (ContainsPropertyValue)
            {
                foreach (KeyValuePair<LibraryDocumentPropertyType, string> pair in PropertyValues)
                {
                    writer.WriteStartElement(XML_ELEMENT_PROPERTY);
                    // The key is written as its enum name, and ReadXml parses it back by that
                    // name.
                    writer.WriteAttributeString(XML_ATTRIBUTE_PROPERTY_TYPE, pair.Key.ToString());
                    writer.WriteString(pair.Value);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
