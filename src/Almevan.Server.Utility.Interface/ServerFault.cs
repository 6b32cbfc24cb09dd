/*
 * Fault sent back by the server: the base ServiceFault's message and stack trace plus a
 * ServerExceptionType, which is serialized as an ErrorType attribute on the fault's element.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class ServerFault : ServiceFault, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ERROR_TYPE = "ErrorType";

        #region Constructors

        public ServerFault() : base()
        {
        }

        public ServerFault(string message, ServerExceptionType errorType)
            : base(message)
        {
            ErrorType = errorType;
        }

        public ServerFault(string message, string stackTrace, ServerExceptionType errorType)
            : base(message, stackTrace)
        {
            ErrorType = errorType;
        }

        #endregion

        #region Properties

        public ServerExceptionType ErrorType { get; set; }

        #endregion

        #region IXmlSerializable implementation

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <returns></returns>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Called while the reader is still on the start tag. The ErrorType read below
                // relies on the base leaving the reader there.
                base.ReadXml(reader);

                // Other is passed to EnumUtil.TryParse as the fallback value. WriteXml writes the
                // enum member name that this parses.
                ErrorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ERROR_TYPE], ServerExceptionType.Other);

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

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // Written after base.WriteXml. This works only while the base has written no child
            // content to this element.
            writer.WriteAttributeString(XML_ATTRIBUTE_ERROR_TYPE, ErrorType.ToString());
        }

        #endregion
    }
}
