/*
 * Turns a parsed HL7 message into an XML string whose element names come from the message
 * structure and the specification's data types. ConvertToXml stores the message's delimiters and
 * the specification in instance properties, then walks the tree from the message tree service.
 * Segment groups recurse, segments write their fields, fields write their components and
 * components write their subcomponents. Every private writer reads that stored state, so each
 * ConvertToXml call overwrites what the previous call set. Leaf values are XML-escaped and have
 * their HL7 escape sequences rewritten before being written raw.
 */
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    public class ConvertHL7ToXMLService : IConvertHL7ToXMLService
    {
        private readonly IMessageTreeService _messageTreeService;

        /// <summary>
        /// Set by ConvertToXml and read by ReplaceStructuralEscapeSequences to turn \F\, \S\, \T\
        /// and \R\ back into this message's own delimiter characters.
        /// </summary>
        private string FieldDelimiter { get; set; }
        private string ComponentDelimiter { get; set; }
        private string SubComponentDelimiter { get; set; }
        private string RepeatDelimiter { get; set; }

        /// <summary>
        /// Set per call and used during the whole walk to look up segment, field and component
        /// definitions.
        /// </summary>
        private SpecificationDefinition SpecificationDefinition { get; set; }

        public ConvertHL7ToXMLService(IMessageTreeService messageTreeService) => _messageTreeService = messageTreeService;

        public string ConvertToXml(Message.Message message, SpecificationDefinition specificationDefinition)
        {
            FieldDelimiter = message.FieldDelimiter;
            ComponentDelimiter = message.ComponentDelimiter;
            SubComponentDelimiter = message.SubComponentDelimiter;
            RepeatDelimiter = message.RepeatDelimiter;
            SpecificationDefinition = specificationDefinition;

            using (var stringWriter = new StringWriter())
            {
                // With OmitXmlDeclaration the returned string starts directly at the root element,
                // even though WriteStartDocument is called.
                using (var writer = System.Xml.XmlWriter.Create(stringWriter, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartDocument();

                    WriteMessageNode(writer, message);

                    writer.WriteEndDocument();
                }

                // Read only after the writer's using block has closed, so everything the writer
                // buffered is in the StringWriter.
                return stringWriter.ToString();
            }
        }

        private void WriteMessageNode(System.Xml.XmlWriter writer, Message.Message message)
        {
            writer.WriteStartElement(GetRootElementName(message));
            // Only the top-level children are iterated here; nested groups are reached through the
            // recursion in WriteSegmentOrSegmentGroupNode.
            foreach (var node in _messageTreeService.CreateMessageTree(message, SpecificationDefinition).Children)
            {
                WriteSegmentOrSegmentGroupNode(writer, message, node);
            }
            writer.WriteEndElement();
        }

        private void WriteSegmentOrSegmentGroupNode(System.Xml.XmlWriter writer, Message.Message message, INode node)
        {
            // A node that is neither a group nor a segment writes nothing.
            if (node is SegmentGroupNode segmentGroupNode)
            {
                WriteSegmentGroupNode(writer, message, segmentGroupNode);
            }
            else if(node is SegmentNode segmentNode)
            {
                WriteSegmentNode(writer, segmentNode.Segment);
            }
        }

        private void WriteSegmentGroupNode(System.Xml.XmlWriter writer, Message.Message message, SegmentGroupNode segmentGroupNode)
        {
            // Group elements are prefixed with the root name, so root "ADT_A01" and group "PATIENT
            // VISIT" give "ADT_A01.PATIENT_VISIT".
            writer.WriteStartElement(GetSegmentGroupElementName(message, segmentGroupNode.SegmentGroupLink));
            foreach (INode node in segmentGroupNode.Children)
            {
                WriteSegmentOrSegmentGroupNode(writer, message, node);
            }
            writer.WriteEndElement();
        }

        private void WriteSegmentNode(System.Xml.XmlWriter writer, Segment segment)
        {
            writer.WriteStartElement(segment.Name);
            // May be null for a segment the specification lacks; its fields are still written,
            // using fallback names without data types.
            SegmentDefinition segmentDefinition = SpecificationDefinition.GetSegment(segment.Name);

            if (segment.ContainsField)
            {
                foreach (Field field in segment.Fields)
                {
                    // The field's Position is lowered by one before the lookup, so position 3
                    // looks up index 2.
                    FieldLink fieldLink = segmentDefinition?.GetFieldLinkByPosition(field.Position - 1);
                    FieldDefinition fieldDataType = fieldLink != null ? SpecificationDefinition.GetField(fieldLink.DataType) : null;

                    WriteFieldNode(writer, field, fieldDataType);
                }
            }
            writer.WriteEndElement();
        }

        private void WriteFieldNode(System.Xml.XmlWriter writer, Field field, FieldDefinition fieldDataType)
        {
            // Empty fields produce no element at all, not an empty one.
            if (field.IsEmpty)
            {
                return;
            }

            writer.WriteStartElement(field.Name);

            if (field.HasChildren)
            {
                for (int i = 0; i < field.Components.Count; i++)
                {
                    // With a data type "CX" the components become "CX.1", "CX.2"…; without a
                    // definition the field's own name plus the index is used.
                    string childElementName = fieldDataType != null
                        ? $"{fieldDataType.DataType}.{i + 1}"
                        : $"{field.Name}.{i + 1}";
                    // The component's data type is found by the same zero-based index and decides
                    // how its subcomponents are named.
                    FieldLink fieldLink = fieldDataType?.GetFieldLinkByPosition(i);
                    FieldDefinition componentDataType = fieldLink != null ? SpecificationDefinition.GetField(fieldLink.DataType) : null;

                    WriteComponentNode(writer, field.Components[i], childElementName, componentDataType);
                }
            }
            else
            {
                // A field with no components but a composite data type still gets its value
                // wrapped in the first component element, so the XML keeps the shape of a
                // composite field.
                if (IsCompositeDataType(fieldDataType))
                {
                    // The first component's data type decides whether a second level of wrapping
                    // is needed.
                    FieldDefinition firstComponentDataType = SpecificationDefinition.GetField(fieldDataType.FieldReferences.First().DataType);

                    if (IsCompositeDataType(firstComponentDataType))
                    {
                        // For a field type "A" whose first component has composite type "B", this
                        // writes <A.1><B.1>value</B.1></A.1>.
                        WriteFirstDataTypeSubComponentNode(writer, field.Value, fieldDataType, firstComponentDataType);
                    }
                    else
                    {
                        WriteFirstDataTypeComponentNode(writer, field.Value, fieldDataType);
                    }
                }
                else
                {
                    WriteValue(writer, field.Value);
                }
            }
            writer.WriteEndElement();
        }

        private void WriteComponentNode(System.Xml.XmlWriter writer, Component component, string componentName, FieldDefinition componentDataType)
        {
            if (component.IsEmpty)
            {
                return;
            }

            writer.WriteStartElement(componentName);

            if (component.HasChildren)
            {
                for (int i = 0; i < component.SubComponents.Count; i++)
                {
                    // A component named "X.2" with no data type gives subcomponents "X.2.1",
                    // "X.2.2"…
                    string childElementName = componentDataType != null
                        ? $"{componentDataType.DataType}.{i + 1}"
                        : $"{componentName}.{i + 1}";

                    WriteSubComponentNode(writer, component.SubComponents[i], childElementName);
                }
            }
            else
            {
                // Components get only one level of wrapping; subcomponents are never looked up by
                // data type.
                if (IsCompositeDataType(componentDataType))
                {
                    WriteFirstDataTypeComponentNode(writer, component.Value, componentDataType);
                }
                else
                {
                    WriteValue(writer, component.Value);
                }
            }
            writer.WriteEndElement();
        }

        private void WriteSubComponentNode(System.Xml.XmlWriter writer, SubComponent subComponent, string subComponentName)
        {
            // Empty subcomponents are skipped like empty fields and components.
            if (subComponent.IsEmpty)
            {
                return;
            }

            writer.WriteStartElement(subComponentName);
            WriteValue(writer, subComponent.Value);
            writer.WriteEndElement();
        }

        private void WriteFirstDataTypeComponentNode(System.Xml.XmlWriter writer, string value, FieldDefinition dataType)
        {
            writer.WriteStartElement(dataType.DataType + ".1");
            WriteValue(writer, value);
            writer.WriteEndElement();
        }

        private void WriteFirstDataTypeSubComponentNode(System.Xml.XmlWriter writer, string value, FieldDefinition fieldDataType, FieldDefinition firstComponentDataType)
        {
            writer.WriteStartElement(fieldDataType.DataType + ".1");
            writer.WriteStartElement(firstComponentDataType.DataType + ".1");
            WriteValue(writer, value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void WriteValue(System.Xml.XmlWriter writer, string value)
        {
            // XML escaping must come first: SecurityElement.Escape leaves backslashes alone, so
            // the HL7 sequences survive, and the <escape/> tags added afterwards stay markup
            // instead of being escaped.
            value = SecurityElement.Escape(value);
            value = ReplaceStructuralEscapeSequences(value);
            value = ReplaceTextFormattingEscapeSequences(value);
            // WriteRaw is needed because the text is already escaped and may hold <escape/>
            // elements; WriteString would escape it a second time.
            writer.WriteRaw(value);
        }

        private string GetRootElementName(Message.Message message)
        {
            // MessageStructure is preferred; MsgStructID is used when it is null or empty.
            // EncodeName turns either into a valid XML name.
            string messageType = message.MessageStructure;
            return System.Xml.XmlConvert.EncodeName(!string.IsNullOrEmpty(messageType) ? messageType : message.MsgStructID);
        }

        private string GetSegmentGroupElementName(Message.Message message, SegmentGroupLink segmentGroup)
        {
            // Spaces become underscores first; otherwise EncodeName would turn each space into
            // "_x0020_".
            string noWhitespaceSegmentGroupName = segmentGroup.Name.Replace(" ", "_");
            return GetRootElementName(message) + "." + System.Xml.XmlConvert.EncodeName(noWhitespaceSegmentGroupName);
        }

        private bool IsCompositeDataType(FieldDefinition dataType)
        {
            // A null definition counts as not composite, so callers without specification data
            // write plain values.
            return dataType != null && dataType.ContainsFieldReference;
        }

        private string ReplaceTextFormattingEscapeSequences(string value)
        {
            // Formatting sequences become empty escape elements that keep an optional signed
            // number, e.g. "\.in+4\" becomes <escape V=".in+4"/> and "\H\" becomes <escape
            // V="H"/>.
            value = Regex.Replace(value, @"\\(H|N|\.sp|\.br|\.fi|\.nf|\.in|\.ti|\.sk|\.ce)([+-]?[0-9]+)?\\", "<escape V=\"$1$2\"/>");
            return value;
        }

        private string ReplaceStructuralEscapeSequences(string value)
        {
            // Each delimiter is escaped on its own because it is inserted after the general
            // escape; a subcomponent delimiter "&" arrives as "&amp;".
            value = value.Replace("\\F\\", SecurityElement.Escape(FieldDelimiter));
            value = value.Replace("\\S\\", SecurityElement.Escape(ComponentDelimiter));
            value = value.Replace("\\T\\", SecurityElement.Escape(SubComponentDelimiter));
            value = value.Replace("\\R\\", SecurityElement.Escape(RepeatDelimiter));
            return value;
        }
    }
}
