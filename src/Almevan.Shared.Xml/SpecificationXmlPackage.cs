/*
 * Bundles a specification definition as a byte stream inside XML, where an element carries an Id
 * attribute and a Stream child with a Length attribute. The definition and the raw stream are two
 * views of the same data. The SpecificationDefinition getter loads the definition from Stream on
 * first use and caches it. WriteXml builds the bytes either from Stream or by saving the
 * definition, then replaces Stream with an in-memory copy of the bytes it wrote.
 */
using System;
using System.IO;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SpecificationXmlPackage
	{
		public const string XML_ATTRIBUTE_ID="Id";
		public const string XML_ATTRIBUTE_LENGTH="Length";
		public const string XML_ELEMENT_STREAM="Stream";
		public string Id{ get; set; }
		public SpecificationDefinitionXml SpecificationDefinition
		{
			get
			{
				if(_specificationDefinition!=null)
				{
					return _specificationDefinition;
				}
				// The cached definition takes precedence; loading only happens when none is set
				// and the stream has content, and otherwise the getter returns null.
				if(Stream!=null && Stream.Length>0)
				{
					_specificationDefinition=
						SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(Stream);
					return _specificationDefinition;
				}
				return null;
			}
			set
			{
				_specificationDefinition=value;
			}
		}
		public Stream Stream{ get; set; }
		private SpecificationDefinitionXml _specificationDefinition;
		public SpecificationXmlPackage()
		{
		}
		public SpecificationXmlPackage(SpecificationDefinitionXml specificationDefinition)
		{
			// Sets the field directly, so Stream stays null until WriteXml fills it.
			_specificationDefinition=specificationDefinition;
		}
		public SpecificationXmlPackage(Stream stream,string id)
		{
			Stream=stream;
			Id=id;
		}
		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			if(reader.MoveToContent()==XmlNodeType.Element)
			{
				bool isEmptyElement=reader.IsEmptyElement;
				Id=reader[XML_ATTRIBUTE_ID];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_STREAM)
						{
							ReadStream(reader);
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
		public void WriteXml(XmlWriter writer)
		{
			if(!String.IsNullOrEmpty(Id))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_ID,Id);
			}
			MemoryStream memoryStream=new MemoryStream();
			if(Stream!=null)
			{
				// Stream is rewound before copying, so the bytes start at the beginning however
				// far it was read before; this requires a seekable stream.
				Stream.Position=0;
				Shared.Util.StreamUtil.CopyStream(Stream,memoryStream);
			}
			else if(SpecificationDefinition!=null)
			{
				SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(SpecificationDefinition,memoryStream);
			}
			// A Stream element is written in every case; when there is neither a stream nor a
			// definition it has a Length of 0.
			if(memoryStream!=null)
			{
				writer.WriteStartElement(XML_ELEMENT_STREAM);
				writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH,memoryStream.Length.ToString());
				Shared.Util.StreamUtil.WriteStream(writer,memoryStream);
				// After writing, Stream holds a fresh copy of the written bytes, so later calls
				// see the same content.
				Stream=new MemoryStream(memoryStream.ToArray());
				writer.WriteEndElement();
			}
		}
		private void ReadStream(XmlReader reader)
		{
			// The Length attribute is parsed and passed on as the number of bytes for
			// StreamUtil.ReadStream to read from the element.
			int length=FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
			Stream=Shared.Util.StreamUtil.ReadStream(reader,length);
		}
	}
}
