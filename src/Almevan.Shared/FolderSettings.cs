/*
 * Holds one folder of the library server and its sub folders as a tree, and reads and writes that
 * tree as XML through IXmlSerializable. ReadXml builds child FolderSettings, the owner User, and
 * PermissionEntry and NotificationEntry objects from child elements, and links each child folder
 * to this one as Parent. WriteXml writes the same attributes and element names back.
 * LinkAllParentSubFolder restores the Parent links for a tree built another way, and
 * GetFullFolderPath follows those links up to the root.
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
    /// The settings of a folder of the library server: owner, permissions, notifications and sub folders.
    /// </summary>
    public class FolderSettings : IXmlSerializable
    {
        #region CONSTANTS

        /// <summary>
        /// ReadXml and WriteXml share these names, so changing one changes the stored format in
        /// both directions.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_CREATED = "Created";
        public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";
        public const string XML_ATTRIBUTE_LAST_CONTRIBUTOR = "LastContributor";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ELEMENT_OWNER = "Owner";
        public const string XML_ELEMENT_FOLDER_SETTINGS = "FolderSettings";
        public const string XML_ELEMENT_PERMISSION_ENTRY = "PermissionEntry";
        public const string XML_ELEMENT_NOTIFICATION_ENTRY = "NotificationEntry";

        #endregion


        #region FIELDS

        /// <summary>
        /// The lists are created on the first access of their properties. The Contains properties
        /// read these fields directly, so a check does not create an empty list.
        /// </summary>
        private List<FolderSettings> _folders;
        private List<PermissionEntry> _permissions;
        private List<NotificationEntry> _notifications;

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public string Name { get; set; }

        public DateTime Created { get; set; }

        public bool IsReadOnly { get; set; }

        public string LastContributor { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public User Owner { get; set; }

        /// <summary>
        /// The folder holding this folder (null for a root folder); set by LibrarySettings.LinkAllParentSubFolder.
        /// </summary>
        public FolderSettings Parent { get; set; }

        public List<FolderSettings> Folders
        {
            get
            {
                if (_folders == null)
                {
                    _folders = new List<FolderSettings>();
                }
                return _folders;
            }
            set { _folders = value; }
        }

        /// <summary>
        /// WriteXml uses this to skip an empty section, and LinkAllParentSubFolder uses it to stop
        /// at a leaf.
        /// </summary>
        public bool ContainsFolder
        {
            get { return _folders != null && _folders.Count > 0; }
        }

        public List<PermissionEntry> Permissions
        {
            get
            {
                if (_permissions == null)
                {
                    _permissions = new List<PermissionEntry>();
                }
                return _permissions;
            }
            set { _permissions = value; }
        }

        public bool ContainsPermission
        {
            get { return _permissions != null && _permissions.Count > 0; }
        }

        public List<NotificationEntry> Notifications
        {
            get
            {
                if (_notifications == null)
                {
                    _notifications = new List<NotificationEntry>();
                }
                return _notifications;
            }
            set { _notifications = value; }
        }

        public bool ContainsNotification
        {
            get { return _notifications != null && _notifications.Count > 0; }
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Sets the parent of the sub folders, at every depth.
        /// </summary>
        public void LinkAllParentSubFolder()
        {
            // Works depth-first: each child gets its Parent before its own children are linked, so
            // every folder in the tree points to its direct parent.
            if (ContainsFolder)
            {
                foreach (FolderSettings folder in Folders)
                {
                    folder.Parent = this;
                    folder.LinkAllParentSubFolder();
                }
            }
        }

        /// <summary>
        /// Path of the folder from its root folder (root/folder/.../name), as LibraryFolder.GetRootNameAndName writes it.
        /// </summary>
        public string GetFullFolderPath()
        {
            // Recursive up to the folder with no Parent. A root "Docs" holding "Reports" holding
            // "Q1" gives "Docs/Reports/Q1". A folder whose Parent was never set returns only its
            // Name.
            return Parent != null ? Parent.GetFullFolderPath() + "/" + Name : Name;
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
                // Taken before ReadStartElement, which consumes an empty element whole; an empty
                // element has no end tag to read.
                bool isEmpty = reader.IsEmptyElement;
                // The attributes must be read while the reader is still on the start tag, because
                // ReadStartElement moves past them.
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                // Dates use DateUtil's standard format, the same format WriteXml writes.
                Created = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_CREATED]);
                IsReadOnly = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_READ_ONLY]);
                LastContributor = reader[XML_ATTRIBUTE_LAST_CONTRIBUTOR];
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Each branch reads its element fully, so the loop ends on this folder's end
                    // tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_OWNER)
                        {
                            // If several Owner elements appear, the last one read is kept.
                            Owner = new User();
                            Owner.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_FOLDER_SETTINGS)
                        {
                            FolderSettings folder = new FolderSettings();
                            folder.ReadXml(reader);
                            // The parent link is set here, so a tree read from XML gives full
                            // paths without calling LinkAllParentSubFolder.
                            folder.Parent = this;
                            Folders.Add(folder);
                        }
                        else if (reader.LocalName == XML_ELEMENT_PERMISSION_ENTRY)
                        {
                            PermissionEntry permission = new PermissionEntry();
                            permission.ReadXml(reader);
                            Permissions.Add(permission);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOTIFICATION_ENTRY)
                        {
                            NotificationEntry notification = new NotificationEntry();
                            notification.ReadXml(reader);
                            Notifications.Add(notification);
                        }
                        else
                        {
                            // Elements it does not know are skipped together with their content,
                            // so they do not stop the read.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and child elements; the caller writes the enclosing element, as
        /// IXmlSerializable expects. Each section is passed the element name that ReadXml
        /// dispatches on.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_CREATED, Created.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_READ_ONLY, IsReadOnly.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_CONTRIBUTOR, LastContributor);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            // Owner and empty lists are left out, and ReadXml then leaves Owner null and the lists
            // empty.
            if (Owner != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_OWNER, Owner);
            }
            if (ContainsFolder)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_FOLDER_SETTINGS, Folders);
            }
            if (ContainsPermission)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_PERMISSION_ENTRY, Permissions);
            }
            if (ContainsNotification)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_NOTIFICATION_ENTRY, Notifications);
            }
        }

        #endregion
    }
}
