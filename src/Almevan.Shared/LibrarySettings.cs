/*
 * Holds a library's identity, creation date, size, owner, managers, users, groups and root
 * folders, and round-trips them through IXmlSerializable. The scalar values are attributes of one
 * element, and the members and folders are child elements. ReadXml sends each child to a new User,
 * Group or FolderSettings by its element name. WriteXml writes the attributes first and then only
 * the parts that are set or non-empty, so an absent owner or an empty list writes nothing. The
 * four lists are created lazily by their properties, and the Contains properties test them without
 * creating them.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// The settings of a library of the library server: owner, managers, users, groups and root folders.
    /// </summary>
    public class LibrarySettings : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_CREATED = "Created";
        public const string XML_ATTRIBUTE_SIZE = "Size";
        public const string XML_ELEMENT_OWNER = "Owner";
        public const string XML_ELEMENT_MANAGER = "Manager";
        public const string XML_ELEMENT_USER = "User";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_ROOT_FOLDER = "RootFolder";

        #endregion


        #region FIELDS

        /// <summary>
        /// These stay null until their property is first read. The Contains properties look at the
        /// fields directly, so asking them never allocates a list.
        /// </summary>
        private List<User> _managers;
        private List<User> _users;
        private List<Group> _groups;
        private List<FolderSettings> _rootFolders;

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// Size of the documents of the library, in bytes.
        /// </summary>
        public long Size { get; set; }

        public User Owner { get; set; }

        /// <summary>
        /// The library (folders and documents) these settings are of; not written with the settings.
        /// </summary>
        public Library Library { get; set; }

        /// <summary>
        /// The getter creates an empty list on first read, so callers and ReadXml can Add without a
        /// null check. Setting null only resets the field, and the next read creates a new empty
        /// list.
        /// </summary>
        public List<User> Managers
        {
            get
            {
                if (_managers == null)
                {
                    _managers = new List<User>();
                }
                return _managers;
            }
            set { _managers = value; }
        }

        /// <summary>
        /// This is false for both a null list and an empty one. WriteXml uses it to omit Manager
        /// elements entirely.
        /// </summary>
        public bool ContainsManager
        {
            get { return _managers != null && _managers.Count > 0; }
        }

        public List<User> Users
        {
            get
            {
                if (_users == null)
                {
                    _users = new List<User>();
                }
                return _users;
            }
            set { _users = value; }
        }

        public bool ContainsUser
        {
            get { return _users != null && _users.Count > 0; }
        }

        public List<Group> Groups
        {
            get
            {
                if (_groups == null)
                {
                    _groups = new List<Group>();
                }
                return _groups;
            }
            set { _groups = value; }
        }

        public bool ContainsGroup
        {
            get { return _groups != null && _groups.Count > 0; }
        }

        public List<FolderSettings> RootFolders
        {
            get
            {
                if (_rootFolders == null)
                {
                    _rootFolders = new List<FolderSettings>();
                }
                return _rootFolders;
            }
            set { _rootFolders = value; }
        }

        public bool ContainsRootFolder
        {
            get { return _rootFolders != null && _rootFolders.Count > 0; }
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Sets the parent of every folder of the library.
        /// </summary>
        public void LinkAllParentSubFolder()
        {
            // ContainsRootFolder is tested instead of RootFolders so that a library without
            // folders does not get an empty list allocated.
            if (ContainsRootFolder)
            {
                foreach (FolderSettings folder in RootFolders)
                {
                    // Root folders get no parent, then each folder's own LinkAllParentSubFolder is
                    // called on it.
                    folder.Parent = null;
                    folder.LinkAllParentSubFolder();
                }
            }
        }

        public override string ToString()
        {
            return DisplayName;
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
                bool isEmpty = reader.IsEmptyElement;
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                // The date goes through DateUtil.TryParseWithStandardFormat, the reader's side of
                // the DateUtil.StandardFormat used in WriteXml.
                Created = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_CREATED]);
                long size;
                // A missing or non-numeric Size becomes 0. For example "2048" gives 2048, and
                // "abc" or no attribute gives 0.
                Size = long.TryParse(reader[XML_ATTRIBUTE_SIZE], out size) ? size : 0;
                // The attributes must be read before this call, which moves the reader past the
                // start tag.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Children are matched by local name in any order. A repeated Owner
                        // element replaces the earlier one, and managers, users, groups and root
                        // folders are appended in document order. Each ReadXml called here must
                        // consume its whole element, or this loop would see the same node again.
                        switch (reader.LocalName)
                        {
                            case XML_ELEMENT_OWNER:
                                Owner = new User();
                                Owner.ReadXml(reader);
                                break;
                            case XML_ELEMENT_MANAGER:
                                User manager = new User();
                                manager.ReadXml(reader);
                                Managers.Add(manager);
                                break;
                            case XML_ELEMENT_USER:
                                User user = new User();
                                user.ReadXml(reader);
                                Users.Add(user);
                                break;
                            case XML_ELEMENT_GROUP:
                                Group group = new Group();
                                group.ReadXml(reader);
                                Groups.Add(group);
                                break;
                            case XML_ELEMENT_ROOT_FOLDER:
                                FolderSettings folder = new FolderSettings();
                                folder.ReadXml(reader);
                                RootFolders.Add(folder);
                                break;
                            default:
                                // Unknown elements are skipped whole, so that extra content does
                                // not stop the loop before the end tag.
                                reader.Skip();
                                break;
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes must come before any child element on an XmlWriter, so all five are
            // written first.
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            // Created is written with DateUtil.StandardFormat and read back in ReadXml through
            // DateUtil.TryParseWithStandardFormat.
            writer.WriteAttributeString(XML_ATTRIBUTE_CREATED, Created.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_SIZE, Size.ToString());
            // A null owner writes no Owner element, so reading back leaves Owner null.
            if (Owner != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_OWNER, Owner);
            }
            // Empty lists write nothing. After reading back they are null fields that become empty
            // lists on first access.
            if (ContainsManager)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_MANAGER, Managers);
            }
            if (ContainsUser)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_USER, Users);
            }
            if (ContainsGroup)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_GROUP, Groups);
            }
            if (ContainsRootFolder)
            {
                // Each list is written through XmlUtil under the same element name that ReadXml
                // switches on.
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ROOT_FOLDER, RootFolders);
            }
        }

        #endregion
    }
}
