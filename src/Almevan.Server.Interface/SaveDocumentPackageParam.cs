using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Represents the arguments of the SaveDocumentPackage method.
    /// </summary>
    public class SaveDocumentPackageParam : CallParam
    {
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_ROOT_NAME = "RootName";
        public const string XML_ATTRIBUTE_COMMIT_VERSION_TYPE = "CommitVersionType";
        public const string XML_ATTRIBUTE_COMMENT = "Comment";

        public const string XML_ELEMENT_LIBRARY_DOCUMENT = "LibraryDocument";
        public const string XML_ELEMENT_DOCUMENT_PACKAGE = "DocumentPackage";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SaveDocumentPackageParam class.
        /// </summary>
        public SaveDocumentPackageParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SaveDocumentPackageParam class.
        /// </summary>
        /// <param name="context">The call context</param>
        /// <param name="libraryPath">The library path</param>
        /// <param name="rootName">The root name</param>
        /// <param name="libraryDocument">The library document to save</param>
        /// <param name="documentPackage">The package holding the content of the document</param>
        /// <param name="commitVersionType">The kind of version the save creates</param>
        /// <param name="comment">The comment of the version</param>
        public SaveDocumentPackageParam(CallContext context, string libraryPath, string rootName, LibraryDocument libraryDocument, DocumentPackage documentPackage, ServerCommitVersionType commitVersionType, string comment)
            : base(context)
        {
            LibraryPath = libraryPath;
            RootName = rootName;
            LibraryDocument = libraryDocument;
            DocumentPackage = documentPackage;
            CommitVersionType = commitVersionType;
            Comment = comment;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the library path.
        /// </summary>
        public string LibraryPath { get; set; }

        /// <summary>
        /// Gets the root name.
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// Gets the library document to save.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        /// <summary>
        /// Gets the package holding the content of the document.
        /// </summary>
        public DocumentPackage DocumentPackage { get; set; }

        /// <summary>
        /// Gets the kind of version the save creates.
        /// </summary>
        public ServerCommitVersionType CommitVersionType { get; set; }

        /// <summary>
        /// Gets the comment of the version.
        /// </summary>
        public string Comment { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public override string GetName()
        {
            return "SaveDocumentPackage";
        }

        /// <summary>
        /// Gets the parameter of the method.
        /// </summary>
        public override string GetParameters()
        {
            return string.Format("LibraryPath={0};RootName={1};LibraryDocument={2};CommitVersionType={3}",
                LibraryPath,
                RootName,
                LibraryDocument != null ? LibraryDocument.Name : "null",
                CommitVersionType);
        }

        /// <summary>
        /// Gets the path of the library.
        /// </summary>
        public override string GetLibraryPath()
        {
            return LibraryPath;
        }

        /// <summary>
        /// Reads the item from an XmlReader.
        /// </summary>
        /// <param name="reader">The XmlReader from which to read.</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool wasEmpty = reader.IsEmptyElement;

                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                RootName = reader[XML_ATTRIBUTE_ROOT_NAME];
                CommitVersionType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_COMMIT_VERSION_TYPE], ServerCommitVersionType.Minor);
                Comment = reader[XML_ATTRIBUTE_COMMENT];

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            LibraryDocument = new LibraryDocument();
                            LibraryDocument.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT_PACKAGE)
                        {
                            DocumentPackage = new DocumentPackage();
                            DocumentPackage.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized. </param>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMIT_VERSION_TYPE, CommitVersionType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMENT, Comment);

            base.WriteXml(writer);

            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }

            if (DocumentPackage != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DOCUMENT_PACKAGE, DocumentPackage);
            }
        }

        #endregion
    }
}
