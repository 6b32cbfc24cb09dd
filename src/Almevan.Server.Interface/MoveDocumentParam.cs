using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the MoveDocument method.
	/// </summary>
	public class MoveDocumentParam : CallParam
	{
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ATTRIBUTE_SOURCE_ROOT_NAME = "SourceRootName";
        public const string XML_ATTRIBUTE_DESTINATION_ROOT_NAME = "DestinationRootName";
	    public const string XML_ATTRIBUTE_PATH_SOURCE = "PathSource";
	    public const string XML_ATTRIBUTE_PATH_DESTINATION_PARENT = "PathDestinationParent";
	    public const string XML_ATTRIBUTE_NEW_NAME = "NewName";
	    
        public const string XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT = "SourceLibraryDocument";
		public const string XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT = "DestinationLibraryDocument";
        public const string XML_ELEMENT_PATH_SOURCE = "PathSource";
        public const string XML_ELEMENT_PATH_DESTINATION_PARENT = "PathDestinationParent";
        public const string XML_ELEMENT_NEW_NAME = "NewName";

		/// <summary>
		/// Initializes a new instance of the MoveDocumentParam class.
		/// </summary>
		public MoveDocumentParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the MoveDocumentParam class.
		/// </summary>
		/// <param name="context">The call context</param>
        /// <param name="libraryPath">The library path</param>
        /// <param name="sourceRootName">The root name of the document to move</param>
        /// <param name="sourceLibraryDocument">The document to move</param>
        /// <param name="destinationRootName">The destination root name</param>
        /// <param name="destinationLibraryDocument">The destination document</param>
        public MoveDocumentParam(CallContext context, string libraryPath, string sourceRootName, LibraryDocument sourceLibraryDocument, string destinationRootName, LibraryDocument destinationLibraryDocument)
			: base(context)
		{
		    LibraryPath = libraryPath;
		    SourceRootName = sourceRootName;
		    SourceLibraryDocument = sourceLibraryDocument;
            DestinationRootName = destinationRootName;
			DestinationLibraryDocument = destinationLibraryDocument;
		}

        /// <summary>
        /// Gets the library path.
        /// </summary>
        public string LibraryPath { get; set; }

        /// <summary>
        /// Gets the source root name.
        /// </summary>
        public string SourceRootName { get; set; }

	    /// <summary>
	    /// Gets the destination root name.
	    /// </summary>
	    public string DestinationRootName { get; set; }

	    /// <summary>
		/// Gets the document to move.
		/// </summary>
		public LibraryDocument SourceLibraryDocument { get; set; }

		/// <summary>
		/// Gets the destination document.
		/// </summary>
		public LibraryDocument DestinationLibraryDocument { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "MoveDocument";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format(
				"LibraryPath={0};SourceRootName={1};SourceLibraryDocument={2};DestinationRootName={3};DestinationLibraryDocument={4}",
				LibraryPath,
			    SourceRootName,
                SourceLibraryDocument != null ? "object" : "null",
                DestinationRootName,
                DestinationLibraryDocument != null ? "object" : "null");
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
			    SourceRootName = reader[XML_ATTRIBUTE_SOURCE_ROOT_NAME]; 
			    DestinationRootName = reader[XML_ATTRIBUTE_DESTINATION_ROOT_NAME]; 
                
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    var sourcePath = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH_SOURCE], true);
                    var destinationPath = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH_DESTINATION_PARENT], false);
                    
                    LibraryPath = sourcePath.LibraryPath;
                    SourceRootName = sourcePath.RootName;
                    SourceLibraryDocument = new LibraryDocument(string.Empty, sourcePath.Name);
                    DestinationRootName = destinationPath.RootName;
                    DestinationLibraryDocument = new LibraryDocument(string.Empty, reader[XML_ATTRIBUTE_NEW_NAME]);
                }              

				reader.ReadStartElement();

				if (!wasEmpty)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT)
						{
							SourceLibraryDocument = new LibraryDocument();
							SourceLibraryDocument.ReadXml(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT)
						{
							DestinationLibraryDocument = new LibraryDocument();
							DestinationLibraryDocument.ReadXml(reader);
						}
					    else if (reader.LocalName == XML_ELEMENT_PATH_SOURCE)
					    {
							var sourcePath = new LibraryItemPath(reader.ReadElementString(), true);
							LibraryPath = sourcePath.LibraryPath;
					        SourceRootName = sourcePath.RootName;
                            SourceLibraryDocument = new LibraryDocument(string.Empty, sourcePath.Name);
					    }
                        else if (reader.LocalName == XML_ELEMENT_PATH_DESTINATION_PARENT)
                        {
                            var destinationPath = new LibraryItemPath(reader.ReadElementString(), false);
                            DestinationRootName = destinationPath.RootName;
                        }
                        else if (reader.LocalName == XML_ELEMENT_NEW_NAME)
                        {
                            DestinationLibraryDocument = new LibraryDocument(string.Empty, reader.ReadElementString());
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
		    writer.WriteAttributeString(XML_ATTRIBUTE_SOURCE_ROOT_NAME, SourceRootName);
		    writer.WriteAttributeString(XML_ATTRIBUTE_DESTINATION_ROOT_NAME, DestinationRootName);
		    
			base.WriteXml(writer);

			if (SourceLibraryDocument != null)
			{
				XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT, SourceLibraryDocument);
			}

			if (DestinationLibraryDocument != null)
			{
				XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT, DestinationLibraryDocument);
			}
		}
	}
}
