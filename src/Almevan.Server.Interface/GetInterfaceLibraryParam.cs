using System;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class GetInterfaceLibraryParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_LIBRARY_PATH = "LibraryPath";
        #endregion

        /// <summary>
        /// The path of the library we are trying to get.
        /// </summary>
        public string LibraryPath { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="GetInterfaceLibraryParam"/>.
        /// </summary>
        public GetInterfaceLibraryParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="GetInterfaceLibraryParam"/> with the given value.
        /// </summary>
        public GetInterfaceLibraryParam(CallContext context, string libraryPath)
            : base(context)
        {
            LibraryPath = libraryPath;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "GetInterfaceLibrary";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("LibraryPath={0}", LibraryPath);
        }

        /// <summary>
        /// Gets the library path that the current call is working on.
        /// </summary>
        /// <returns>The path of the library that the call is working on.</returns>
        public override string GetLibraryPath()
        {
            return LibraryPath;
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
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_PATH) LibraryPath = reader.ReadElementString();
                        // unknown element
                        else reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            base.WriteXml(writer);
        }
        #endregion
    }
}
