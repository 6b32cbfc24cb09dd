using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the GetDocumentVersions method.
	/// </summary>
	public class GetDocumentVersionsParam : CallParam
	{
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_ROOT_NAME = "RootName";
        public const string XML_ATTRIBUTE_PATH = "Path";
	    
		public const string XML_ELEMENT_LIBRARY_DOCUMENT = "LibraryDocument";
		public const string XML_ELEMENT_PATH = "Path";

		/// <summary>
		/// Initializes a new instance of the GetDocumentVersionsParam class.
		/// </summary>
		public GetDocumentVersionsParam()
		{
		}
        /// <summary>
        /// Initializes a new instance of the GetDocumentVersionsParam class.
		/// </summary>
		/// <param name="context">The call context</param>
        /// <param name="libraryPath">The library path</param>
        /// <param name="rootName">The root name</param>
        /// <param name="libraryDocument">The library document to get its versions</param>
        public GetDocumentVersionsParam(CallContext context, string libraryPath, string rootName, LibraryDocument libraryDocument)
			: base(context)
		{
			LibraryPath = libraryPath;
		    RootName = rootName;
			LibraryDocument = libraryDocument;
		}

        /// <summary>
        /// Gets the library path.
        /// </summary>
        public string LibraryPath { get; set; }

	    /// <summary>
	    /// Gets the root name.
	    /// </summary>
	    public string RootName { get; set; }

	    /// <summary>
		/// Gets the library document to get its versions.
		/// </summary>
		public LibraryDocument LibraryDocument { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "GetDocumentVersions";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("LibraryPath={0};RootName={1};LibraryDocument={2}",
				LibraryPath,
			    RootName,
				LibraryDocument != null ? "object" : "null");
		}

		/// <summary>
		/// Gets the path of the library.
		/// </summary>
		public override string GetLibraryPath()
		{
			return LibraryPath;
		}

		/// <summary>
		///This method is reserved and should not be used.
		/// </summary>
		public override XmlSchema GetSchema()
		{
			return null;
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
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    var path = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH], true);
                    LibraryPath = path.LibraryPath;
                    RootName = path.RootName;
                    LibraryDocument = new LibraryDocument(string.Empty, path.Name);
                }              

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
						else if (reader.LocalName == XML_ELEMENT_PATH)
						{
							var path = new LibraryItemPath(reader.ReadElementString(), true);
							LibraryPath = path.LibraryPath;
						    RootName = path.RootName;
                            LibraryDocument = new LibraryDocument(string.Empty, path.Name);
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
		    
			base.WriteXml(writer);

			if (LibraryDocument != null)
			{
				XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
			}
		}
	}
}
