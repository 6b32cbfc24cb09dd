/*
 * Base for call parameters. It holds the optional CallContext and serializes it as a child element
 * named Context, which each subclass reads first inside its own element.
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class CallParam : IXmlSerializable
    {
        public const string XML_ELEMENT_CONTEXT = "Context";

        public CallParam()
        {
        }

        public CallParam(CallContext context)
        {
            Context = context;
        }

        public CallContext Context { get; set; }

        #region IXmlSerializable implementation

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <returns></returns>
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Should never be used, it's for IXmlSerializable serialization
        /// </summary>
        /// <param name="reader"></param>
        public virtual void ReadXml(XmlReader reader)
        {
            // Reads the context only when the reader is on a Context element. Otherwise nothing is
            // consumed, so Context stays unchanged and the caller's loop skips whatever is there.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_CONTEXT)
            {
                Context = new CallContext();
                Context.ReadXml(reader);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CONTEXT, Context);
        }

        #endregion
    }
}
