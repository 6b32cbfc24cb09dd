/*
 * Carries a request to copy a folder from Path to NewPath, read from attributes or from Path and
 * NewPath child elements, which replace the attribute values when both are present. It does not
 * override GetLibraryPath, so the base empty string is reported for it.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class CopyFolderParam : CallParam, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_PATH				= "Path";
		public const string XML_ATTRIBUTE_NEW_PATH			= "NewPath";

		public const string XML_ELEMENT_PATH				= "Path";
		public const string XML_ELEMENT_NEW_PATH			= "NewPath";

		public CopyFolderParam()
		{
		}

		public CopyFolderParam(CallContext context, string path, string newPath)
			: base(context)
		{
			Path 			= path;
			NewPath 		= newPath;
		}

		public string Path 		{ get; set; }
		public string NewPath 	{ get; set; }

		public override string GetName()
		{
			return "CopyFolder";
		}
		public override string GetParameters()
		{
			return string.Format("Path={0};NewPath={1}",
								Path,
								NewPath);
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

				Path 		= reader[XML_ATTRIBUTE_PATH];
				NewPath 	= reader[XML_ATTRIBUTE_NEW_PATH];

				// Attributes are read while the reader is still on the start tag; ReadStartElement
				// moves past it, and for an empty element no content or end tag remains.
				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_PATH)
						{
							Path 		= reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_NEW_PATH)
						{
							NewPath 	= reader.ReadElementString();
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
		/// Attributes go out before the Context child written by base.WriteXml, which is the only
		/// order an XmlWriter allows; the reader takes this shape through its attribute reads.
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
			writer.WriteAttributeString(XML_ATTRIBUTE_NEW_PATH, NewPath);

			base.WriteXml(writer);
		}
		#endregion
	}
}
