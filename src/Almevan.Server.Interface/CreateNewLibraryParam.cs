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
    /// Encapsulates the parameters required for the creation of a new library.
    /// </summary>
    public class CreateNewLibraryParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_LIBRARY_NAME = "LibraryName";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_LIBRARY_NAME = "LibraryName";
        #endregion

        /// <summary>
        /// The name of the created library.
        /// </summary>
        public string LibraryName { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="CreateNewLibraryParam"/>.
        /// </summary>
        public CreateNewLibraryParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="CreateNewLibraryParam"/> with the given value.
        /// </summary>
        public CreateNewLibraryParam(CallContext context, string libraryName)
            : base(context)
        {
            LibraryName = libraryName;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "CreateNewLibrary";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("LibraryName={0}", LibraryName); ;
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
                LibraryName = reader[XML_ATTRIBUTE_LIBRARY_NAME];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_NAME) LibraryName = reader.ReadElementString();
                        // unknown element
                        else reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_NAME, LibraryName);
            base.WriteXml(writer);
        }
        #endregion
    }
}
