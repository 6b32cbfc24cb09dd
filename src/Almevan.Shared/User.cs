/*
 * Represents a library-server user as a value identified by its user name alone. Equals,
 * GetHashCode and IsSameUser all compare UserId while ignoring case. Sorting and display go
 * through DisplayMember, which is the trimmed full name or, when that is empty, the user name.
 * With XmlSerializer the user round-trips as one element whose five fields are attributes, and
 * ReadXml skips any child elements.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A user of the library server (member of groups, owner, manager, given permissions and notifications).
    /// </summary>
    public class User : IMember, IXmlSerializable
    {
        #region CONSTANTS

        /// <summary>
        /// WriteXml writes these attribute names and ReadXml reads them back, so renaming one stops
        /// XML written under the old name from loading.
        /// </summary>
        public const string XML_ATTRIBUTE_USERNAME = "Username";
        public const string XML_ATTRIBUTE_EMAIL = "Email";
        public const string XML_ATTRIBUTE_FIRST_NAME = "FirstName";
        public const string XML_ATTRIBUTE_LAST_NAME = "LastName";
        public const string XML_ATTRIBUTE_ORGANIZATION = "Organization";

        #endregion


        #region CONSTRUCTORS

        public User()
        {
        }

        /// <summary>
        /// Copies every field, and a null copy leaves every field null.
        /// </summary>
        public User(User copy)
        {
            if (copy != null)
            {
                UserId = copy.UserId;
                Email = copy.Email;
                FirstName = copy.FirstName;
                LastName = copy.LastName;
                Organization = copy.Organization;
            }
        }

        #endregion


        #region PROPERTIES

        /// <summary>
        /// The user name used to log in.
        /// </summary>
        public string UserId { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Organization { get; set; }

        public string DisplayMember
        {
            get
            {
                // When both names are null or empty, GetFullName returns "" and the user name is
                // shown instead.
                string fullName = GetFullName();
                return !string.IsNullOrEmpty(fullName) ? fullName : UserId;
            }
        }

        public IMember ValueMember
        {
            get { return this; }
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Gets the first and last names of the user.
        /// </summary>
        public string GetFullName()
        {
            // Null parts format as empty text, and Trim drops the space left by a missing name, so
            // "Ann" with a null last name gives "Ann".
            return string.Format("{0} {1}", FirstName, LastName).Trim();
        }

        /// <summary>
        /// Whether the given user is this user (same user name, whatever the case).
        /// </summary>
        public bool IsSameUser(User user)
        {
            return user != null && string.Equals(UserId, user.UserId, StringComparison.OrdinalIgnoreCase);
        }

        public int CompareTo(object obj)
        {
            IMember other = obj as IMember;
            // Orders by the shown name rather than the user name, so two distinct users with the
            // same full name compare as 0 while Equals is false. A null or non-IMember argument
            // sorts this user after it.
            return other == null ? 1 : string.Compare(DisplayMember, other.DisplayMember, StringComparison.CurrentCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            User other = obj as User;
            return other != null && string.Equals(UserId, other.UserId, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Lowercases so that users equal under the case-insensitive Equals share a hash code,
            // and a null UserId hashes to 0.
            return UserId != null ? UserId.ToLowerInvariant().GetHashCode() : 0;
        }

        public override string ToString()
        {
            return DisplayMember;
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
                // Captured before ReadStartElement, which moves the reader past this element, so
                // the flag and the attributes below must be read first.
                bool isEmpty = reader.IsEmptyElement;
                UserId = reader[XML_ATTRIBUTE_USERNAME];
                Email = reader[XML_ATTRIBUTE_EMAIL];
                FirstName = reader[XML_ATTRIBUTE_FIRST_NAME];
                LastName = reader[XML_ATTRIBUTE_LAST_NAME];
                Organization = reader[XML_ATTRIBUTE_ORGANIZATION];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Child elements are skipped unread, because only the attributes carry data.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes attributes only, onto the element the serializer has already opened.
            writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, UserId);
            writer.WriteAttributeString(XML_ATTRIBUTE_EMAIL, Email);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIRST_NAME, FirstName);
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_NAME, LastName);
            writer.WriteAttributeString(XML_ATTRIBUTE_ORGANIZATION, Organization);
        }

        #endregion
    }
}
