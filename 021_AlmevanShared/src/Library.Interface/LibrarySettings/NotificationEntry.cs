using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A notification a user or group gets on the changes of a folder of the library server: the kind of change (alert).
    /// </summary>
    public class NotificationEntry : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_APPLY_RECURSIVELY = "ApplyRecursively";
        public const string XML_ATTRIBUTE_ALERT = "Alert";

        #endregion


        #region CONSTRUCTORS

        public NotificationEntry()
        {
        }

        public NotificationEntry(IMember member, AlertType alert)
        {
            Id = RandomUtil.GetGUID();
            Member = member;
            Alert = alert;
        }

        #endregion


        #region PROPERTIES

        public string Id { get; set; }

        public AlertType Alert { get; set; }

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
                Alert = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ALERT], AlertType.Modification);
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
            writer.WriteAttributeString(XML_ATTRIBUTE_ALERT, Alert.ToString());
            Group.WriteMember(writer, Member);
        }

        #endregion
    }
}
