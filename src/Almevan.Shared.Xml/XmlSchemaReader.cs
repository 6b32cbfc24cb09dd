/*
 * Loads an XSD file through XmlSchemaSet and converts the compiled schema into the profile model.
 * Global elements become root elements, named complex types become items and named simple types
 * become data types. The private readers call each other recursively: an item reads its content
 * particle, a particle reads nested groups and elements, and an element with an inline complex
 * type adds a further item to the same schema. Type references are reduced to local names, except
 * that built-in XML Schema types keep an "xs:" prefix. Documentation annotations are flattened
 * into one trimmed text.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// Reads an XML schema (XSD, with the schemas it includes) into a <see cref="SpecificationSchema"/>:
    /// the root elements, the complex types as items and the simple types as data types.
    /// The counterpart of <see cref="XmlSchemaWriter"/>.
    /// </summary>
    public class XmlSchemaReader
    {
        #region Public methods

        /// <summary>
        /// Creates an XML profile holding the schema of an XSD file.
        /// </summary>
        /// <param name="path">The path of the XSD file.</param>
        public static SpecificationDefinitionXml ReadSpecificationDefinition(string path)
        {
            // The profile gets a single schema reference, named after the file including its
            // extension, while the schema itself is named without the extension.
            var specificationDefinition = new SpecificationDefinitionXml();
            specificationDefinition.Schemas.Add(new SpecificationSchemaReference(Path.GetFileName(path), ReadSpecificationSchema(path)));
            return specificationDefinition;
        }

        /// <summary>
        /// Reads the schema of an XSD file.
        /// </summary>
        /// <param name="path">The path of the XSD file.</param>
        public static SpecificationSchema ReadSpecificationSchema(string path)
        {
            var schemaSet = new XmlSchemaSet();
            using (var reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                // Passing null as the target namespace lets the schema's own targetNamespace be
                // used.
                schemaSet.Add(null, reader);
            }
            // Compile must run before GlobalElements and GlobalTypes are read, since those
            // collections are only filled by compilation.
            schemaSet.Compile();

            var specificationSchema = new SpecificationSchema(Path.GetFileNameWithoutExtension(path));
            // Root elements are read before the global types, so items built from their anonymous
            // complex types are added to Items ahead of the named types.
            foreach (XmlSchemaElement schemaElement in schemaSet.GlobalElements.Values)
            {
                specificationSchema.RootElements.Add(ReadElement(schemaElement, specificationSchema));
            }
            foreach (XmlSchemaType schemaType in schemaSet.GlobalTypes.Values)
            {
                // Types in the XML Schema namespace are skipped, so only the schema's own
                // definitions become items or data types.
                if (schemaType.QualifiedName.Namespace == XmlSchemaWriter.NAMESPACE_XML_SCHEMA)
                {
                    continue;
                }
                if (schemaType is XmlSchemaComplexType complexType)
                {
                    specificationSchema.Items.Add(ReadItem(new Item(), complexType, complexType.Name, specificationSchema));
                }
                else if (schemaType is XmlSchemaSimpleType simpleType)
                {
                    var dataType = new DataType { Name = simpleType.Name, Documentation = GetDocumentation(simpleType) };
                    // Only a restriction records a base; list and union simple types produce a
                    // data type with no Base set.
                    if (simpleType.Content is XmlSchemaSimpleTypeRestriction restriction)
                    {
                        dataType.Base = GetTypeName(restriction.BaseTypeName);
                        dataType.BaseType = BaseType.Restriction;
                    }
                    specificationSchema.DataTypes.Add(dataType);
                }
            }
            return specificationSchema;
        }

        #endregion

        #region Private methods

        private static Item ReadItem(Item item, XmlSchemaComplexType complexType, string name, SpecificationSchema specificationSchema)
        {
            item.Name = name;
            item.Documentation = GetDocumentation(complexType);
            item.Abstract = complexType.IsAbstract;
            item.Mixed = complexType.IsMixed;

            // The type's own particle and attributes are the defaults; a complex content extension
            // or restriction replaces them with the ones declared inside the derivation.
            XmlSchemaParticle particle = complexType.Particle;
            XmlSchemaObjectCollection attributes = complexType.Attributes;
            if (complexType.ContentModel != null && complexType.ContentModel.Content is XmlSchemaComplexContentExtension extension)
            {
                item.Base = GetTypeName(extension.BaseTypeName);
                item.BaseType = BaseType.Extension;
                particle = extension.Particle;
                attributes = extension.Attributes;
            }
            else if (complexType.ContentModel != null && complexType.ContentModel.Content is XmlSchemaComplexContentRestriction restriction)
            {
                item.Base = GetTypeName(restriction.BaseTypeName);
                item.BaseType = BaseType.Restriction;
                particle = restriction.Particle;
                attributes = restriction.Attributes;
            }
            else if (complexType.ContentModel != null && complexType.ContentModel.Content is XmlSchemaSimpleContentExtension simpleExtension)
            {
                item.Base = GetTypeName(simpleExtension.BaseTypeName);
                item.BaseType = BaseType.Extension;
                attributes = simpleExtension.Attributes;
            }

            item.Child = ReadParticle(particle, specificationSchema);
            // OfType keeps plain attribute declarations only; attribute group references and
            // anyAttribute are not read.
            foreach (var attribute in attributes.OfType<XmlSchemaAttribute>())
            {
                item.Attributes.Add(ReadAttribute(attribute));
            }
            return item;
        }

        /// <summary>
        /// Returns null for a null particle or a kind not handled here, such as a wildcard, and
        /// callers drop those nulls, so unknown content vanishes instead of failing.
        /// </summary>
        private static ElementChild ReadParticle(XmlSchemaParticle particle, SpecificationSchema specificationSchema)
        {
            ElementChild child = null;
            if (particle is XmlSchemaElement schemaElement)
            {
                child = ReadElement(schemaElement, specificationSchema);
            }
            else if (particle is XmlSchemaSequence || particle is XmlSchemaAll)
            {
                var sequence = new Sequence();
                foreach (var item in ((XmlSchemaGroupBase)particle).Items.OfType<XmlSchemaParticle>())
                {
                    var itemChild = ReadParticle(item, specificationSchema);
                    if (itemChild != null)
                    {
                        sequence.Children.Add(itemChild);
                    }
                }
                child = sequence;
            }
            else if (particle is XmlSchemaChoice schemaChoice)
            {
                var choice = new Choice();
                foreach (var item in schemaChoice.Items.OfType<XmlSchemaParticle>())
                {
                    var itemChild = ReadParticle(item, specificationSchema);
                    if (itemChild != null)
                    {
                        choice.Choices.Add(itemChild);
                    }
                }
                child = choice;
            }
            else if (particle is XmlSchemaGroupRef groupRef)
            {
                // Only the local name of the group is kept; its namespace is dropped.
                child = new ElementGroupReference { Ref = groupRef.RefName.Name };
            }

            if (child != null)
            {
                // The strings are null when the schema omits the attribute, so they default to
                // "1", the XML Schema default for both bounds. A maxOccurs of "unbounded" passes
                // through unchanged.
                child.MinOccurs = particle.MinOccursString ?? "1";
                child.MaxOccurs = particle.MaxOccursString ?? "1";
            }
            return child;
        }

        private static Element ReadElement(XmlSchemaElement schemaElement, SpecificationSchema specificationSchema)
        {
            // For a reference such as ref="tns:Order", the name becomes the local part "Order".
            var element = new Element
            {
                Name = !schemaElement.RefName.IsEmpty ? schemaElement.RefName.Name : schemaElement.Name,
                Type = GetTypeName(schemaElement.SchemaTypeName),
                Description = GetDocumentation(schemaElement),
                Default = schemaElement.DefaultValue,
                Fixed = schemaElement.FixedValue
            };

            // An anonymous complex type becomes an item named after its element
            if (schemaElement.SchemaType is XmlSchemaComplexType anonymousType && specificationSchema.GetDefinition(element.Name) == null)
            {
                element.Type = element.Name;
                specificationSchema.Items.Add(ReadItem(new Item(), anonymousType, element.Name, specificationSchema));
            }
            return element;
        }

        private static Attribute ReadAttribute(XmlSchemaAttribute schemaAttribute)
        {
            var attribute = new Attribute
            {
                Name = !schemaAttribute.RefName.IsEmpty ? schemaAttribute.RefName.Name : schemaAttribute.Name,
                Type = GetTypeName(schemaAttribute.SchemaTypeName),
                Description = GetDocumentation(schemaAttribute),
                Default = schemaAttribute.DefaultValue,
                Fixed = schemaAttribute.FixedValue
            };
            // XmlSchemaUse.None, when use is not written, matches no branch and leaves Use at the
            // value it already had on the new Attribute.
            if (schemaAttribute.Use == XmlSchemaUse.Required)
            {
                attribute.Use = AttributeUse.Required;
            }
            else if (schemaAttribute.Use == XmlSchemaUse.Prohibited)
            {
                attribute.Use = AttributeUse.Prohibited;
            }
            else if (schemaAttribute.Use == XmlSchemaUse.Optional)
            {
                attribute.Use = AttributeUse.Optional;
            }
            return attribute;
        }

        /// <summary>
        /// The name of a type as the profile names it: the built-in types of XML Schema keep their "xs:" prefix.
        /// </summary>
        private static string GetTypeName(XmlQualifiedName typeName)
        {
            // For example, xs:string becomes "xs:string", while tns:Address becomes "Address" with
            // its namespace dropped.
            return typeName.Namespace == XmlSchemaWriter.NAMESPACE_XML_SCHEMA ? "xs:" + typeName.Name : typeName.Name;
        }

        private static string GetDocumentation(XmlSchemaAnnotated annotated)
        {
            if (annotated.Annotation == null)
            {
                return null;
            }
            // Every documentation entry contributes the trimmed inner text of each of its markup
            // nodes, and entries without markup are skipped.
            var texts = annotated.Annotation.Items.OfType<XmlSchemaDocumentation>()
                .Where(p => p.Markup != null)
                .SelectMany(p => p.Markup.Select(node => node.InnerText.Trim()));
            // For example, texts "Order" and "header" give "Order header"; an empty result is
            // turned into null so callers see absent documentation the same way as no annotation.
            var documentation = string.Join(" ", texts);
            return string.IsNullOrEmpty(documentation) ? null : documentation;
        }

        #endregion
    }
}
