/*
 * Models a server group whose members are users or further groups, and converts it to and from
 * XML. ReadXml and WriteXml handle one group element's attributes and children. ReadMember and
 * WriteMember pick the User or Group element by the member's kind and unwrap or wrap it, so the
 * two pairs call each other down the member tree. Equality and hashing rest on Id and Name
 * together, and the nested-group search uses them to decide which groups it has already visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A group of users (and of other groups) of the library server.
    /// </summary>
    public class Group : IMember, IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ELEMENT_USER = "User";
        public const string XML_ELEMENT_GROUP = "Group";

        #endregion


        #region FIELDS

        /// <summary>
        /// Created on the first read of Members; WriteXml reads this field instead so that writing
        /// never allocates an empty list.
        /// </summary>
        private List<IMember> _members;

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public List<IMember> Members
        {
            get
            {
                // A null assigned through the setter is replaced by a new empty list on the next
                // read, so callers never get null here.
                if (_members == null)
                {
                    _members = new List<IMember>();
                }
                return _members;
            }
            set { _members = value; }
        }

        public string DisplayMember
        {
            get { return Name; }
        }

        public IMember ValueMember
        {
            get { return this; }
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Gets whether the group, or a group it holds at any depth, is the group of the given name.
        /// </summary>
        public bool RecursivelyContainsGroup(string name)
        {
            // Each public call starts with an empty visited set, so earlier searches never affect
            // the result.
            return RecursivelyContainsGroup(name, new HashSet<Group>());
        }

        private bool RecursivelyContainsGroup(string name, HashSet<Group> visited)
        {
            // Add returns false when a group equal to this one (same Id and Name) was already
            // searched, so a cycle such as A holding B holding A ends instead of recursing
            // forever.
            if (!visited.Add(this))
            {
                return false;
            }
            // Only Group members count. Each is matched by ordinal name comparison and then
            // searched in turn, sharing one visited set so that no group is entered twice.
            return Members.OfType<Group>().Any(p => p.Name == name || p.RecursivelyContainsGroup(name, visited));
        }

        public int CompareTo(object obj)
        {
            IMember other = obj as IMember;
            // A null or non-IMember argument gives 1, so this group sorts after it; otherwise
            // display names are compared ignoring case in the current culture.
            return other == null ? 1 : string.Compare(DisplayMember, other.DisplayMember, StringComparison.CurrentCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            Group other = obj as Group;
            // Ordinal comparison of both values; two groups whose Ids are both null count as equal
            // when their names match.
            return other != null && Id == other.Id && Name == other.Name;
        }

        public override int GetHashCode()
        {
            // Nulls are hashed as empty strings so groups with no Id or Name can still go into a
            // HashSet. Equal groups share Id and Name and therefore get equal hashes.
            return (Id ?? string.Empty).GetHashCode() ^ (Name ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Reads a member (User or Group element).
        /// </summary>
        public static IMember ReadMember(XmlReader reader)
        {
            // The reader must be on a member element; the matching class reads its attributes and
            // children and leaves the reader after it.
            if (reader.LocalName == XML_ELEMENT_USER)
            {
                User user = new User();
                user.ReadXml(reader);
                return user;
            }
            if (reader.LocalName == XML_ELEMENT_GROUP)
            {
                Group group = new Group();
                group.ReadXml(reader);
                return group;
            }
            // An unknown element is consumed whole so the caller's loop moves on; the null tells
            // the caller to drop it.
            reader.Skip();
            return null;
        }

        /// <summary>
        /// Writes a member as a User or Group element.
        /// </summary>
        public static void WriteMember(XmlWriter writer, IMember member)
        {
            // The element is opened here because WriteXml writes only attributes and children
            // inside an element its caller owns. A member that is neither a User nor a Group
            // writes nothing.
            if (member is User)
            {
                writer.WriteStartElement(XML_ELEMENT_USER);
                (member as User).WriteXml(writer);
                writer.WriteEndElement();
            }
            else if (member is Group)
            {
                writer.WriteStartElement(XML_ELEMENT_GROUP);
                (member as Group).WriteXml(writer);
                writer.WriteEndElement();
            }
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
                // Taken before ReadStartElement because an empty element has no end tag, and
                // calling ReadEndElement for it would fail.
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are read while the reader is still on the start tag; a missing
                // attribute becomes null.
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // MoveToContent skips whitespace and comments, and the loop stops at this
                    // group's end tag. Each ReadMember call consumes exactly one child element.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        IMember member = ReadMember(reader);
                        if (member != null)
                        {
                            // Members are appended, so reading into a group that already has
                            // members keeps them.
                            Members.Add(member);
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            if (_members != null)
            {
                foreach (IMember member in _members)
                {
                    // A group holding this group is left out, so that cycles end.
                    if (member is Group && (member as Group).RecursivelyContainsGroup(Name))
                    {
                        // The test searches the member's own groups at any depth for one named
                        // like this group. With this group "A" holding "B" and B holding A, B is
                        // skipped when A is written.
                        continue;
                    }
                    WriteMember(writer, member);
                }
            }
        }

        #endregion
    }
}
