/*
 * Converts an in-memory specification model into System.Xml.Schema objects for XSD output and into
 * XmlDocument trees for Schematron output. WriteHL7Schema builds one XmlSchema per referenced
 * specification schema through CreateSchema, which dispatches to the Create* helpers for types,
 * groups, attributes and annotations. It then wires each xs:include to the generated schema whose
 * path matches. WriteSchematrons builds one standalone Schematron document per library entry
 * through CreateSchematronTemplate. Both paths share GetQualifiedName for prefix-to-namespace
 * mapping and WriteNarrativeBlocks for assertion text. The class holds no state, so the public
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// Static-only builder: each public method returns fresh objects, and nothing is cached between
    /// calls.
    /// </summary>
    public class XmlSchemaWriter
    {
        /// <summary>
        /// Relative folder that WriteSchematrons prefixes to every generated .sch file name.
        /// </summary>
        public const string PATH_SCHEMATRON_DIRECTORY = "templates";

        /// <summary>
        /// Format string whose single placeholder fills both the entity name and the file base
        /// name; for example "foo" gives &lt;!ENTITY ent-foo SYSTEM 'foo.ent'&gt;.
        /// </summary>
        public const string DOCUMENT_TYPE_ENTITY = "<!ENTITY ent-{0} SYSTEM '{0}.ent'>";

        /// <summary>
        /// These prefixes are declared on every generated schema in CreateSchema and are also
        /// recognised by GetQualifiedName, so a type written as "mif:X" resolves to the namespace
        /// declared under that prefix.
        /// </summary>
        public const string PREFIX_MIF = "mif";
        public const string PREFIX_SCH = "sch";

        /// <summary>
        /// Namespace that GetQualifiedName assigns to the "xs" prefix; CreateComplexType compares
        /// against it to detect built-in simple bases.
        /// </summary>
        public const string NAMESPACE_XML_SCHEMA = "http://www.w3.org/2001/XMLSchema";
        /// <summary>
        /// Default and target namespace of every generated schema, and the fallback namespace for
        /// unprefixed or unknown-prefixed type names.
        /// </summary>
        public const string NAMESPACE_URN_HL7_ORG_V3 = "urn:hl7-org:v3";
        public const string NAMESPACE_URN_HL7_ORG_V3_MIF = "urn:hl7-org:v3/mif";
        public const string NAMESPACE_SCHEMATRON = "http://www.ascc.net/xml/schematron";

        public const string XML_ATTRIBUTE_NAME = "name";
        public const string XML_ATTRIBUTE_ABSTRACT = "abstract";
        public const string XML_ATTRIBUTE_ID = "id";
        public const string XML_ATTRIBUTE_TEST = "test";
        public const string XML_ATTRIBUTE_PREFIX = "prefix";
        public const string XML_ATTRIBUTE_URI = "uri";
        public const string XML_ATTRIBUTE_PATTERN = "pattern";
        public const string XML_ATTRIBUTE_SEE = "see";
        public const string XML_ATTRIBUTE_CONTEXT = "context";
        /// <summary>
        /// Set as an ordinary attribute on the Schematron root so the output carries a namespace
        /// declaration binding "cda" to the HL7 v3 namespace for use in rule contexts and tests.
        /// </summary>
        public const string XML_ATTRIBUTE_XMLNS_CDA = "xmlns:cda";

        public const string XML_ELEMENT_DIFF = "diff";
        public const string XML_ELEMENT_PATTERN = "pattern";
        public const string XML_ELEMENT_RULE = "rule";
        public const string XML_ELEMENT_ASSERT = "assert";
        public const string XML_ELEMENT_REPORT = "report";
        public const string XML_ELEMENT_SCHEMA = "schema";
        public const string XML_ELEMENT_TITLE = "title";
        public const string XML_ELEMENT_NS = "ns";
        public const string XML_ELEMENT_PHASE = "phase";
        public const string XML_ELEMENT_ACTIVE = "active";

        /// <summary>
        /// Returns an empty list when the definition is null or has no schemas; otherwise one entry
        /// per schema reference, in input order, possibly null where CreateSchema could not build
        /// one.
        /// </summary>
        public static List<XmlSchemaReference> WriteHL7Schema(SpecificationDefinitionXml specificationDefinition)
        {
            List<XmlSchemaReference> list = new List<XmlSchemaReference>();
            if (specificationDefinition != null && specificationDefinition.ContainsSchema)
            {
                foreach (SpecificationSchemaReference sr in specificationDefinition.Schemas)
                {
                    // Every schema is created before any include is resolved, because an include
                    // may point to a schema that appears later in the list.
                    list.Add(CreateSchema(sr));
                }

                // Second pass: resolves each include of each generated schema against the paths
                // produced by the first pass.
                foreach (XmlSchemaReference xmlSchemaReference in list)
                {
                    // Entries can be null when CreateSchema got a reference without a
                    // SpecificationSchema; accessing XmlSchema on such an entry would throw, so
                    // the check relies on the list not holding null references.
                    if (xmlSchemaReference.XmlSchema != null)
                    {
                        // Includes are relative to the including schema's folder; for a schema at
                        // "core/datatypes.xsd" this gives "core".
                        string path = Path.GetDirectoryName(xmlSchemaReference.Path);
                        foreach (XmlSchemaObject xso in xmlSchemaReference.XmlSchema.Includes)
                        {
                            if (xso is XmlSchemaInclude xmlSchemaInclude)
                            {
                                // Backslashes are turned into forward slashes so the combined path
                                // uses the same form as the paths stored by CreateSchema; for
                                // example "core" and "voc.xsd" give "core/voc.xsd" on any
                                // platform.
                                string referencedSchemaPath = Path.Combine(path, xmlSchemaInclude.SchemaLocation).Replace("\\", "/");

                                // First schema whose stored path matches exactly; the comparison
                                // is ordinal and case-sensitive, so paths that differ only in case
                                // or separators do not match.
                                XmlSchemaReference referencedSchemaReference = list.Where(p => p.Path == referencedSchemaPath).FirstOrDefault();
                                // Attaches the generated XmlSchema object to the include, or
                                // clears it to null when no generated schema has that path.
                                xmlSchemaInclude.Schema = referencedSchemaReference == null ? null : referencedSchemaReference.XmlSchema;
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns one template per Schematron in library order, each paired with a relative path
        /// under the templates folder; an empty list comes back for a null definition or a library
        /// without Schematrons.
        /// </summary>
        public static List<XmlSchematronReference> WriteSchematrons(SpecificationDefinitionXml specificationDefinition)
        {
            List<XmlSchematronReference> list = new List<XmlSchematronReference>();
            if (specificationDefinition != null && specificationDefinition.SchematronLibrary.ContainsSchematron)
            {
                foreach (Schematron s in specificationDefinition.SchematronLibrary.Schematrons)
                {
                    // The file name is the Schematron Id plus ".sch"; for Id "abc" the path is
                    // "templates/abc.sch" using the platform separator, since this path is not
                    // normalised the way schema paths are.
                    list.Add(new XmlSchematronReference(Path.Combine(PATH_SCHEMATRON_DIRECTORY, s.Id + ".sch"), CreateSchematronTemplate(s)));
                }
            }

            return list;
        }

        /// <summary>
        /// Builds one complete XmlSchema, adding items in a fixed order: documentation annotations,
        /// includes, root elements, data types, items, element groups, attribute groups and
        /// vocabulary restrictions. Returns null when the reference or its SpecificationSchema is
        /// null.
        /// </summary>
        private static XmlSchemaReference CreateSchema(SpecificationSchemaReference specificationSchemaReference)
        {
            XmlSchemaReference xmlSchema = null;
            if (specificationSchemaReference != null && specificationSchemaReference.SpecificationSchema != null)
            {
                // Every schema targets the HL7 v3 namespace with it as the default namespace, so
                // unprefixed names in the output resolve there, and declares the mif and sch
                // prefixes used by type references and Schematron appinfo.
                XmlSchema schema = new XmlSchema();
                schema.TargetNamespace = NAMESPACE_URN_HL7_ORG_V3;
                schema.Namespaces.Add(string.Empty, NAMESPACE_URN_HL7_ORG_V3);
                schema.Namespaces.Add(PREFIX_MIF, NAMESPACE_URN_HL7_ORG_V3_MIF);
                schema.Namespaces.Add(PREFIX_SCH, NAMESPACE_SCHEMATRON);
                // Qualified form makes local elements in instance documents carry the target
                // namespace, not only global ones.
                schema.ElementFormDefault = XmlSchemaForm.Qualified;

                SpecificationSchema ss = specificationSchemaReference.SpecificationSchema;

                // The output path keeps the source reference's folder but takes the file name from
                // the schema name; a reference path "core/dt" with Name "datatypes" gives
                // "core/datatypes.xsd". WriteHL7Schema matches includes against this exact string.
                xmlSchema = new XmlSchemaReference(Path.Combine(Path.GetDirectoryName(specificationSchemaReference.Path), string.Format("{0}.xsd", ss.Name)).Replace("\\", "/"), schema);

                if (ss.ContainsDocumentation)
                {
                    foreach (string documentation in ss.Documentations)
                    {
                        // Each documentation string becomes its own top-level annotation, so a
                        // schema with three strings gets three separate annotation items.
                        schema.Items.Add(CreateAnnotation(documentation, null, null));
                    }
                }

                if (ss.ContainsReferencedSchema)
                {
                    foreach (SpecificationSchemaReference ssr in ss.ReferencedSchemas)
                    {
                        XmlSchemaInclude include = new XmlSchemaInclude();
                        // The location is derived from the referenced path relative to this
                        // schema's reference path, with ".xsd" appended and backslashes
                        // normalised, so WriteHL7Schema can rebuild an absolute-looking path from
                        // it.
                        include.SchemaLocation = string.Format("{0}.xsd", FileUtil.RemoveRootPath(ssr.Path, specificationSchemaReference.Path).Replace("\\", "/"));
                        schema.Includes.Add(include);
                    }
                }

                if (ss.ContainsRootElement)
                {
                    foreach (Element element in ss.RootElements)
                    {
                        XmlSchemaElement e = new XmlSchemaElement();
                        e.Name = element.Name;
                        // Root elements are global declarations that carry only a name and a type
                        // reference, with no occurrence constraints or annotation.
                        e.SchemaTypeName = GetQualifiedName(element.Type);
                        schema.Items.Add(e);
                    }
                }

                if (ss.ContainsDataType)
                {
                    foreach (DataType dataType in ss.DataTypes)
                    {
                        // A data type becomes a simple type if it has any of restriction, list or
                        // union, matching the precedence used inside CreateSimpleType; otherwise
                        // it is treated as a complex type.
                        if (dataType.Restriction != null ||
                            dataType.List != null ||
                            dataType.ContainsUnion)
                        {
                            schema.Items.Add(CreateSimpleType(dataType));
                        }
                        else
                        {
                            schema.Items.Add(CreateComplexType(dataType));
                        }
                    }
                }

                // Items always become complex types; whether their content is simple or complex is
                // decided from their base inside CreateComplexType.
                if (ss.ContainsItem)
                {
                    foreach (Item item in ss.Items)
                    {
                        schema.Items.Add(CreateComplexType(item));
                    }
                }

                if (ss.ContainsElementGroup)
                {
                    foreach (ElementGroup elementGroup in ss.ElementGroups)
                    {
                        schema.Items.Add(CreateElementGroup(elementGroup));
                    }
                }

                if (ss.ContainsAttributeGroup)
                {
                    foreach (AttributeGroup attributeGroup in ss.AttributeGroups)
                    {
                        schema.Items.Add(CreateAttributeGroup(attributeGroup));
                    }
                }

                // Vocabulary restrictions are appended last as named simple types built by
                // CreateVocabularyRestriction.
                if (ss.Vocabulary.ContainsRestriction)
                {
                    foreach (VocabularyRestriction restriction in ss.Vocabulary.Restrictions)
                    {
                        schema.Items.Add(CreateVocabularyRestriction(restriction));
                    }
                }
            }

            return xmlSchema;
        }

        /// <summary>
        /// Exactly one content kind is used, chosen in the order restriction, then list, then
        /// union; a type with none of these gets no content. The name is left unset when empty,
        /// giving an anonymous simple type.
        /// </summary>
        private static XmlSchemaSimpleType CreateSimpleType(DataType dataType)
        {
            XmlSchemaSimpleType xmlSchemaSimpleType = new XmlSchemaSimpleType();

            if (!string.IsNullOrEmpty(dataType.Name))
                xmlSchemaSimpleType.Name = dataType.Name;

            // An annotation is added only when there is documentation, a diff or a Schematron
            // pattern to carry.
            if (!string.IsNullOrEmpty(dataType.Documentation) || !string.IsNullOrEmpty(dataType.Diff) || dataType.SchematronPattern != null)
                xmlSchemaSimpleType.Annotation = CreateAnnotation(dataType.Documentation, dataType.Diff, dataType.SchematronPattern);

            if (dataType.Restriction != null)
            {
                XmlSchemaSimpleTypeRestriction xmlSchemaSimpleTypeRestriction = new XmlSchemaSimpleTypeRestriction();
                xmlSchemaSimpleType.Content = xmlSchemaSimpleTypeRestriction;

                // Every restriction kind shares the base type; only the facets depend on the
                // concrete restriction subclass.
                xmlSchemaSimpleTypeRestriction.BaseTypeName = GetQualifiedName(dataType.Restriction.Base);

                // For each bound, the exclusive facet takes priority: with MinExclusive 0 and
                // MinInclusive 1 both set, only minExclusive "0" is written.
                if (dataType.Restriction is RestrictionDigits rd)
                {
                    if (rd.MinExclusive != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMinExclusiveFacet { Value = rd.MinExclusive.Value.ToString() });
                    else if (rd.MinInclusive != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMinInclusiveFacet { Value = rd.MinInclusive.Value.ToString() });

                    if (rd.MaxExclusive != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMaxExclusiveFacet { Value = rd.MaxExclusive.Value.ToString() });
                    else if (rd.MaxInclusive != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMaxInclusiveFacet { Value = rd.MaxInclusive.Value.ToString() });

                    // Digit counts are independent of the bounds and each is written whenever
                    // present.
                    if (rd.TotalDigits != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaTotalDigitsFacet { Value = rd.TotalDigits.Value.ToString() });

                    if (rd.FrationDigits != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaFractionDigitsFacet { Value = rd.FrationDigits.Value.ToString() });
                }
                else if (dataType.Restriction is RestrictionLength rl)
                {
                    // A fixed length excludes the range facets: with Length 5 and MaxLength 10,
                    // only length "5" is written.
                    if (rl.Length != null)
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaLengthFacet { Value = rl.Length.Value.ToString() });
                    else
                    {
                        if (rl.MinLength != null)
                            xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMinLengthFacet { Value = rl.MinLength.Value.ToString() });

                        if (rl.MaxLength != null)
                            xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaMaxLengthFacet { Value = rl.MaxLength.Value.ToString() });
                    }
                }
                else if (dataType.Restriction is RestrictionEnumeration re)
                {
                    // One enumeration facet per value, in list order; an empty value list leaves
                    // the restriction with its base and no facets.
                    foreach (string value in re.Values)
                    {
                        xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaEnumerationFacet { Value = value });
                    }
                }
                else if (dataType.Restriction is RestrictionWhiteSpace rws)
                    xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaWhiteSpaceFacet { Value = RestrictionWhiteSpaceTypeUtil.GetValue(rws.Value) });
                else if (dataType.Restriction is RestrictionPattern rp)
                    xmlSchemaSimpleTypeRestriction.Facets.Add(new XmlSchemaPatternFacet { Value = rp.Value });
            }
            else if (dataType.List != null)
            {
                // The list's Id becomes the xs:list id attribute only when non-empty; the item
                // type goes through the same prefix mapping as every other type reference.
                XmlSchemaSimpleTypeList xmlSchemaSimpleTypeList = new XmlSchemaSimpleTypeList();
                if (!string.IsNullOrEmpty(dataType.List.Id))
                    xmlSchemaSimpleTypeList.Id = dataType.List.Id;
                xmlSchemaSimpleTypeList.ItemTypeName = GetQualifiedName(dataType.List.Type);
                xmlSchemaSimpleType.Content = xmlSchemaSimpleTypeList;
            }
            else if (dataType.ContainsUnion)
            {
                XmlSchemaSimpleTypeUnion xmlSchemaSimpleTypeUnion = new XmlSchemaSimpleTypeUnion();
                // Member types keep their input order, so "xs:string" followed by "ABC" yields the
                // XML Schema string type, then ABC in the HL7 v3 namespace.
                xmlSchemaSimpleTypeUnion.MemberTypes = dataType.Unions.Select(p => GetQualifiedName(p)).ToArray();
                xmlSchemaSimpleType.Content = xmlSchemaSimpleTypeUnion;
            }

            return xmlSchemaSimpleType;
        }

        /// <summary>
        /// Builds a named complex type. The base decides the content model: a built-in XML Schema
        /// base other than xs:anyType gives simple content; any other base gives complex content,
        /// as a restriction or an extension; no base gives neither. Attributes, groups and
        /// particles are then placed on whichever derivation node was created.
        /// </summary>
        private static XmlSchemaComplexType CreateComplexType(Item item)
        {
            XmlSchemaComplexType xmlSchemaComplexType = new XmlSchemaComplexType()
            {
                Name = item.Name
            };

            if (!string.IsNullOrEmpty(item.Documentation) || !string.IsNullOrEmpty(item.Diff) || item.SchematronPattern != null)
                xmlSchemaComplexType.Annotation = CreateAnnotation(item.Documentation, item.Diff, item.SchematronPattern);

            if (item.Abstract)
                xmlSchemaComplexType.IsAbstract = true;

            if (item.Mixed)
                xmlSchemaComplexType.IsMixed = true;

            XmlSchemaComplexContentExtension xmlSchemaComplexContentExtension = null;
            XmlSchemaComplexContentRestriction xmlSchemaComplexContentRestriction = null;
            XmlSchemaSimpleContentExtension xmlSchemaSimpleContentExtension = null;
            // Only the literal string "xs:anyType" is excluded; with base "xs:decimal" the first
            // branch is taken, while base "ABC" or "xs:anyType" falls to complex content.
            if (!string.IsNullOrEmpty(item.Base) && GetQualifiedName(item.Base).Namespace == NAMESPACE_XML_SCHEMA && item.Base != "xs:anyType")
            {
                // A built-in simple type as base: the item has simple content (a complex content cannot extend it)
                xmlSchemaSimpleContentExtension = new XmlSchemaSimpleContentExtension { BaseTypeName = GetQualifiedName(item.Base) };
                xmlSchemaComplexType.ContentModel = new XmlSchemaSimpleContent { Content = xmlSchemaSimpleContentExtension };
            }
            else if (!string.IsNullOrEmpty(item.Base))
            {
                XmlSchemaComplexContent xmlSchemaComplexContent = new XmlSchemaComplexContent();
                xmlSchemaComplexType.ContentModel = xmlSchemaComplexContent;

                // Restriction is chosen when the item restricts attributes or children or is
                // marked RestrictionOnRestrictions; otherwise the base is extended.
                if (item.ContainsAttributeRestriction || item.ChildRestriction != null || item.BaseType == BaseType.RestrictionOnRestrictions)
                {
                    xmlSchemaComplexContentRestriction = new XmlSchemaComplexContentRestriction();
                    xmlSchemaComplexContentRestriction.BaseTypeName = GetQualifiedName(item.Base);

                    xmlSchemaComplexContent.Content = xmlSchemaComplexContentRestriction;
                }
                else
                {
                    xmlSchemaComplexContentExtension = new XmlSchemaComplexContentExtension();
                    xmlSchemaComplexContentExtension.BaseTypeName = GetQualifiedName(item.Base);

                    xmlSchemaComplexContent.Content = xmlSchemaComplexContentExtension;
                }
            }

            // Attribute group references go to the first derivation node that exists, checked in
            // the order complex extension, simple extension, complex restriction; without a base
            // they go on the type itself.
            if (item.ContainsAttributeGroupReference)
            {
                foreach (AttributeGroupReference attributeGroupReference in item.AttributeGroupReferences)
                {
                    XmlSchemaAttributeGroupRef xmlSchemaAttributeGroupRef = CreateAttributeGroupReference(attributeGroupReference);

                    if (xmlSchemaComplexContentExtension != null)
                        xmlSchemaComplexContentExtension.Attributes.Add(xmlSchemaAttributeGroupRef);
                    else if (xmlSchemaSimpleContentExtension != null)
                        xmlSchemaSimpleContentExtension.Attributes.Add(xmlSchemaAttributeGroupRef);
                    else if (xmlSchemaComplexContentRestriction != null)
                        xmlSchemaComplexContentRestriction.Attributes.Add(xmlSchemaAttributeGroupRef);
                    else
                        xmlSchemaComplexType.Attributes.Add(xmlSchemaAttributeGroupRef);
                }
            }

            // Plain attributes go to an extension when one exists, and otherwise onto the type
            // itself.
            if (item.ContainsAttribute)
            {
                foreach (Attribute attribute in item.Attributes)
                {
                    XmlSchemaAttribute xmlSchemaAttribute = CreateAttribute(attribute);
                    
                    if (xmlSchemaComplexContentExtension != null)
                        xmlSchemaComplexContentExtension.Attributes.Add(xmlSchemaAttribute);
                    else if (xmlSchemaSimpleContentExtension != null)
                        xmlSchemaSimpleContentExtension.Attributes.Add(xmlSchemaAttribute);
                    else
                        xmlSchemaComplexType.Attributes.Add(xmlSchemaAttribute);
                }
            }

            // Only Choice and Sequence children produce a particle; any other child kind is
            // ignored here.
            if (item.Child != null)
            {
                XmlSchemaParticle xmlSchemaParticle = null;
                if (item.Child is Choice)
                    xmlSchemaParticle = CreateChoice(item.Child as Choice);
                else if (item.Child is Sequence)
                    xmlSchemaParticle = CreateSequence(item.Child as Sequence);

                if (xmlSchemaParticle != null)
                {
                    // With a complex extension the particle belongs inside it so it is appended to
                    // the base content; otherwise it is set on the type directly.
                    if (xmlSchemaComplexContentExtension != null)
                        xmlSchemaComplexContentExtension.Particle = xmlSchemaParticle;
                    else
                        xmlSchemaComplexType.Particle = xmlSchemaParticle;
                }
            }

            // A restriction node always exists here when Base is set, because a non-empty
            // attribute restriction list is one of the conditions that selects the restriction
            // branch.
            if (item.ContainsAttributeRestriction)
            {
                foreach (Almevan.Shared.Xml.Attribute attribute in item.AttributeRestrictions)
                {
                    XmlSchemaAttribute xmlSchemaAttribute = CreateAttribute(attribute);
                    if (xmlSchemaComplexContentRestriction != null)
                        xmlSchemaComplexContentRestriction.Attributes.Add(xmlSchemaAttribute);
                }
            }

            // The restricted child model replaces the base content, so it is set as the
            // restriction's particle, built with the same Choice and Sequence helpers as ordinary
            // children.
            if (item.ChildRestriction != null)
            {
                XmlSchemaParticle xmlSchemaParticle = null;
                if (item.ChildRestriction is Choice)
                    xmlSchemaParticle = CreateChoice(item.ChildRestriction as Choice);
                else if (item.ChildRestriction is Sequence)
                    xmlSchemaParticle = CreateSequence(item.ChildRestriction as Sequence);

                if (xmlSchemaParticle != null && xmlSchemaComplexContentRestriction != null)
                {
                    xmlSchemaComplexContentRestriction.Particle = xmlSchemaParticle;
                }
            }

            return xmlSchemaComplexType;
        }

        /// <summary>
        /// A named model group whose particle is a choice or sequence; any other child kind leaves
        /// the group without a particle.
        /// </summary>
        private static XmlSchemaGroup CreateElementGroup(ElementGroup elementGroup)
        {
            XmlSchemaGroup xmlSchemaGroup = new XmlSchemaGroup()
            {
                Name = elementGroup.Name
            };

            if (elementGroup.Child != null)
            {
                if (elementGroup.Child is Choice)
                    xmlSchemaGroup.Particle = CreateChoice(elementGroup.Child as Choice);
                else if (elementGroup.Child is Sequence)
                    xmlSchemaGroup.Particle = CreateSequence(elementGroup.Child as Sequence);
            }

            return xmlSchemaGroup;
        }

        /// <summary>
        /// A named attribute group holding each attribute built by CreateAttribute, in input order.
        /// </summary>
        private static XmlSchemaAttributeGroup CreateAttributeGroup(AttributeGroup attributeGroup)
        {
            XmlSchemaAttributeGroup xmlSchemaAttributeGroup = new XmlSchemaAttributeGroup();
            xmlSchemaAttributeGroup.Name = attributeGroup.Name;

            if (attributeGroup.ContainsAttribute)
            {
                foreach (Attribute attribute in attributeGroup.Attributes)
                {
                    xmlSchemaAttributeGroup.Attributes.Add(CreateAttribute(attribute));
                }
            }

            return xmlSchemaAttributeGroup;
        }

        /// <summary>
        /// Recurses through nested choices and sequences, so arbitrarily deep models are built
        /// depth-first. Occurrence values are passed as strings so "unbounded" is accepted as well
        /// as numbers; empty values leave the XML Schema default of one. Children of unknown kinds
        /// are skipped.
        /// </summary>
        private static XmlSchemaChoice CreateChoice(Choice choice)
        {
            XmlSchemaChoice xmlSchemaChoice = new XmlSchemaChoice();

            if (!string.IsNullOrEmpty(choice.MinOccurs))
                xmlSchemaChoice.MinOccursString = choice.MinOccurs;
            if (!string.IsNullOrEmpty(choice.MaxOccurs))
                xmlSchemaChoice.MaxOccursString = choice.MaxOccurs;

            foreach (ElementChild elementChild in choice.Choices)
            {
                if (elementChild is Choice)
                    xmlSchemaChoice.Items.Add(CreateChoice(elementChild as Choice));
                else if (elementChild is Sequence)
                    xmlSchemaChoice.Items.Add(CreateSequence(elementChild as Sequence));
                else if (elementChild is Element)
                    xmlSchemaChoice.Items.Add(CreateElement(elementChild as Element));
                else if (elementChild is ElementGroupReference)
                    xmlSchemaChoice.Items.Add(CreateElementGroupReference(elementChild as ElementGroupReference));
            }

            return xmlSchemaChoice;
        }

        /// <summary>
        /// Mirror of CreateChoice for sequences: same occurrence handling, same child kinds and the
        /// same recursion, with children kept in input order.
        /// </summary>
        private static XmlSchemaSequence CreateSequence(Sequence sequence)
        {
            XmlSchemaSequence xmlSchemaSequence = new XmlSchemaSequence();

            if (!string.IsNullOrEmpty(sequence.MinOccurs))
                xmlSchemaSequence.MinOccursString = sequence.MinOccurs;
            if (!string.IsNullOrEmpty(sequence.MaxOccurs))
                xmlSchemaSequence.MaxOccursString = sequence.MaxOccurs;

            foreach (ElementChild elementChild in sequence.Children)
            {
                if (elementChild is Choice)
                    xmlSchemaSequence.Items.Add(CreateChoice(elementChild as Choice));
                else if (elementChild is Sequence)
                    xmlSchemaSequence.Items.Add(CreateSequence(elementChild as Sequence));
                else if (elementChild is Element)
                    xmlSchemaSequence.Items.Add(CreateElement(elementChild as Element));
                else if (elementChild is ElementGroupReference)
                    xmlSchemaSequence.Items.Add(CreateElementGroupReference(elementChild as ElementGroupReference));
            }

            return xmlSchemaSequence;
        }

        /// <summary>
        /// A reference by qualified name to a global attribute group; unprefixed names resolve to
        /// the HL7 v3 namespace.
        /// </summary>
        private static XmlSchemaAttributeGroupRef CreateAttributeGroupReference(AttributeGroupReference attributeGroupReference)
        {
            XmlSchemaAttributeGroupRef xmlSchemaAttributeGroupRef = new XmlSchemaAttributeGroupRef();

            xmlSchemaAttributeGroupRef.RefName = GetQualifiedName(attributeGroupReference.Ref);

            return xmlSchemaAttributeGroupRef;
        }

        /// <summary>
        /// Default and Fixed are copied as given. The type comes either from the named type or,
        /// when a vocabulary restriction is present, from an anonymous simple type restricting its
        /// base to the listed values.
        /// </summary>
        private static XmlSchemaAttribute CreateAttribute(Almevan.Shared.Xml.Attribute attribute)
        {
            XmlSchemaAttribute xmlSchemaAttribute = new XmlSchemaAttribute();
            xmlSchemaAttribute.Name = attribute.Name;
            xmlSchemaAttribute.DefaultValue = attribute.Default;
            xmlSchemaAttribute.FixedValue = attribute.Fixed;

            if (attribute.ContainsUse)
            {
                // The Use enum name is lower-cased to match XML Schema keywords; for example a
                // value named Required becomes "required" and maps to XmlSchemaUse.Required.
                xmlSchemaAttribute.Use = GetUse(attribute.Use.Value.ToString().ToLowerInvariant());
            }

            if (attribute.VocabularyRestriction == null)
            {
                xmlSchemaAttribute.SchemaTypeName = GetQualifiedName(attribute.Type);
            }
            else
            {
                // The anonymous type is set through SchemaType, so SchemaTypeName stays unset and
                // the attribute carries an inline xs:simpleType.
                XmlSchemaSimpleType simpleType = new XmlSchemaSimpleType();
                xmlSchemaAttribute.SchemaType = simpleType;

                XmlSchemaSimpleTypeRestriction restriction = new XmlSchemaSimpleTypeRestriction();
                simpleType.Content = restriction;

                restriction.BaseTypeName = GetQualifiedName(attribute.VocabularyRestriction.Base);

                if (attribute.VocabularyRestriction.ContainsValue)
                {
                    // One enumeration facet per vocabulary value; with no values the inline type
                    // only restates its base.
                    foreach (VocabularyRestrictionValue value in attribute.VocabularyRestriction.Values)
                    {
                        restriction.Facets.Add(new XmlSchemaEnumerationFacet { Value = value.Value });
                    }
                }
            }

            if (!string.IsNullOrEmpty(attribute.Description))
                xmlSchemaAttribute.Annotation = CreateAnnotation(attribute.Description, null, null);

            return xmlSchemaAttribute;
        }

        /// <summary>
        /// A local element declaration with a type reference, optional occurrence strings, Default
        /// and Fixed copied as given, and an annotation when a description exists.
        /// </summary>
        private static XmlSchemaElement CreateElement(Element element)
        {
            XmlSchemaElement xmlSchemaElement = new XmlSchemaElement();
            xmlSchemaElement.Name = element.Name;
            xmlSchemaElement.SchemaTypeName = GetQualifiedName(element.Type);

            if (!string.IsNullOrEmpty(element.MinOccurs))
                xmlSchemaElement.MinOccursString = element.MinOccurs;
            if (!string.IsNullOrEmpty(element.MaxOccurs))
                xmlSchemaElement.MaxOccursString = element.MaxOccurs;

            xmlSchemaElement.DefaultValue = element.Default;
            xmlSchemaElement.FixedValue = element.Fixed;

            if (!string.IsNullOrEmpty(element.Description))
                xmlSchemaElement.Annotation = CreateAnnotation(element.Description, null, null);

            return xmlSchemaElement;
        }

        /// <summary>
        /// A reference to a named model group, resolved through the same prefix mapping as type
        /// names.
        /// </summary>
        private static XmlSchemaGroupRef CreateElementGroupReference(ElementGroupReference elementGroupRefenrece)
        {
            XmlSchemaGroupRef xmlSchemaGroupRef = new XmlSchemaGroupRef()
            {
                RefName = GetQualifiedName(elementGroupRefenrece.Ref)
            };

            return xmlSchemaGroupRef;
        }

        /// <summary>
        /// Builds xs:annotation with up to two children: xs:documentation holding the description
        /// as text, then xs:appinfo holding the diff element, the Schematron pattern, or both in
        /// that order. With neither diff nor pattern no appinfo is created.
        /// </summary>
        private static XmlSchemaAnnotation CreateAnnotation(string description, string diff, SchematronPattern pattern)
        {
            XmlSchemaAnnotation xmlSchemaAnnotation = new XmlSchemaAnnotation();

            if (!string.IsNullOrEmpty(description))
            {
                XmlSchemaDocumentation xmlSchemaDocumentation = new XmlSchemaDocumentation()
                {
                    Markup = new XmlNode[] { new XmlDocument().CreateTextNode(description) }
                };
                xmlSchemaAnnotation.Items.Add(xmlSchemaDocumentation);
            }

            XmlSchemaAppInfo xmlSchemaAppInfo = !string.IsNullOrEmpty(diff) || pattern != null ? new XmlSchemaAppInfo() : null;
            if (xmlSchemaAppInfo != null)
                xmlSchemaAnnotation.Items.Add(xmlSchemaAppInfo);

            if (!string.IsNullOrEmpty(diff))
            {
                XmlElement e = new XmlDocument().CreateElement(XML_ELEMENT_DIFF, NAMESPACE_URN_HL7_ORG_V3);
                // Unlike the description, the diff is parsed as XML markup, so it must be a
                // well-formed fragment; XmlDocument raises XmlException when setting InnerXml to
                // malformed content.
                e.InnerXml = diff;

                // At this point Markup holds just the diff element; the pattern step below keeps
                // it as the first entry when both are present.
                xmlSchemaAppInfo.Markup = new XmlNode[] { e };
            }

            if (pattern != null)
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The pattern and its rules share one owner document so rules and entries can be
                // appended to it as children.
                XmlElement xmlPattern = xmlDocument.CreateElement(PREFIX_SCH, XML_ELEMENT_PATTERN, NAMESPACE_SCHEMATRON);
                xmlPattern.SetAttribute(XML_ATTRIBUTE_NAME, pattern.Name);
                // Rebuilds the markup array so that a diff written earlier stays first and the
                // pattern follows it.
                xmlSchemaAppInfo.Markup = xmlSchemaAppInfo.Markup == null ? new XmlNode[] { xmlPattern } : new XmlNode[] { xmlSchemaAppInfo.Markup[0], xmlPattern };

                if (pattern.ContainsRule)
                {
                    foreach (SchematronRule rule in pattern.Rules)
                    {
                        XmlElement xmlRule = xmlDocument.CreateElement(PREFIX_SCH, XML_ELEMENT_RULE, NAMESPACE_SCHEMATRON);
                        xmlPattern.AppendChild(xmlRule);

                        // The abstract attribute is written only when true, as lower-case "true";
                        // a non-abstract rule has no such attribute.
                        if (rule.Abstract)
                            xmlRule.SetAttribute(XML_ATTRIBUTE_ABSTRACT, rule.Abstract.ToString().ToLower());
                        xmlRule.SetAttribute(XML_ATTRIBUTE_ID, rule.Id);

                        if (rule.ContainsEntry)
                        {
                            foreach (SchematronRuleEntry ruleEntry in rule.Entries)
                            {
                                // Each entry becomes sch:assert when its type is Assert and
                                // sch:report for any other type, with the test expression copied
                                // as given.
                                XmlElement xmlRuleEntry = xmlDocument.CreateElement(PREFIX_SCH, ruleEntry.Type == SchematronRuleEntryType.Assert ? XML_ELEMENT_ASSERT : XML_ELEMENT_REPORT, NAMESPACE_SCHEMATRON);
                                xmlRule.AppendChild(xmlRuleEntry);

                                xmlRuleEntry.SetAttribute(XML_ATTRIBUTE_TEST, ruleEntry.Test);
                                if (ruleEntry.ContainsNarrativeBlock)
                                {
                                    // The narrative fills the assert or report element with the
                                    // message text and inline HL7 v3 elements.
                                    WriteNarrativeBlocks(xmlDocument, xmlRuleEntry, ruleEntry.NarrativeBlocks);
                                }
                            }
                        }
                    }
                }
            }

            return xmlSchemaAnnotation;
        }

        /// <summary>
        /// Builds a named simple type from a vocabulary restriction. With no Bases it is a plain
        /// restriction carrying the enumeration values. With Bases it is a union of those types;
        /// when values or a Base are also present, an anonymous restriction is added as an extra
        /// member of the union.
        /// </summary>
        private static XmlSchemaSimpleType CreateVocabularyRestriction(VocabularyRestriction vocabularyRestriction)
        {
            XmlSchemaSimpleType simpleType = new XmlSchemaSimpleType();
            simpleType.Name = vocabularyRestriction.Id;

            if (!string.IsNullOrEmpty(vocabularyRestriction.Documentation))
                simpleType.Annotation = CreateAnnotation(vocabularyRestriction.Documentation, null, null);

            XmlSchemaSimpleType baseSimpleType = null;
            if (vocabularyRestriction.ContainsBase)
            {
                XmlSchemaSimpleTypeUnion union = new XmlSchemaSimpleTypeUnion();
                // For example, Bases "ABC" and "DEF" with value "X" give a union whose member
                // types are ABC and DEF and whose inline member is a restriction enumerating "X".
                union.MemberTypes = vocabularyRestriction.Bases.Select(p => GetQualifiedName(p)).ToArray();

                // The inline member is created only when it would carry something; a union of
                // named bases alone gets no extra member.
                if (vocabularyRestriction.ContainsValue || !string.IsNullOrEmpty(vocabularyRestriction.Base))
                {
                    baseSimpleType = new XmlSchemaSimpleType();
                    union.BaseTypes.Add(baseSimpleType);
                }

                simpleType.Content = union;
            }

            // The restriction is always built, but it is attached below only as the inline union
            // member or as the sole content.
            XmlSchemaSimpleTypeRestriction restriction = new XmlSchemaSimpleTypeRestriction();
            if (!string.IsNullOrEmpty(vocabularyRestriction.Base))
                restriction.BaseTypeName = GetQualifiedName(vocabularyRestriction.Base);

            if (vocabularyRestriction.ContainsValue)
            {
                foreach (VocabularyRestrictionValue value in vocabularyRestriction.Values)
                {
                    restriction.Facets.Add(new XmlSchemaEnumerationFacet { Value = value.Value });
                }
            }

            // When Bases exist but neither values nor Base are set, this restriction is not
            // attached and the type is just the union.
            if (baseSimpleType != null)
                baseSimpleType.Content = restriction;
            else if (!vocabularyRestriction.ContainsBase)
                simpleType.Content = restriction;

            return simpleType;
        }

        /// <summary>
        /// Builds a standalone Schematron document: the root schema element, a title, an optional
        /// ns declaration, every phase with its active pattern references, and then all pattern
        /// elements. Returns an empty document with no root element for a null Schematron.
        /// </summary>
        private static XmlDocument CreateSchematronTemplate(Schematron schematron)
        {
            XmlDocument xmlDocument = new XmlDocument();

            if (schematron != null)
            {
                XmlElement xmlSchema = xmlDocument.CreateElement(XML_ELEMENT_SCHEMA, NAMESPACE_SCHEMATRON);
                xmlSchema.SetAttribute(XML_ATTRIBUTE_XMLNS_CDA, NAMESPACE_URN_HL7_ORG_V3);
                xmlDocument.AppendChild(xmlSchema);

                XmlElement xmlTitle = xmlDocument.CreateElement(XML_ELEMENT_TITLE, NAMESPACE_SCHEMATRON);
                // The Schematron title is set as text, so markup characters are escaped, while
                // pattern titles below are parsed as markup.
                xmlTitle.InnerText = schematron.Title;
                xmlSchema.AppendChild(xmlTitle);

                if (schematron.Namespace != null)
                {
                    XmlElement xmlNamespace = xmlDocument.CreateElement(XML_ELEMENT_NS, NAMESPACE_SCHEMATRON);
                    xmlNamespace.SetAttribute(XML_ATTRIBUTE_PREFIX, schematron.Namespace.Prefix);
                    xmlNamespace.SetAttribute(XML_ATTRIBUTE_URI, schematron.Namespace.Uri);
                    xmlSchema.AppendChild(xmlNamespace);
                }

                if (schematron.ContainsPhase)
                {
                    // Patterns are collected while phases are written and appended only
                    // afterwards, so every phase element precedes every pattern element in the
                    // output.
                    List<XmlElement> xmlPatterns = new List<XmlElement>();

                    foreach (SchematronPhase phase in schematron.Phases)
                    {
                        XmlElement xmlPhase = xmlDocument.CreateElement(XML_ELEMENT_PHASE, NAMESPACE_SCHEMATRON);
                        xmlPhase.SetAttribute(XML_ATTRIBUTE_ID, phase.Id);
                        xmlSchema.AppendChild(xmlPhase);

                        if (phase.ContainsPattern)
                        {
                            foreach (SchematronPattern pattern in phase.Patterns)
                            {
                                XmlElement xmlActive = xmlDocument.CreateElement(XML_ELEMENT_ACTIVE, NAMESPACE_SCHEMATRON);
                                // The active element and the pattern element share pattern.Id,
                                // which links the phase to its pattern; a pattern listed in two
                                // phases produces two pattern elements with the same id.
                                xmlActive.SetAttribute(XML_ATTRIBUTE_PATTERN, pattern.Id);
                                xmlPhase.AppendChild(xmlActive);

                                XmlElement xmlPattern = xmlDocument.CreateElement(XML_ELEMENT_PATTERN, NAMESPACE_SCHEMATRON);
                                xmlPattern.SetAttribute(XML_ATTRIBUTE_ID, pattern.Id);
                                xmlPatterns.Add(xmlPattern);

                                if (!string.IsNullOrEmpty(pattern.Name))
                                    xmlPattern.SetAttribute(XML_ATTRIBUTE_NAME, pattern.Name);
                                if (!string.IsNullOrEmpty(pattern.Reference))
                                    xmlPattern.SetAttribute(XML_ATTRIBUTE_SEE, pattern.Reference);

                                if (!string.IsNullOrEmpty(pattern.Title))
                                {
                                    xmlTitle = xmlDocument.CreateElement(XML_ELEMENT_TITLE, NAMESPACE_SCHEMATRON);
                                    // InnerXml parses the title, so it may contain inline markup
                                    // but must be a well-formed fragment.
                                    xmlTitle.InnerXml = pattern.Title;
                                    xmlPattern.AppendChild(xmlTitle);
                                }
                                if (pattern.ContainsRule)
                                {
                                    foreach (SchematronRule rule in pattern.Rules)
                                    {
                                        XmlElement xmlRule = xmlDocument.CreateElement(XML_ELEMENT_RULE, NAMESPACE_SCHEMATRON);
                                        // Template rules use a context expression, unlike the
                                        // annotation rules in CreateAnnotation, which use id and
                                        // abstract instead.
                                        xmlRule.SetAttribute(XML_ATTRIBUTE_CONTEXT, rule.Context);
                                        xmlPattern.AppendChild(xmlRule);

                                        if (rule.ContainsEntry)
                                        {
                                            foreach (SchematronRuleEntry ruleEntry in rule.Entries)
                                            {
                                                XmlElement xmlEntry = xmlDocument.CreateElement(ruleEntry.Type == SchematronRuleEntryType.Assert ? XML_ELEMENT_ASSERT : XML_ELEMENT_REPORT, NAMESPACE_SCHEMATRON);
                                                xmlEntry.SetAttribute(XML_ATTRIBUTE_TEST, ruleEntry.Test);
                                                if (ruleEntry.ContainsNarrativeBlock)
                                                {
                                                    // Narrative is written into the entry before the
                                                    // entry is attached to its rule.
                                                    WriteNarrativeBlocks(xmlDocument, xmlEntry, ruleEntry.NarrativeBlocks);
                                                }

                                                xmlRule.AppendChild(xmlEntry);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Appending in collection order keeps patterns in the same order as their
                    // active references across the phases.
                    foreach (XmlElement xmlPattern in xmlPatterns)
                        xmlSchema.AppendChild(xmlPattern);
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Recursively writes narrative content under an element. A block with a Name becomes a
        /// child element in the HL7 v3 namespace, and its own blocks are nested inside it; a block
        /// without a Name contributes its Content as a text node. A named block's Content is not
        /// written, and a block with neither Name nor Content adds nothing.
        /// </summary>
        private static void WriteNarrativeBlocks(XmlDocument xmlDocument, XmlElement element, List<NarrativeBlock> narrativeBlocks)
        {
            if (element != null && narrativeBlocks != null)
            {
                foreach (NarrativeBlock narrativeBlock in narrativeBlocks)
                {
                    if (!string.IsNullOrEmpty(narrativeBlock.Name))
                    {
                        XmlElement xml = xmlDocument.CreateElement(narrativeBlock.Name, NAMESPACE_URN_HL7_ORG_V3);
                        element.AppendChild(xml);

                        if (narrativeBlock.ContainsNarrativeBlock)
                        {
                            WriteNarrativeBlocks(xmlDocument, xml, narrativeBlock.NarrativeBlocks);
                        }
                    }
                    else if (!string.IsNullOrEmpty(narrativeBlock.Content))
                    {
                        element.AppendChild(xmlDocument.CreateTextNode(narrativeBlock.Content));
                    }
                }
            }
        }

        /// <summary>
        /// Matches only the exact lower-case keywords; any other string, including different
        /// casing, returns XmlSchemaUse.None, which leaves use unspecified.
        /// </summary>
        private static XmlSchemaUse GetUse(string use)
        {
            switch (use)
            {
                case "optional":
                    return XmlSchemaUse.Optional;
                case "prohibited":
                    return XmlSchemaUse.Prohibited;
                case "required":
                    return XmlSchemaUse.Required;
            }

            return XmlSchemaUse.None;
        }

        /// <summary>
        /// Maps a prefixed type name to a qualified name. The prefix is the text before the first
        /// colon and the local name the text after it: "xs:string" gives string in the XML Schema
        /// namespace, "mif:X" the MIF namespace, "sch:X" the Schematron namespace. An unprefixed
        /// name, or an unknown prefix as in "abc:X", falls into the HL7 v3 namespace.
        /// </summary>
        private static XmlQualifiedName GetQualifiedName(string type)
        {
            // A null type yields a one-element array, so it takes the unprefixed branch and is
            // passed to XmlQualifiedName unchanged.
            string[] splited = type != null ? type.Split(':') : new string[1];
            if (splited.Length == 1)
                return new XmlQualifiedName(type, NAMESPACE_URN_HL7_ORG_V3);

            switch (splited[0])
            {
                case "xs":
                    return new XmlQualifiedName(splited[1], NAMESPACE_XML_SCHEMA);
                case PREFIX_MIF:
                    return new XmlQualifiedName(splited[1], NAMESPACE_URN_HL7_ORG_V3_MIF);
                case PREFIX_SCH:
                    return new XmlQualifiedName(splited[1], NAMESPACE_SCHEMATRON);
                default:
                    return new XmlQualifiedName(splited[1], NAMESPACE_URN_HL7_ORG_V3);
            }
        }
    }
}
