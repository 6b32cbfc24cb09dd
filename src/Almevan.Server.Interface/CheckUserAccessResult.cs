using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Result for the CheckUserAccess call: tells if the user has access to the server.
    /// </summary>
    public class CheckUserAccessResult : CallResult, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_SUCCEEDED = "Succeeded";

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating if the call succeeded.
        /// </summary>
        public bool Succeeded { get; set; }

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

                Succeeded = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SUCCEEDED]);

                reader.ReadStartElement();

                if (!isEmpty)
                {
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
            writer.WriteAttributeString(XML_ATTRIBUTE_SUCCEEDED, Succeeded.ToString());
        }

        #endregion
    }
}
