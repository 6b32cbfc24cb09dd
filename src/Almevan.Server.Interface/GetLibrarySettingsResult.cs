  using System;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared;
  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class GetLibrarySettingsResult : CallResult, IXmlSerializable
    {
      #region Constant
      /// <summary>
      /// Names shared by both layouts. The legacy folder and user output writes several of the
      /// ATTRIBUTE constants as element names rather than attributes, so renaming one of them
      /// changes those elements too.
      /// </summary>
      public const string XML_ATTRIBUTE_ID = "Id";

      public const string XML_ATTRIBUTE_NAME = "Name";
      public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
      public const string XML_ATTRIBUTE_CREATED = "Created";

      public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

      public const string XML_ATTRIBUTE_USERNAME = "Username";
      public const string XML_ATTRIBUTE_EMAIL = "Email";
      public const string XML_ATTRIBUTE_FIRST_NAME = "FirstName";
      public const string XML_ATTRIBUTE_LAST_NAME = "LastName";
      public const string XML_ATTRIBUTE_ORGANIZATION = "Organization";

      public const string XML_ATTRIBUTE_LAST_CONTRIBUTOR = "LastContributor";
      public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

      public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";

      public const string XML_ATTRIBUTE_ALERT = "Alert";

      public const string XML_ATTRIBUTE_ROLE = "Role";

      public const string XML_ELEMENT_LIBRARY_SETTINGS = "LibrarySettings";
      public const string XML_ELEMENT_ID = "Id";
      public const string XML_ELEMENT_NAME = "Name";
      public const string XML_ELEMENT_DISPLAY_NAME = "DisplayName";
      public const string XML_ELEMENT_CREATED = "Created";
      public const string XML_ELEMENT_OWNER = "Owner";
      public const string XML_ELEMENT_ROOT_FOLDER = "RootFolder";
      public const string XML_ELEMENT_FOLDER_SETTINGS = "FolderSettings";
      public const string XML_ELEMENT_USER = "User";
      public const string XML_ELEMENT_MANAGER = "Manager";
      public const string XML_ELEMENT_GROUP = "Group";
      public const string XML_ELEMENT_FOLDER = "Folder";
      public const string XML_ELEMENT_PERMISSION = "Permission";
      public const string XML_ELEMENT_PERMISSION_ENTRY = "PermissionEntry";
      public const string XML_ELEMENT_NOTIFICATION = "Notification";
      public const string XML_ELEMENT_NOTIFICATION_ENTRY = "NotificationEntry";
      #endregion Constant

      #region Constructor
      public GetLibrarySettingsResult()
      {
      }

      public GetLibrarySettingsResult(LibrarySettings librarySettings)
      {
        this.LibrarySettings = librarySettings;
      }
      #endregion Constructor

      #region Property
      public LibrarySettings LibrarySettings { get; set; }
      #endregion Property

      #region Method
      #region IXmlSerializable Members
      public XmlSchema GetSchema()
      {
        return (null);
      }

      public void ReadXml(XmlReader reader)
      {
        // MoveToContent skips whitespace, comments and the XML declaration, so the check sees the
        // result element itself. On any other node type the object is left unchanged.
        if (reader.MoveToContent() == XmlNodeType.Element)
        {
          // IsEmptyElement must be captured before ReadStartElement, which moves past the start
          // tag. An empty element has no end tag, so ReadEndElement is called only when the
          // element had content.
          bool isEmptyElement = reader.IsEmptyElement;
          reader.ReadStartElement();

          if (!isEmptyElement)
          {
            // Loops while the next content node is an element. A LibrarySettings child replaces
            // any earlier one, so with two such children the last wins. Unknown children are
            // skipped whole, with their subtrees.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
              if (reader.LocalName == XML_ELEMENT_LIBRARY_SETTINGS)
              {
                this.LibrarySettings = new LibrarySettings();
                this.LibrarySettings.ReadXml(reader);
              }
              else
              {
                reader.Skip();
              }
            }

            reader.ReadEndElement();
          }
        }
      }

      public void WriteXml(XmlWriter writer)
      {
        if (this.CheckForOldSerialization("3.0.0.0"))
        {
          this.WriteXmlOld(writer);
          return;
        }

        // A null LibrarySettings produces an empty result element, which ReadXml leaves null on a
        // new instance.
        if (this.LibrarySettings != null)
          XmlUtil.WriteXmlSerializable<LibrarySettings>(writer, XML_ELEMENT_LIBRARY_SETTINGS, this.LibrarySettings);
      }

      private void WriteXmlOld(XmlWriter writer)
      {
        if (this.LibrarySettings != null)
        {
          this.WriteXmlOld_LibrarySettings(writer, this.LibrarySettings);
        }
      }

      /// <summary>
      /// Writes the library's members as elements in the shared data-contract namespace, in
      /// alphabetical order of name: Created, DisplayName, Group, Id, Manager, Name, Owner,
      /// RootFolder, User. A new member has to go at its alphabetical position to keep that order.
      /// Each collection gets a wrapper element holding one element per item. A collection whose
      /// Contains flag is false, or a null Owner, writes nothing.
      /// </summary>
      private void WriteXmlOld_LibrarySettings(XmlWriter writer, LibrarySettings librarySettings)
      {
        if (librarySettings != null)
        {
          // Dates are written to whole seconds plus a time-zone offset such as +02:00, so
          // fractions of a second are dropped. Only these first three elements pass the prefix a;
          // the later ones leave the choice of prefix to the writer.
          writer.WriteElementString("a", "Created", "http://schemas.datacontract.org/2004/07/Almevan.Shared", librarySettings.Created.ToString("yyyy-MM-ddTHH:mm:sszzz"));
          writer.WriteElementString("a", "DisplayName", "http://schemas.datacontract.org/2004/07/Almevan.Shared", librarySettings.DisplayName);

          if (librarySettings.ContainsGroup)
          {
            // The outer Group element wraps the list, and each inner Group element holds one
            // group, whose attributes and members WriteXmlOld_Group fills in.
            writer.WriteStartElement("a", XML_ELEMENT_GROUP, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            foreach (Group group in librarySettings.Groups)
            {
              writer.WriteStartElement("a", XML_ELEMENT_GROUP, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_Group(writer, group);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          writer.WriteElementString(XML_ELEMENT_ID, "http://schemas.datacontract.org/2004/07/Almevan.Shared", librarySettings.Id);

          if (librarySettings.ContainsManager)
          {
            // Managers use a Manager wrapper, but each manager is written as a User element with
            // the same five child elements as any other user.
            writer.WriteStartElement(XML_ELEMENT_MANAGER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");

            foreach (User user in librarySettings.Managers)
            {
              writer.WriteStartElement(XML_ELEMENT_USER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_User(writer, user);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          writer.WriteElementString(XML_ELEMENT_NAME, "http://schemas.datacontract.org/2004/07/Almevan.Shared", librarySettings.Name);

          if (librarySettings.Owner != null)
          {
            writer.WriteStartElement(XML_ELEMENT_OWNER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            this.WriteXmlOld_User(writer, librarySettings.Owner);
            writer.WriteEndElement();
          }

          if (librarySettings.ContainsRootFolder)
          {
            // Each root folder becomes a FolderSettings element, and WriteXmlOld_FolderSettings
            // descends into its subfolders from there.
            writer.WriteStartElement(XML_ELEMENT_ROOT_FOLDER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            foreach (FolderSettings folderSettings in librarySettings.RootFolders)
            {
              writer.WriteStartElement(XML_ELEMENT_FOLDER_SETTINGS, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_FolderSettings(writer, folderSettings);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          if (librarySettings.ContainsUser)
          {
            // The user list uses User as both the wrapper name and the item name, so the output
            // has User elements nested two deep.
            writer.WriteStartElement(XML_ELEMENT_USER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");

            foreach (User user in librarySettings.Users)
            {
              writer.WriteStartElement(XML_ELEMENT_USER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_User(writer, user);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }
        }
      }

      /// <summary>
      /// Writes one folder's content and calls itself once per child folder, so the output nests as
      /// deep as the folder tree. Elements follow the same alphabetical order as the library:
      /// Created, Folder, Id, IsReadOnly, LastContributor, LastModifiedDate, Name, Notification,
      /// Owner, Permission.
      /// </summary>
      private void WriteXmlOld_FolderSettings(XmlWriter writer, FolderSettings folderSettings)
      {
        if (folderSettings != null)
        {
          writer.WriteElementString(XML_ATTRIBUTE_CREATED, folderSettings.Created.ToString("yyyy-MM-ddTHH:mm:sszzz"));

          if (folderSettings.ContainsFolder)
          {
            writer.WriteStartElement(XML_ELEMENT_FOLDER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            foreach (FolderSettings childFolderSettings in folderSettings.Folders)
            {
              writer.WriteStartElement(XML_ELEMENT_FOLDER_SETTINGS, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_FolderSettings(writer, childFolderSettings);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          writer.WriteElementString(XML_ELEMENT_ID, "http://schemas.datacontract.org/2004/07/Almevan.Shared", folderSettings.Id);
          // Written as lowercase true or false by hand, since Boolean.ToString would give True or
          // False.
          writer.WriteElementString(XML_ATTRIBUTE_IS_READ_ONLY, "http://schemas.datacontract.org/2004/07/Almevan.Shared", folderSettings.IsReadOnly ? "true" : "false");
          writer.WriteElementString(XML_ATTRIBUTE_LAST_CONTRIBUTOR, "http://schemas.datacontract.org/2004/07/Almevan.Shared", folderSettings.LastContributor);
          writer.WriteElementString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, "http://schemas.datacontract.org/2004/07/Almevan.Shared", folderSettings.LastModifiedDate.ToString("yyyy-MM-ddTHH:mm:sszzz"));
          writer.WriteElementString(XML_ELEMENT_NAME, "http://schemas.datacontract.org/2004/07/Almevan.Shared", folderSettings.Name);

          if (folderSettings.ContainsNotification)
          {
            writer.WriteStartElement(XML_ELEMENT_NOTIFICATION, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            foreach (NotificationEntry notification in folderSettings.Notifications)
            {
              writer.WriteStartElement(XML_ELEMENT_NOTIFICATION_ENTRY, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_Notification(writer, notification);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          if (folderSettings.Owner != null)
          {
            writer.WriteStartElement(XML_ELEMENT_OWNER, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            this.WriteXmlOld_User(writer, folderSettings.Owner);
            writer.WriteEndElement();
          }

          if (folderSettings.ContainsPermission)
          {
            writer.WriteStartElement(XML_ELEMENT_PERMISSION, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
            foreach (PermissionEntry permission in folderSettings.Permissions)
            {
              writer.WriteStartElement(XML_ELEMENT_PERMISSION_ENTRY, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
              this.WriteXmlOld_Permission(writer, permission);
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }
        }
      }

      /// <summary>
      /// Id, Name and Description are written as attributes first, because XmlWriter accepts
      /// attributes only before an element's child content. Each member then becomes a child
      /// element: a User through the user's own WriteXml, a Group through this method again. A
      /// nested group is written only if its RecursivelyContainsGroup check for this group's name
      /// returns false; otherwise it is left out with everything under it. Members of any other
      /// type are ignored.
      /// </summary>
      private void WriteXmlOld_Group(XmlWriter writer, Group group)
      {
        if (group != null)
        {
          writer.WriteAttributeString(XML_ATTRIBUTE_ID, group.Id);
          writer.WriteAttributeString(XML_ATTRIBUTE_NAME, group.Name);
          writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, group.Description);

          foreach (IMember member in group.Members)
          {
            if (member is User)
            {
              // Child elements here use an empty namespace, not the data-contract namespace used
              // for the library and folder elements.
              writer.WriteStartElement(XML_ELEMENT_USER, String.Empty);
              (member as User).WriteXml(writer);
              writer.WriteEndElement();
            }
            else if (member is Group)
            {
              if ((member as Group).RecursivelyContainsGroup(group.Name) == false)
              {
                writer.WriteStartElement(XML_ELEMENT_GROUP, String.Empty);
                this.WriteXmlOld_Group(writer, member as Group);
                writer.WriteEndElement();
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes five child elements in alphabetical order; the Username element carries the user's
      /// UserId. A null user leaves the surrounding element empty.
      /// </summary>
      private void WriteXmlOld_User(XmlWriter writer, User user)
      {
        if (user != null)
        {
          writer.WriteElementString(XML_ATTRIBUTE_EMAIL, "http://schemas.datacontract.org/2004/07/Almevan.Shared", user.Email);
          writer.WriteElementString(XML_ATTRIBUTE_FIRST_NAME, "http://schemas.datacontract.org/2004/07/Almevan.Shared", user.FirstName);
          writer.WriteElementString(XML_ATTRIBUTE_LAST_NAME, "http://schemas.datacontract.org/2004/07/Almevan.Shared", user.LastName);
          writer.WriteElementString(XML_ATTRIBUTE_ORGANIZATION, "http://schemas.datacontract.org/2004/07/Almevan.Shared", user.Organization);
          writer.WriteElementString(XML_ATTRIBUTE_USERNAME, "http://schemas.datacontract.org/2004/07/Almevan.Shared", user.UserId);
        }
      }

      /// <summary>
      /// Writes the entry's Id and Alert as attributes, with Alert as its ToString text. The member
      /// follows as a User or Group child written by that member's own WriteXml. An entry that is
      /// neither a user nor a group keeps only the attributes.
      /// </summary>
      private void WriteXmlOld_Notification(XmlWriter writer, NotificationEntry notification)
      {
        writer.WriteAttributeString(XML_ATTRIBUTE_ID, notification.Id);
        writer.WriteAttributeString(XML_ATTRIBUTE_ALERT, notification.Alert.ToString());

        if (notification.IsUser)
        {
          writer.WriteStartElement(XML_ELEMENT_USER, String.Empty);
          (notification.Member as User).WriteXml(writer);
          writer.WriteEndElement();
        }
        else if (notification.IsGroup)
        {
          writer.WriteStartElement(XML_ELEMENT_GROUP, String.Empty);
          (notification.Member as Group).WriteXml(writer);
          writer.WriteEndElement();
        }
      }

      /// <summary>
      /// Same shape as a notification entry, with Role in place of Alert. A group member here goes
      /// through WriteXmlOld_Group, so its nested groups follow the legacy rules above rather than
      /// Group.WriteXml.
      /// </summary>
      private void WriteXmlOld_Permission(XmlWriter writer, PermissionEntry permission)
      {
        writer.WriteAttributeString(XML_ATTRIBUTE_ID, permission.Id);
        writer.WriteAttributeString(XML_ATTRIBUTE_ROLE, permission.Role.ToString());

        if (permission.IsUser)
        {
          writer.WriteStartElement(XML_ELEMENT_USER, String.Empty);
          (permission.Member as User).WriteXml(writer);
          writer.WriteEndElement();
        }
        else if (permission.IsGroup)
        {
          writer.WriteStartElement(XML_ELEMENT_GROUP, String.Empty);
          this.WriteXmlOld_Group(writer, permission.Member as Group);
          writer.WriteEndElement();
        }
      }
      #endregion IXmlSerializable Members
      #endregion Method
    }
  }
