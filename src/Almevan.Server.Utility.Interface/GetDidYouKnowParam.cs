/*
 * Request that carries only the call context. ReadXml reads the Context child and skips any other
 * children, and WriteXml writes just the context.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class GetDidYouKnowParam : CallParam, IXmlSerializable
    {
        public GetDidYouKnowParam() : base() { }

        public GetDidYouKnowParam(CallContext context) : base(context) { }

        #region IXmlSerializable implementation

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Called after ReadStartElement so that the reader is on the first child,
                    // where CallParam expects the Context element.
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
        }

        #endregion
    }
}
