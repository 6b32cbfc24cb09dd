/*
 * Carries a request to delete a shortcut, identified by library path, root name and a
 * LibraryDocument. ReadXml takes the path and root name from attributes and the document from a
 * LibraryDocument child, skipping other children; WriteXml writes the same shape and leaves the
 * document element out when it is null.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class DeleteShortcutParam : CallParam, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_LIBRARY_PATH			= "LibraryPath";
		public const string XML_ATTRIBUTE_ROOT_NAME				= "RootName";

		public const string XML_ELEMENT_LIBRARY_DOCUMENT		= "LibraryDocument";

		public DeleteShortcutParam()
		{
		}

		public DeleteShortcutParam(CallContext context, string libraryPath, string rootName, LibraryDocument libraryDocument)
			: base(context)
		{
			LibraryPath 	= libraryPath;
			RootName 		= rootName;
			LibraryDocument = libraryDocument;
		}

		public string LibraryPath 	{ get; set; }
		public string RootName 		{ get; set; }
		public LibraryDocument LibraryDocument 	{ get; set; }

		public override string GetName()
		{
			return "DeleteShortcut";
		}

		public override string GetParameters()
		{
			// LibraryDocument is formatted through its ToString, and a null document shows as an
			// empty string.
			return string.Format("LibraryPath={0};RootName={1};LibraryDocument={2}",
								LibraryPath,
								RootName,
								LibraryDocument);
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

				LibraryPath 	= reader[XML_ATTRIBUTE_LIBRARY_PATH];
				RootName 		= reader[XML_ATTRIBUTE_ROOT_NAME];

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// Context is picked up only as the first child; any later child other than
					// LibraryDocument, including a late Context, is skipped.
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
						{
							LibraryDocument = new LibraryDocument();

							LibraryDocument.ReadXml(reader);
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
			// Attributes have to precede the Context child, since an XmlWriter refuses attributes
			// once content has been written.
			writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
			writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);

			base.WriteXml(writer);

			if (LibraryDocument != null)
			{
				writer.WriteXmlSerializable(XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
			}
		}
		#endregion
	}
}
