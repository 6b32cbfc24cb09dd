/*
 * Links a schema path to an optional SpecificationSchema object and serializes the path as an
 * attribute, with the schema as a nested Schema element. The three-argument copy constructor
 * passes one HashSet of already processed schemas down into the SpecificationSchema copy, so a
 * whole recursive copy shares a single set. WriteXml can leave the nested schema out, so that only
 * the path is written.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared.Xml
{
	public class SpecificationSchemaReference : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_PATH="Path";
		public const string XML_ELEMENT_SCHEMA="Schema";
		public string Path{ get; set; }
		public SpecificationSchema SpecificationSchema{ get; set; }
		#region Constructors

		public SpecificationSchemaReference()
		{
		}
		public SpecificationSchemaReference(string path,SpecificationSchema specificationSchema)
		{
			Path=path;
			SpecificationSchema=specificationSchema;
		}
		public SpecificationSchemaReference(
			SpecificationSchemaReference copy,
			bool copySpecificationSchema):this(copy,copySpecificationSchema,
				new HashSet<SpecificationSchema>())
		{
		}
		public SpecificationSchemaReference(SpecificationSchemaReference copy,
			bool copySpecificationSchema,
			HashSet<SpecificationSchema> processedSchemas)
		{
			if(copy!=null)
			{
				Path=copy.Path;
				// When copySpecificationSchema is false, the copy has no schema at all; it does
				// not share the source's schema object.
				if(copySpecificationSchema && copy.SpecificationSchema!=null)
				{
					SpecificationSchema=new SpecificationSchema(copy.SpecificationSchema,
						copySpecificationSchema,processedSchemas);
				}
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
				bool isEmptyElement=reader.IsEmptyElement;
				Path=reader[XML_ATTRIBUTE_PATH];
				reader.ReadStartElement();
				if(!isEmptyElement)
				{
					while(reader.MoveToContent()==XmlNodeType.Element)
					{
						if(reader.LocalName==XML_ELEMENT_SCHEMA)
						{
							// A new schema object is created for each Schema child, so when there
							// are several, the last one read is kept.
							SpecificationSchema=new SpecificationSchema();
							SpecificationSchema.ReadXml(reader);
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
			// Writes the schema by default.
			WriteXml(writer,true);
		}
		public void WriteXml(XmlWriter writer,bool writeSchema)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_PATH,Path);
			if(writeSchema && SpecificationSchema!=null)
			{
				XmlUtil.WriteXmlSerializable<SpecificationSchema>(writer,XML_ELEMENT_SCHEMA,
					SpecificationSchema);
			}
		}
	}
}
