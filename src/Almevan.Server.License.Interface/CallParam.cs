/*
 * Base for request parameters. It holds the CallContext and writes it as a Context child element,
 * which subclasses place before their own content.
 */
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml.Schema;

namespace Almevan.Server.License.Interface
{
    public class CallParam : IXmlSerializable
    {
        #region Constants

        public const string XML_ELEMENT_CONTEXT = "Context";

        #endregion

        #region Constructor

        public CallParam()
        {

        }

        public CallParam(CallContext context)
        {
            Context = context;
        }

        #endregion

        #region Properties

        public CallContext Context { get; set; }

        #endregion

        #region IXmlSerializable

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Looks only at the current node. When that node is not a Context element, nothing is
            // consumed and Context stays as it was.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_CONTEXT)
            {
                // The new context first gathers local values, which ReadXml then replaces from the
                // attributes.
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
