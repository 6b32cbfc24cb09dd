using System;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Encapsulates the parameters required for the deletion of a specific library document version.
    /// </summary>
    public class DeleteSpecificDocumentVersionParam : CallParam, IXmlSerializable
    {
        #region XML Elements
        public const string XML_ELEMENT_VERSION = "Version";
        #endregion

        /// <summary>
        /// The library document version to delete.
        /// </summary>
        public DocumentVersion Version { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="DeleteSpecificDocumentVersionParam"/>.
        /// </summary>
        public DeleteSpecificDocumentVersionParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="DeleteSpecificDocumentVersionParam"/> with the given value.
        /// </summary>
        public DeleteSpecificDocumentVersionParam(CallContext context, DocumentVersion version)
            : base(context)
        {
            Version = version;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "DeleteSpecificDocumentVersion";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("Version={0}", Version);
        }

        #region IXmlSerializable Members
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VERSION)
                        {
                            Version = new DocumentVersion();
                            Version.ReadXml(reader);
                        }
                        // unknown element
                        else reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlUtil.WriteXmlSerializable<DocumentVersion>(writer, XML_ELEMENT_VERSION, Version);
        }
        #endregion
    }
}
