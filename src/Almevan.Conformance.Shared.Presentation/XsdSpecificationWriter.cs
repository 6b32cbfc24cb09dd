/*
 * Builds the XML schema of a specification and returns it as text. It makes three passes, each
 * sorted by key: data types become named types, segments become complex types named NAME.CONTENT,
 * and messages become top-level elements that nest segment elements and groups. The dataTypes set
 * is filled by the first pass and read by the second, so a segment field refers to its data type
 * only when that type was written, and otherwise to xs:string. That is why data types must be
 * added before segments. Every name passes through GetName so that it is a legal XML name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Writes the XML schema (XSD) of an HL7 v2 profile in the HL7 v2 XML encoding: one element per message
    /// structure, its segment groups and segments; segments hold their fields (SEG.n) and data types their
    /// components (DT.n). Usage R gives minOccurs 1, the Max of a link its maxOccurs ("*" is unbounded).
    /// </summary>
    public static class XsdSpecificationWriter
    {
        #region Constants

        /// <summary>
        /// Local name of the built-in string type. It is always paired with XmlSchema.Namespace, so
        /// it resolves to xs:string and not to a type of the schema itself.
        /// </summary>
        private const string XSD_STRING = "string";
        /// <summary>
        /// Segment types and segment elements must use the same suffix: segment "PID" gets the
        /// complex type "PID.CONTENT", and CreateSegmentElement points its "PID" element at that
        /// type.
        /// </summary>
        private const string SEGMENT_TYPE_SUFFIX = ".CONTENT";

        #endregion

        #region Methods

        /// <summary>
        /// Returns the XSD text of the profile.
        /// </summary>
        public static string WriteXmlSchemaForSpecification(SpecificationDefinition specificationDefinition)
        {
            XmlSchema schema = new XmlSchema { ElementFormDefault = XmlSchemaForm.Qualified };
            // Holds the sanitized names of the data types already emitted. AddDataType uses it to
            // skip duplicates, and GetDataTypeName uses it to decide whether a field can refer to
            // a named type.
            HashSet<string> dataTypes = new HashSet<string>();

            // Sorting by key keeps the schema's item order stable from run to run.
            foreach (KeyValuePair<string, FieldDefinition> dataType in specificationDefinition.Fields.OrderBy(p => p.Key))
            {
                AddDataType(schema, dataType.Key, dataType.Value, dataTypes);
            }

            foreach (KeyValuePair<string, SegmentDefinition> segment in specificationDefinition.Segments.OrderBy(p => p.Key))
            {
                XmlSchemaComplexType segmentType = new XmlSchemaComplexType { Name = GetName(segment.Key) + SEGMENT_TYPE_SUFFIX };
                XmlSchemaSequence fields = new XmlSchemaSequence();
                // When a segment has no field list it still gets an empty content type, so message
                // elements that point at it can resolve.
                if (segment.Value.FieldReferences != null)
                {
                    for (int i = 0; i < segment.Value.FieldReferences.Count; i++)
                    {
                        FieldLink field = segment.Value.FieldReferences[i];
                        // Field elements are named by 1-based position: the third field of PID
                        // becomes "PID.3". A missing or unknown data type gives null here, and
                        // CreateElement turns null into xs:string.
                        fields.Items.Add(CreateElement(string.Format("{0}.{1}", GetName(segment.Key), i + 1), GetDataTypeName(field.DataType, dataTypes), field.Usage, field.Max));
                    }
                }
                segmentType.Particle = fields;
                schema.Items.Add(segmentType);
            }

            foreach (KeyValuePair<string, MessageDefinition> message in specificationDefinition.Messages.OrderBy(p => p.Key))
            {
                string messageName = GetName(message.Key);
                XmlSchemaSequence content = new XmlSchemaSequence();
                // A message may hold one segment reference ahead of its list of groups and
                // segments. That segment is placed first in the sequence.
                if (message.Value.ContainsSegmentReference)
                {
                    content.Items.Add(CreateSegmentElement(message.Value.SegmentReference));
                }
                if (message.Value.ContainsSegmentGroupOrSegmentReferences)
                {
                    AddSegmentGroupOrSegments(content, messageName, message.Value.SegmentGroupOrSegmentReferences);
                }
                // The message element has an anonymous complex type, so no separate named type is
                // created for a message.
                schema.Items.Add(new XmlSchemaElement { Name = messageName, SchemaType = new XmlSchemaComplexType { Particle = content } });
            }

            StringBuilder result = new StringBuilder();
            using (StringWriter writer = new StringWriter(result))
            {
                // Write serializes the object model as it stands. The schema is never compiled, so
                // dangling type references still produce text.
                schema.Write(writer);
            }
            return result.ToString();
        }

        /// <summary>
        /// A data type with components becomes a complex type of its components, a basic one a string.
        /// </summary>
        private static void AddDataType(XmlSchema schema, string name, FieldDefinition dataType, HashSet<string> dataTypes)
        {
            string typeName = GetName(name);
            // Add returns false when the sanitized name already exists. Two keys that sanitize the
            // same way, such as "C E" and "C_E", give only one type, and the one that comes first
            // in key order wins.
            if (!dataTypes.Add(typeName))
            {
                return;
            }

            if (dataType.ContainsFieldReference)
            {
                XmlSchemaSequence components = new XmlSchemaSequence();
                for (int i = 0; i < dataType.FieldReferences.Count; i++)
                {
                    FieldLink component = dataType.FieldReferences[i];
                    // Components are always typed as xs:string, with maxOccurs 1, and named by
                    // position: the second component of CE becomes "CE.2".
                    components.Items.Add(CreateElement(string.Format("{0}.{1}", typeName, i + 1), null, component.Usage, "1"));
                }
                schema.Items.Add(new XmlSchemaComplexType { Name = typeName, Particle = components });
            }
            else
            {
                XmlSchemaSimpleType simpleType = new XmlSchemaSimpleType { Name = typeName };
                // A basic data type is a restriction of xs:string with no facets, so any text is
                // accepted.
                simpleType.Content = new XmlSchemaSimpleTypeRestriction { BaseTypeName = new XmlQualifiedName(XSD_STRING, XmlSchema.Namespace) };
                schema.Items.Add(simpleType);
            }
        }

        /// <summary>
        /// Walks the message's links recursively. A segment link adds a segment element, and a
        /// group link adds an element whose anonymous type holds the group's own links. A link that
        /// is neither is skipped.
        /// </summary>
        private static void AddSegmentGroupOrSegments(XmlSchemaSequence sequence, string messageName, List<SegmentGroupOrSegmentLink> links)
        {
            foreach (SegmentGroupOrSegmentLink link in links)
            {
                if (link.IsSegmentReference)
                {
                    sequence.Items.Add(CreateSegmentElement(link.SegmentReference));
                }
                else if (link.IsSegmentGroupReference)
                {
                    SegmentGroupLink group = link.SegmentGroupReference;
                    XmlSchemaSequence groupContent = new XmlSchemaSequence();
                    if (group.SegmentGroupOrSegmentReferences != null)
                    {
                        AddSegmentGroupOrSegments(groupContent, messageName, group.SegmentGroupOrSegmentReferences);
                    }
                    // The group element is named after the message and not after its parent group,
                    // so a nested group under ADT_A01 named PROCEDURE is still
                    // "ADT_A01.PROCEDURE".
                    XmlSchemaElement groupElement = CreateElement(string.Format("{0}.{1}", messageName, GetName(group.Name)), null, group.Usage, group.Max);
                    // CreateElement always sets a type name, which is xs:string when none is
                    // given. That name is cleared here because an element cannot carry both a type
                    // name and an anonymous type.
                    groupElement.SchemaTypeName = XmlQualifiedName.Empty;
                    groupElement.SchemaType = new XmlSchemaComplexType { Particle = groupContent };
                    sequence.Items.Add(groupElement);
                }
            }
        }

        /// <summary>
        /// A segment element takes the segment's name and its NAME.CONTENT type, along with the
        /// usage and maximum of the link.
        /// </summary>
        private static XmlSchemaElement CreateSegmentElement(SegmentLink segment)
        {
            string name = GetName(segment.Name);
            return CreateElement(name, name + SEGMENT_TYPE_SUFFIX, segment.Usage, segment.Max);
        }

        /// <summary>
        /// An element of the given type (a string when none), required when the usage is R, repeated up to max.
        /// </summary>
        private static XmlSchemaElement CreateElement(string name, string typeName, UsageType usage, string max)
        {
            XmlSchemaElement element = new XmlSchemaElement { Name = name };
            // A named type is given without a namespace, which matches the schema's own types
            // because the schema has no target namespace.
            element.SchemaTypeName = typeName != null ? new XmlQualifiedName(typeName) : new XmlQualifiedName(XSD_STRING, XmlSchema.Namespace);
            // Only usage R makes an element required. Every other usage gives minOccurs 0.
            element.MinOccurs = usage == UsageType.R ? 1 : 0;

            int maxOccurs;
            // "*" gives unbounded and "3" gives 3. For null, "0", a negative number or any
            // non-numeric text, maxOccurs is left at the XSD default of 1.
            if (max == "*")
            {
                element.MaxOccursString = "unbounded";
            }
            else if (int.TryParse(max, out maxOccurs) && maxOccurs > 0)
            {
                element.MaxOccurs = maxOccurs;
            }
            return element;
        }

        private static string GetDataTypeName(string dataType, HashSet<string> dataTypes)
        {
            // An empty name and a name never emitted as a data type both give null, and the caller
            // then falls back to xs:string.
            string name = string.IsNullOrEmpty(dataType) ? null : GetName(dataType);
            return name != null && dataTypes.Contains(name) ? name : null;
        }

        /// <summary>
        /// The name made a valid XML name (letters, digits, '.', '-', '_'; not starting with a digit).
        /// </summary>
        private static string GetName(string name)
        {
            // Each character outside letters, digits, '.', '-' and '_' becomes '_'. A result that
            // is empty, or that starts with a digit, '.' or '-', gets a leading '_'. For example,
            // "2.5 Type" becomes "2.5_Type" and then "_2.5_Type", and a null or empty name becomes
            // "_".
            StringBuilder result = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                result.Append(char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_' ? c : '_');
            }
            if (result.Length == 0 || !(char.IsLetter(result[0]) || result[0] == '_'))
            {
                result.Insert(0, '_');
            }
            return result.ToString();
        }

        #endregion
    }
}
