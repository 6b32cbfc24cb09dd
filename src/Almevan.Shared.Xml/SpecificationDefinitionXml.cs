using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared.Util;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
	/// <summary>
	/// XML representation of a specification definition
	/// </summary>
	public class SpecificationDefinitionXml: IXmlSerializable
	{
		//
		// Constants
		//

		//Current Version
		public const string VERSION = "3.4";

		//XML Attributes
		public const string XML_ATTRIBUTE_VERSION = "Version";

		//XML Elements
		public const string XML_ELEMENT_SCHEMA_REFERENCE = "SchemaReference";
		public const string XML_ELEMENT_SCHEMATRON_LIBRARY = "SchematronLibrary";

		//
		// Fields
		//

		private List<SpecificationSchemaReference> _schemas;
		private SchematronLibrary _schematronLibrary;

		//
		// Constructors
		//

		/// <summary>
		/// Constructor
		/// </summary>
		public SpecificationDefinitionXml()
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="copy">SpecificationDefinitionXml to copy</param>
		public SpecificationDefinitionXml(SpecificationDefinitionXml copy, bool copySpecificationSchema)
		{
			if (copy != null)
			{
				if (copy.ContainsSchema)
				{
					foreach (SpecificationSchemaReference specificationSchemaRef in copy.Schemas)
					{
						Schemas.Add(new SpecificationSchemaReference(specificationSchemaRef, copySpecificationSchema));
					}

					RefreshSpecificationSchemaReferences();
				}

				if (copy._schematronLibrary != null)
				{
					SchematronLibrary = new SchematronLibrary(copy.SchematronLibrary);
				}
			}
		}

		//
		// Properties
		//
		public List<SpecificationSchemaReference> Schemas
		{
			get
			{
				if (_schemas == null)
				{
					_schemas = new List<SpecificationSchemaReference>();
				}

				return _schemas;
			}
			set
			{
				_schemas = value;
			}
		}

		public bool ContainsSchema
		{
			get
			{
				return _schemas != null && Schemas.Count > 0;
			}
		}

		public SchematronLibrary SchematronLibrary
		{
			get
			{
				if (_schematronLibrary == null)
				{
					_schematronLibrary = new SchematronLibrary();
				}

				return _schematronLibrary;
			}
			set
			{
				_schematronLibrary = value;
			}
		}

		//
		// Methods
		//

		/// <summary>
		/// Return all the schema with root element
		/// </summary>
		/// <returns></returns>
		public List<SpecificationSchemaReference> GetSpecificationSchemaWithRootElement()
		{
			List<SpecificationSchemaReference> specificationSchemaRefs = new List<SpecificationSchemaReference>();

			if (ContainsSchema)
			{
				foreach (SpecificationSchemaReference specificationSchemaReference in Schemas)
				{
					if (specificationSchemaReference.SpecificationSchema != null && specificationSchemaReference.SpecificationSchema.ContainsRootElement)
					{
						specificationSchemaRefs.Add(specificationSchemaReference);
					}
				}
			}

			return specificationSchemaRefs;
		}

		/// <summary>
		/// Return the SpecificationSchema with the given root Element name 
		/// </summary>
		/// <param name="rootElementName"></param>
		/// <returns>SpecificationSchema from the root element name. Null if there is no match.</returns>
		public SpecificationSchema GetSpecificationSchema(string rootElementName)
		{
			var result = GetSpecificationSchemaWithRootElement().FirstOrDefault(p => p.SpecificationSchema.RootElements.Any(q => q.Name == rootElementName));

			return result == null ? null : result.SpecificationSchema;
		}

		/// <summary>
		/// Return a SpecificationSchemaReference with the given path. Null if there is no match.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public SpecificationSchemaReference GetSpecificationSchemaReference(string path)
		{
			path = path == null ? string.Empty : path;

			if (!ContainsSchema)
			{
				return null;
			}

			return Schemas.FirstOrDefault(p => ((p.Path == null ? string.Empty : p.Path).ToLower() == path.ToLower()));
		}

		/// <summary>
		/// Search elements in all the schematron
		/// </summary>
		/// <param name="name">Element name</param>
		/// <param name="searchType">Type of search</param>
		/// <param name="maxResult">Maximum of result for each schematron in this definition</param>
		/// <returns>List of matching elements</returns>
		public List<SearchElementEntry> SearchElement(string name, SearchElementType searchType, int maxResult)
		{
			List<SearchElementEntry> results = new List<SearchElementEntry>();

			if (ContainsSchema)
			{
				foreach (SpecificationSchemaReference schematron in Schemas)
				{
					if (schematron.SpecificationSchema != null)
					{
						results.AddRange(schematron.SpecificationSchema.SearchElement(name, searchType, maxResult));
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Update the schemas in the definition whose path for the new specificationSchemaReference
		/// The specification schema's schemas will also be updated if found one can be with the same path
		/// </summary>
		/// <param name="newSpecificationSchemaReference">New schemas to use for update schemas.</param>
		public void UpdateSpecificationSchema(SpecificationSchemaReference newSpecificationSchemaReference)
		{
			UpdateSpecificationSchema(newSpecificationSchemaReference, new HashSet<SpecificationSchemaReference>());
			RefreshSpecificationSchemaReferences();
		}

		/// <summary>
		/// Return the object from the given xPath. The object can be an element, an atrribute.
		/// The root element needs to existe
		/// Example: /EXTERNAL-TBL/HDR/BLASTCNTL/@BLAST_PROG_NAME
		/// </summary>
		/// <param name="xPath"></param>
		/// <returns> Return the object from the xPath and the specificationSchema that do contaign the object</returns>
		public object GetObjectFromXPath(string xPath, out SpecificationSchema specificationSchema)
		{
			object selectedObject = null;
			specificationSchema = null;

			if (!string.IsNullOrEmpty(xPath))
			{
				// Convert XPath to a list of string
				List<string> xPathParts = xPath.Split('/').Where(entry => !string.IsNullOrEmpty(entry)).ToList();

				if (xPathParts.Count > 0)
				{
					// Search each root element of schema
					var rootElementMatch = GetSpecificationSchemaWithRootElement()
						.SelectMany(specificationSchemaRef => specificationSchemaRef.SpecificationSchema.RootElements, (specificationSchemaRef, rootElement) => new { specificationSchemaRef, rootElement })
						.Where(e => e.rootElement.Name == xPathParts[0])
						.Select(e => new { SpecificationSchema = e.specificationSchemaRef.SpecificationSchema, RootElement = e.rootElement })
						.FirstOrDefault();

					// Get object from root element
					if (rootElementMatch != null)
					{
						specificationSchema = rootElementMatch.SpecificationSchema;
						selectedObject = rootElementMatch.RootElement;

						for (int xPathPartIndex = 1; xPathPartIndex < xPathParts.Count && selectedObject != null; xPathPartIndex++)
						{
							string name = xPathParts[xPathPartIndex];

							if (selectedObject is Element)
							{
								Element element = (Element)selectedObject;

								if (name.StartsWith("@"))
								{
									name = name.Substring(1);
									selectedObject = rootElementMatch.SpecificationSchema.GetAttributes(element).FirstOrDefault(entry => entry.Name == name);
								}
								else
								{
									ElementChild elementOrder = rootElementMatch.SpecificationSchema.GetElementChild(element);

									if (elementOrder != null)
									{
										selectedObject = elementOrder.GetElementFromName(name);
									}
									else
									{
										selectedObject = null;
									}
								}
							}
						}
					}
				}
			}

			return selectedObject;
		}

		public List<string> GetDataTypeNames()
		{
			List<string> dataTypeNames = new List<string>();

			if (ContainsSchema)
			{
				foreach (SpecificationSchemaReference specificationSchemaRef in Schemas)
				{
					SpecificationSchema specificationSchema = specificationSchemaRef.SpecificationSchema;

					if (specificationSchema != null)
					{
						dataTypeNames.AddRange(specificationSchema.DataTypes.Select(entry => entry.Name));
					}
				}
			}

			return dataTypeNames.Distinct().OrderBy(entry => entry).ToList();
		}

		//
		// Internal methods
		//

		/// <summary>
		/// Update the schemas in the definition whose path for the new specificationSchemaReference
		/// The specification schema's schemas will also be updated if found one can be with the same path
		/// </summary>
		/// <param name="newSpecificationSchemaReference">New schemas to use for update schemas.</param>
		private void UpdateSpecificationSchema(SpecificationSchemaReference newSpecificationSchemaReference, HashSet<SpecificationSchemaReference> processedSchemas)
		{
			if (newSpecificationSchemaReference != null && newSpecificationSchemaReference.SpecificationSchema != null)
			{
				SpecificationSchemaReference specificationSchemaReference = GetSpecificationSchemaReference(newSpecificationSchemaReference.Path);

				if (specificationSchemaReference != null)
				{
					specificationSchemaReference.SpecificationSchema = newSpecificationSchemaReference.SpecificationSchema;
					processedSchemas.Add(newSpecificationSchemaReference);

					// Update its schemas
					if (newSpecificationSchemaReference.SpecificationSchema.ContainsReferencedSchema)
					{
						foreach (SpecificationSchemaReference referencedSchemaReference in newSpecificationSchemaReference.SpecificationSchema.ReferencedSchemas)
						{
							if (!processedSchemas.Contains(referencedSchemaReference))
							{
								UpdateSpecificationSchema(referencedSchemaReference, processedSchemas);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Refresh the specification schema references in the schemas
		/// </summary>
		private void RefreshSpecificationSchemaReferences()
		{
			foreach (SpecificationSchemaReference specificationSchemaReference in Schemas)
			{
				if (specificationSchemaReference.SpecificationSchema != null && specificationSchemaReference.SpecificationSchema.ContainsReferencedSchema)
				{
					foreach (SpecificationSchemaReference referencedSchemaReference in specificationSchemaReference.SpecificationSchema.ReferencedSchemas)
					{
						SpecificationSchemaReference refactorSchemaReference = GetSpecificationSchemaReference(referencedSchemaReference.Path);

						if (refactorSchemaReference != null)
						{
							referencedSchemaReference.SpecificationSchema = refactorSchemaReference.SpecificationSchema;
						}
					}
				}
			}
		}

		//
		// IXmlSerializable methods
		//
		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyTag = reader.IsEmptyElement;

				reader.ReadStartElement();

				if (!isEmptyTag)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_SCHEMA_REFERENCE)
						{
							SpecificationSchemaReference specificationSchemaReference = new SpecificationSchemaReference();
							specificationSchemaReference.ReadXml(reader);

							Schemas.Add(specificationSchemaReference);
						}
						else if (reader.LocalName == XML_ELEMENT_SCHEMATRON_LIBRARY)
						{
							SchematronLibrary = new SchematronLibrary();
							SchematronLibrary.ReadXml(reader);
						}
						else
						{
							// Unknown element, skip it
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}
		public void WriteXml(XmlWriter writer)
		{
			//Version
			writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

			//Schemas
			if (ContainsSchema)
			{
				foreach (SpecificationSchemaReference schemaReference in Schemas)
				{
					writer.WriteStartElement(XML_ELEMENT_SCHEMA_REFERENCE);
					schemaReference.WriteXml(writer, false);
					writer.WriteEndElement();
				}
			}

			//SchematronLibrary
			XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_SCHEMATRON_LIBRARY, SchematronLibrary);
		}
	}
}
