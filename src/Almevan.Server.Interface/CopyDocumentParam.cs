/*
 * Carries a request to copy a library document from a source root to a destination root within a
 * library, described by source and destination LibraryDocument objects. ReadXml accepts two
 * shapes: explicit LibraryPath and root-name attributes with full document elements, or path
 * strings (PathSource, PathDestinationParent) plus NewName and NewId, which it splits through
 * LibraryItemPath into the same properties. Either shape may come as attributes or as child
 * elements, and children are applied after attributes. WriteXml emits only the explicit shape.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class CopyDocumentParam : CallParam, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_LIBRARY_PATH				= "LibraryPath";
		public const string XML_ATTRIBUTE_SOURCE_ROOT_NAME			= "SourceRootName";
		public const string XML_ATTRIBUTE_DESTINATION_ROOT_NAME		= "DestinationRootName";
		public const string XML_ATTRIBUTE_PATH_SOURCE				= "PathSource";
		public const string XML_ATTRIBUTE_PATH_DESTINATION_PARENT	= "PathDestinationParent";
		public const string XML_ATTRIBUTE_NEW_NAME					= "NewName";
		public const string XML_ATTRIBUTE_NEW_ID					= "NewId";		

		public const string XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT 		= "SourceLibraryDocument";
		public const string XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT 	= "DestinationLibraryDocument";

		public const string XML_ELEMENT_PATH_SOURCE						= "PathSource";
		public const string XML_ELEMENT_PATH_DESTINATION_PARENT			= "PathDestinationParent";
		public const string XML_ELEMENT_NEW_NAME						= "NewName";
		public const string XML_ELEMENT_NEW_ID							= "NewId";

		public CopyDocumentParam()
		{
		}

		public CopyDocumentParam(CallContext context, string libraryPath, string sourceRootName, LibraryDocument sourceLibraryDocument, string destinationRootName, LibraryDocument destinationLibraryDocument)
			: base(context)
		{
			LibraryPath 				= libraryPath;
			SourceRootName 				= sourceRootName;
			SourceLibraryDocument 		= sourceLibraryDocument;
			DestinationRootName 		= destinationRootName;
			DestinationLibraryDocument 	= destinationLibraryDocument;
		}
		
		public string LibraryPath 				{ get; set; }
		public string SourceRootName 			{ get; set; }
		public string DestinationRootName 		{ get; set; }
		public LibraryDocument SourceLibraryDocument { get; set; }
		public LibraryDocument DestinationLibraryDocument { get; set; }

		public override string GetName()
		{
			return "CopyDocument";
		}
		public override string GetParameters()
		{
			// Documents are reported only as present ("object") or absent ("null"), not by
			// content.
			return string.Format("LibraryPath={0};SourceRootName={1};SourceLibraryDocument={2};DestinationRootName={3};DestinationLibraryDocument={4}",
								LibraryPath,
								SourceRootName,
								SourceLibraryDocument != null ? "object" : "null",
								DestinationRootName,
								DestinationLibraryDocument != null ? "object" : "null");
		}
		public override string GetLibraryPath()
		{
			return LibraryPath;
		}

		#region IXmlSerialzable Members
		public override XmlSchema GetSchema()
		{
			return null;
		}
		public override void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;

				LibraryPath 				= reader[XML_ATTRIBUTE_LIBRARY_PATH];
				SourceRootName 				= reader[XML_ATTRIBUTE_SOURCE_ROOT_NAME];
				DestinationRootName 		= reader[XML_ATTRIBUTE_DESTINATION_ROOT_NAME];

				// The path attributes are consulted only when the LibraryPath attribute is missing
				// or empty; the source document gets an empty id and the name taken from the
				// source path, and the destination document gets the NewId and NewName attributes.
				// Example: an element with PathSource, PathDestinationParent, NewName and NewId
				// but no LibraryPath fills all five properties from those four attributes.
				if (string.IsNullOrEmpty(LibraryPath))
				{
					LibraryItemPath sourceLibraryItemPath 			= new LibraryItemPath(reader[XML_ATTRIBUTE_PATH_SOURCE], true);		
					LibraryItemPath destinationParentLibraryItemPath = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH_DESTINATION_PARENT], false);
					LibraryPath 								= sourceLibraryItemPath.LibraryPath;
					SourceRootName 								= sourceLibraryItemPath.RootName;
					SourceLibraryDocument 						= new LibraryDocument(string.Empty, sourceLibraryItemPath.Name, DocumentPackageType.Unknown, null, false);
					DestinationRootName 						= destinationParentLibraryItemPath.RootName;
					DestinationLibraryDocument 					= new LibraryDocument(reader[XML_ATTRIBUTE_NEW_ID], reader[XML_ATTRIBUTE_NEW_NAME], DocumentPackageType.Unknown, null, false);
				}

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Child elements are applied in document order, each replacing what the
						// attributes or earlier children set, so the last occurrence wins.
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
							LibraryItemPath sourceLibraryItemPath 	= new LibraryItemPath(reader.ReadElementString(), true);		

							LibraryPath 							= sourceLibraryItemPath.LibraryPath;
							SourceRootName 							= sourceLibraryItemPath.RootName;
							SourceLibraryDocument 					= new LibraryDocument(string.Empty, sourceLibraryItemPath.Name, DocumentPackageType.Unknown, null, false);
						}
						else if (reader.LocalName == XML_ELEMENT_PATH_DESTINATION_PARENT)
						{
							LibraryItemPath destinationParentLibraryItemPath = new LibraryItemPath(reader.ReadElementString(), false);

							DestinationRootName 						= destinationParentLibraryItemPath.RootName;
						}
						else if (reader.LocalName == XML_ELEMENT_NEW_NAME)
						{
							// NewName replaces the destination document with a fresh one whose id
							// is empty.
							DestinationLibraryDocument 				= new LibraryDocument(string.Empty, reader.ReadElementString(), DocumentPackageType.Unknown, null, false);
						}
						else if (reader.LocalName == XML_ELEMENT_NEW_ID)
						{
							// NewId only patches an existing destination document, so it must
							// follow NewName: placed first, its value lands on the earlier
							// document and is lost when NewName replaces it, and with no
							// destination document at all it is ignored.
							string destinationLibraryDocumentId 	= reader.ReadElementString();

							if (DestinationLibraryDocument != null)
							{
								DestinationLibraryDocument.Id 				= destinationLibraryDocumentId;
							}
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

		public override void WriteXml(XmlWriter writer)
		{
			// Attributes must be written before base.WriteXml adds the Context child, because an
			// XmlWriter rejects attributes once element content has started.
			writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
			writer.WriteAttributeString(XML_ATTRIBUTE_SOURCE_ROOT_NAME, SourceRootName);
			writer.WriteAttributeString(XML_ATTRIBUTE_DESTINATION_ROOT_NAME, DestinationRootName);

			base.WriteXml(writer);

			if (SourceLibraryDocument != null)
			{
				writer.WriteXmlSerializable(XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT, SourceLibraryDocument);
			}
			if (DestinationLibraryDocument != null)
			{
				writer.WriteXmlSerializable(XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT, DestinationLibraryDocument);
			}
		}
		#endregion
	}
}
