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
    /// Encapsulates the parameters required for the creation of a library folder.
    /// </summary>
    public class CreateFolderParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_PATH = "Path";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_PATH = "Path";
        #endregion

        /// <summary>
        /// The path of the created library folder.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="CreateFolderParam"/>.
        /// </summary>
        public CreateFolderParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="CreateFolderParam"/> with the given value.
        /// </summary>
        public CreateFolderParam(CallContext context, string path)
            : base(context)
        {
            Path = path;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "CreateFolder";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("Path={0}", Path); ;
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
                Path = reader[XML_ATTRIBUTE_PATH];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PATH) Path = reader.ReadElementString();
                        // unknown element
                        else reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
            base.WriteXml(writer);
        }
        #endregion
    }
}
