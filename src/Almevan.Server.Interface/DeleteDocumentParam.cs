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
    /// Encapsulates the parameters required for the deletion of a library document.
    /// </summary>
    public class DeleteDocumentParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_ROOT_NAME = "RootName";
        public const string XML_ATTRIBUTE_PATH = "Path";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_LIBRARY_DOCUMENT = "LibraryDocument";
        public const string XML_ELEMENT_PATH = "Path";
        #endregion

        /// <summary>
        /// The path of the library.
        /// </summary>
        public string LibraryPath { get; set; }
        /// <summary>
        /// The documents root name.
        /// </summary>
        public string RootName { get; set; }
        /// <summary>
        /// The library document to delete.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="DeleteDocumentParam"/>.
        /// </summary>
        public DeleteDocumentParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="DeleteDocumentParam"/> with the given value.
        /// </summary>
        public DeleteDocumentParam(CallContext context, string libraryPath, string rootName, LibraryDocument libraryDocument)
            : base(context)
        {
            LibraryPath = libraryPath;
            RootName = rootName;
            LibraryDocument = libraryDocument;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "DeleteDocument";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("LibraryPath={0};RootName={1};LibraryDocument={2}", LibraryPath, RootName, LibraryDocument != null ? "object" : "null");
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
                RootName = reader[XML_ATTRIBUTE_ROOT_NAME];
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    LibraryItemPath pathParam = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH], true);
                    LibraryPath = pathParam.LibraryPath;
                    RootName = pathParam.RootName;
                    LibraryDocument = new LibraryDocument(string.Empty, pathParam.Name, DocumentPackageType.FDF, null, false);
                }
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            LibraryDocument = new LibraryDocument();
                            LibraryDocument.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_PATH)
                        {
                            LibraryItemPath pathParam = new LibraryItemPath(reader.ReadElementString(), true);
                            LibraryPath = pathParam.LibraryPath;
                            RootName = pathParam.RootName;
                            LibraryDocument = new LibraryDocument(string.Empty, pathParam.Name, DocumentPackageType.FDF, null, false);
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
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);
            base.WriteXml(writer);
            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable<LibraryDocument>(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }
        }
        #endregion
    }
}
