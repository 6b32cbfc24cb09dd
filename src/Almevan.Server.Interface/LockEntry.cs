/*
 * Records a locked library item: the library it belongs to, the root name inside it and the locked
 * document. ReadXml accepts two layouts. One has LibraryPath and RootName attributes plus a
 * LibraryDocument child. The other has only Path and LastModifiedDate attributes, which it splits
 * through LibraryItemPath into the same fields and an IndexTag document. WriteXml writes only the
 * first layout.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class LockEntry : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_ROOT_NAME = "RootName";
        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
        public const string XML_ELEMENT_LIBRARY_DOCUMENT = "LibraryDocument";

        #region Constructor

        public LockEntry()
        {
        }

        public LockEntry(string libraryPath, string rootName, LibraryDocument libraryDocument)
        {
            LibraryPath = libraryPath;
            RootName = rootName;
            LibraryDocument = libraryDocument;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the library path
        /// </summary>
        public string LibraryPath { get; set; }

        /// <summary>
        /// Gets or sets the root name
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// Gets or sets the library document
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        /// <summary>
        /// False when there is no document or its date is still DateTime.MinValue.
        /// </summary>
        public bool IsLastModifiedDateSet
        {
            get
            {
                return LibraryDocument != null && LibraryDocument.LastModifiedDate != DateTime.MinValue;
            }
        }

        #endregion

        #region Method

        #region IXmlSerializable Method

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                RootName = reader[XML_ATTRIBUTE_ROOT_NAME];

                // The Path attribute is used only when LibraryPath is missing or empty; for
                // example Path "/default-domain/workspaces/lib/docs/a" gives LibraryPath ROOT_PATH
                // + "lib", RootName "docs" and a document named "a".
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    LibraryItemPath itemPath = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH], true);
                    DateTime lastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);
                    LibraryPath = itemPath.LibraryPath;
                    RootName = itemPath.RootName;
                    // The document gets an empty first argument, the parsed name,
                    // DocumentPackageType.IndexTag and the parsed date; a LibraryDocument child
                    // element read below replaces it.
                    LibraryDocument = new LibraryDocument(string.Empty, itemPath.Name, DocumentPackageType.IndexTag, null, false)
                    {
                        LastModifiedDate = lastModifiedDate
                    };
                }

                // Read open document tag
                reader.ReadStartElement();

                // A self-closing element ends here, with no children and no end tag to read.
                if (!isEmpty)
                {

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            // A new document is created for each LibraryDocument element, so the
                            // last such element wins.
                            LibraryDocument = new LibraryDocument();
                            LibraryDocument.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Read end
                    reader.ReadEndElement();
                }

            }
        }
        /// <summary>
        /// Writes the value in an XML document.
        /// </summary>
        /// <param name="writer">XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);
            // The document becomes a LibraryDocument child only when present. An entry written
            // with an empty LibraryPath reads back through the Path branch instead, which builds
            // an IndexTag document with an empty name even when no Path attribute exists.
            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }
        }

        #endregion
        #endregion

    }
}
