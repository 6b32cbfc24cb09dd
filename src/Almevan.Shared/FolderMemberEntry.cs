using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// Base of the entries a user or group has on a folder of the library server (a permission, a notification):
    /// the member, whether the entry applies to the sub folders too, and the XML form of the entry.
    /// </summary>
    public abstract class FolderMemberEntry : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_APPLY_RECURSIVELY = "ApplyRecursively";

        #endregion


        #region CONSTRUCTORS

        protected FolderMemberEntry()
        {
        }

        protected FolderMemberEntry(IMember member)
        {
            Id = RandomUtil.GetGUID();
            Member = member;
        }

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public IMember Member { get; set; }

        /// <summary>
        /// Whether the entry applies to the sub folders too.
        /// </summary>
        public bool ApplyRecursively { get; set; }

        public bool IsUser
        {
            get { return Member is User; }
        }

        public bool IsGroup
        {
            get { return Member is Group; }
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Reads the entry's own attribute (its role, its alert) from the element read.
        /// </summary>
        protected abstract void ReadValue(XmlReader reader);

        /// <summary>
        /// Writes the entry's own attribute (its role, its alert).
        /// </summary>
        protected abstract void WriteValue(XmlWriter writer);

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
                ApplyRecursively = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_APPLY_RECURSIVELY]);
                ReadValue(reader);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        IMember member = Group.ReadMember(reader);
                        if (member != null)
                        {
                            Member = member;
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_APPLY_RECURSIVELY, ApplyRecursively.ToString());
            WriteValue(writer);
            Group.WriteMember(writer, Member);
        }

        #endregion
    }
}
