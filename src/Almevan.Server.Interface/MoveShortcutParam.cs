/*
 * Carries a request to move a shortcut from a source root to a destination root within a library,
 * with source and destination LibraryDocument objects. ReadXml takes the library path and root
 * names from attributes and each document from its named child element, replacing any document set
 * before. WriteXml writes the same shape and leaves out a document element when that document is
 * null.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class MoveShortcutParam : CallParam, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_LIBRARY_PATH				= "LibraryPath";
		public const string XML_ATTRIBUTE_SOURCE_ROOT_NAME			= "SourceRootName";
		public const string XML_ATTRIBUTE_DESTINATION_ROOT_NAME		= "DestinationRootName";

		public const string XML_ELEMENT_SOURCE_LIBRARY_DOCUMENT 		= "SourceLibraryDocument";
		public const string XML_ELEMENT_DESTINATION_LIBRARY_DOCUMENT 	= "DestinationLibraryDocument";

		public MoveShortcutParam()
		{
		}

		public MoveShortcutParam(CallContext context, string libraryPath, string sourceRootName, LibraryDocument sourceLibraryDocument, string destinationRootName, LibraryDocument destinationLibraryDocument)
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
			return "MoveShortcut";
		}

		public override string GetParameters()
		{
			// Documents are rendered through their ToString; a null document appears as an empty
			// string.
			return string.Format("LibraryPath={0};SourceRootName={1};SourceLibraryDocument={2};DestionationRootName={3};DestinationLibraryDocument={4}",
								LibraryPath,
								SourceRootName,
								SourceLibraryDocument,
								DestinationRootName,
								DestinationLibraryDocument);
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
				// The empty-element flag and the attributes must be read before ReadStartElement
				// moves the reader off the start tag; an empty element then has no content and no
				// end tag to read.
				bool isEmptyElement = reader.IsEmptyElement;

				LibraryPath 			= reader[XML_ATTRIBUTE_LIBRARY_PATH];
				SourceRootName 			= reader[XML_ATTRIBUTE_SOURCE_ROOT_NAME];
				DestinationRootName 	= reader[XML_ATTRIBUTE_DESTINATION_ROOT_NAME];

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// Context is picked up only when it is the first child; other unknown
					// children, including a late Context, are skipped.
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
			// Attributes precede the Context and document children because an XmlWriter cannot add
			// attributes once content has been written.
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
