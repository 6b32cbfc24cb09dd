/*
 * Holds one namespace binding as a prefix and a URI and round-trips it as two attributes of an XML
 * element. ReadXml and WriteXml work on the element the caller has opened: they read or write only
 * its attributes, and the caller writes the start and end tags.
 */
using System;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SchematronNamespace : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_PREFIX="Prefix";
		public const string XML_ATTRIBUTE_URI="Uri";
		public string Prefix{ get; set; }
		public string Uri{ get; set; }
		#region Constructors

		public SchematronNamespace()
		{
		}
		public SchematronNamespace(string prefix, string uri)
		{
			Prefix=prefix;
			Uri=uri;
		}
		/// <summary>
		/// A null copy leaves both properties null, the same as the parameterless constructor.
		/// </summary>
		public SchematronNamespace(SchematronNamespace copy)
		{
			if(copy!=null)
			{
				Prefix=copy.Prefix;
				Uri=copy.Uri;
			}
        }
        #endregion

		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				// The empty flag must be taken before ReadStartElement moves past the start tag,
				// since an empty element has no end tag to consume.
				bool isEmptyElement=reader.IsEmptyElement;
				// Attributes can only be read while the reader sits on the start tag, so both are
				// taken before ReadStartElement.
				Prefix=reader[XML_ATTRIBUTE_PREFIX];
				Uri=reader[XML_ATTRIBUTE_URI];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					// Any child elements carry nothing for this type and are skipped one by one
					// until the reader reaches the end tag.
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}
		}
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_PREFIX,Prefix);
			writer.WriteAttributeString(XML_ATTRIBUTE_URI,Uri);
		}
	}
}
