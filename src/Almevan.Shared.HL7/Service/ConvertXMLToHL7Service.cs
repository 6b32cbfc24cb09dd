/*
 * Turns an HL7 v2 message written as XML back into delimited text. ConvertToHL7 parses the XML and
 * reads the field separator and the four encoding characters from the first root child, which it
 * treats as MSH. It then converts each root child in turn: groups recurse until they reach
 * segments, segments emit numbered fields, fields emit components and components emit
 * subcomponents. The delimiters are read once and passed down every call, both to join the pieces
 * and to escape delimiter characters found in text. Segments are joined with carriage returns, and
 * one more is added after the last segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// Holds the four single-character delimiters from MSH.2, in their fixed order.
    /// </summary>
    internal class EncodingCharacters
    {
        public string ComponentSeparator { get; set; }
        public string RepetitionSeparator { get; set; }
        public string EscapeCharacter { get; set; }
        public string SubComponentSeparator { get; set; }
    }

    public class ConvertXMLToHL7Service : IConvertXMLToHL7Service
    {
        private readonly string MSH_SEGMENT_ID = "MSH";

        private readonly string FIELD_SEPARATOR_FIELD_ID = "MSH.1";
        private readonly string ENCODING_CHARACTERS_FIELD_ID = "MSH.2";

        private readonly string SEGMENT_TERMINATOR = "\r";
        private readonly string DEFAULT_FIELD_SEPARATOR_VALUE = "|";
        private readonly string DEFAULT_ENCODING_CHARACTER_VALUES = "^~\\&";
        private readonly string ESCAPE_SEQUENCE_XML_ELEMENT_NAME = "escape";
        private readonly string ESCAPE_SEQUENCE_VALUE_ATTRIBUTE = "V";
        /// <summary>
        /// These templates are written with backslashes, and ReplaceStructuralEscapeSequences swaps
        /// the backslashes for the message's own escape character before inserting them.
        /// </summary>
        private readonly string HL7_ESCAPED_FIELD_SEPARATOR = @"\F\";
        private readonly string HL7_ESCAPED_COMPONENT_SEPARATOR = @"\S\";
        private readonly string HL7_ESCAPED_REPETITION_SEPARATOR = @"\R\";
        private readonly string HL7_ESCAPED_SUB_COMPONENT_SEPARATOR = @"\T\";

        public string ConvertToHL7(string message)
        {
            // The delimiters are read before any segment is converted, because every later join
            // and escape depends on them.
            var xml = XDocument.Parse(message);
            var mshSegment = xml.Root.Elements().First();

            string fieldSeparator = GetFieldSeparator(mshSegment);
            EncodingCharacters encodingCharacters = GetEncodingCharacters(mshSegment);

            IEnumerable<string> segmentsOrGroups = xml.Root.Elements().Select(segmentOrGroup => 
                ConvertSegmentOrGroupToHL7(segmentOrGroup, xml.Root.Name.LocalName, fieldSeparator, encodingCharacters));
            // A terminator also follows the last segment, so a message holding MSH and PID yields
            // "MSH...\rPID...\r".
            return string.Join(SEGMENT_TERMINATOR, segmentsOrGroups) + SEGMENT_TERMINATOR;
        }

        private string ConvertSegmentOrGroupToHL7(XElement segmentOrGroup, string messageStructId, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            // Groups are recognised by a name prefix, not by their contents. Their segments are
            // flattened into the same terminator-joined run with no trailing terminator, because
            // the caller adds the separators between entries.
            if (IsGroup(segmentOrGroup, messageStructId))
            {
                IEnumerable<string> segmentsOrSubGroups = segmentOrGroup.Elements().Select(segmentOrSubGroup =>
                    ConvertSegmentOrGroupToHL7(segmentOrSubGroup, messageStructId, fieldSeparator, encodingCharacters));
                return string.Join(SEGMENT_TERMINATOR, segmentsOrSubGroups);
            }
            return ConvertSegmentToHL7(segmentOrGroup, fieldSeparator, encodingCharacters);
        }

        private string ConvertSegmentToHL7(XElement segment, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            string segmentName = segment.Name.LocalName;
            List<XElement> children = segment.Elements().ToList();

            List<string> fieldsAndDelimiters = new List<string>();
            bool isMshSegment = segmentName.Equals(MSH_SEGMENT_ID);
            // MSH-1 is the field separator itself, which already follows the segment name, so
            // numbering for MSH starts at field 2.
            int startingFieldIndex = isMshSegment ? 2 : 1;
            // The highest field number comes from the last child's name, so children must be in
            // ascending order; a last child named PID.5 gives 5. A segment with no children gives
            // 0, so the loop does not run and the output is just "PID|".
            int maxposition = GetElementIndex(children.LastOrDefault(), segmentName);

            for (int i = startingFieldIndex; i <= maxposition; i++)
            {
                if (isMshSegment && i == 2)
                {
                    // MSH-2 is rebuilt from the parsed delimiters instead of being read as data,
                    // so its characters are not escaped as text.
                    fieldsAndDelimiters.Add(GetEncodingCharactersValue(encodingCharacters));
                    continue;
                }

                // Elements sharing one field name are repetitions and are joined by the repetition
                // separator. Missing numbers become empty fields, so PID.1 "a" and PID.3 "c" give
                // "PID|a||c".
                List<XElement> repeatedFields = segment.Elements($"{segmentName}.{i}").ToList();
                if (repeatedFields.Any())
                {
                    IEnumerable<string> fieldRepeats = repeatedFields.Select(field => ConvertFieldToHL7(field, fieldSeparator, encodingCharacters));
                    fieldsAndDelimiters.Add(string.Join(encodingCharacters.RepetitionSeparator, fieldRepeats));
                }
                else
                {
                    fieldsAndDelimiters.Add(string.Empty);
                }
            }

            string encodedSegmentValue = string.Join(fieldSeparator, fieldsAndDelimiters);
            return segmentName + fieldSeparator + encodedSegmentValue;
        }

        private string ConvertFieldToHL7(XElement field, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            List<XElement> children = field.Elements().ToList();
            // A field with no child elements, or with escape elements among its children, is
            // treated as one value rather than as components.
            if (IsPrimitive(children))
            {
                return GetElementValue(field, fieldSeparator, encodingCharacters);
            }

            // The data type prefix is taken from the first child's name ("XPN.1" gives "XPN"), and
            // each component number up to the last child's is looked up with it.
            string dataTypeName = GetDataTypeOrElementNameFromChild(children.First());
            var components = new List<string>();
            for (int i = 1, maxposition = GetElementIndex(children.Last(), dataTypeName); i <= maxposition; i++)
            {
                var component = field.Element($"{dataTypeName}.{i}");
                var encodedComponent = ConvertComponentToHL7(component, fieldSeparator, encodingCharacters);
                components.Add(string.Join(encodingCharacters.RepetitionSeparator, encodedComponent));
            }

            // For example, XPN.1 "Smith" and XPN.3 "John" give "Smith^^John".
            return string.Join(encodingCharacters.ComponentSeparator, components);
        }

        private string ConvertComponentToHL7(XElement component, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            // A missing component number yields an empty slot, so later components keep their
            // positions.
            if (component == null)
            {
                return string.Empty;
            }

            List<XElement> children = component.Elements().ToList();
            if (IsPrimitive(children))
            {
                return GetElementValue(component, fieldSeparator, encodingCharacters);
            }

            string dataTypeName = GetDataTypeOrElementNameFromChild(children.First());
            var subComponents = new List<string>();
            // Subcomponents are always read as plain values, so this method does not descend past
            // this level.
            for (int i = 1, maxposition = GetElementIndex(children.Last(), dataTypeName); i <= maxposition; i++)
            {
                var subComponent = component.Element($"{dataTypeName}.{i}");
                var encodedSubComponent = GetElementValue(subComponent, fieldSeparator, encodingCharacters);
                subComponents.Add(encodedSubComponent);
            }

            return string.Join(encodingCharacters.SubComponentSeparator, subComponents);
        }

        private string GetFieldSeparator(XElement mshSegment)
        {
            var element = mshSegment.Element(FIELD_SEPARATOR_FIELD_ID);
            // When MSH.1 is present, its text is used as it stands, with no length check.
            return element != null ? element.Value : DEFAULT_FIELD_SEPARATOR_VALUE;
        }

        private EncodingCharacters GetEncodingCharacters(XElement mshSegment)
        {
            var element = mshSegment.Element(ENCODING_CHARACTERS_FIELD_ID);
            string encodingCharacters = element != null ? element.Value : DEFAULT_ENCODING_CHARACTER_VALUES;

            // MSH.2 must be exactly four characters, read as component, repetition, escape and
            // subcomponent; the default "^~\&" splits into ^, ~, \ and &. A three-character value
            // throws here before any segment is converted.
            if (encodingCharacters.Length != 4)
            {
                throw new Exception("Incomplete or improperly formatted MSH.2 Field");
            }

            return new EncodingCharacters
            {
                ComponentSeparator = encodingCharacters[0].ToString(),
                RepetitionSeparator = encodingCharacters[1].ToString(),
                EscapeCharacter = encodingCharacters[2].ToString(),
                SubComponentSeparator = encodingCharacters[3].ToString()
            };
        }

        private int GetElementIndex(XElement element, string dataTypeName)
        {
            if (element == null)
            {
                return 0;
            }
            // Removes the prefix and its dot and parses the rest, so "CX.10" with "CX" gives 10. A
            // remainder that is not a number makes Int32.Parse throw.
            return Int32.Parse(element.Name.LocalName.Remove(0, dataTypeName.Length + 1));
        }

        private string GetEncodingCharactersValue(EncodingCharacters encodingCharacters)
        {
            return encodingCharacters.ComponentSeparator + encodingCharacters.RepetitionSeparator + encodingCharacters.EscapeCharacter + encodingCharacters.SubComponentSeparator;
        }

        private bool IsPrimitive(IEnumerable<XElement> children)
        {
            // Any escape child marks the element as text with inline escapes rather than as a
            // container of components.
            return !children.Any() || children.Any(subComponent => subComponent.Name.LocalName.Equals(ESCAPE_SEQUENCE_XML_ELEMENT_NAME));
        }
        
        private string GetDataTypeOrElementNameFromChild(XElement child)
        {
            string childElementName = child.Name.LocalName;
            // Cuts at the last dot, so a name with several dots keeps everything before the final
            // number.
            return childElementName.Substring(0, childElementName.LastIndexOf(".", StringComparison.Ordinal));
        }

        private string GetElementValue(XElement element, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            if (element == null)
            {
                return string.Empty;
            }

            // Text nodes and escape elements are processed in document order, so each escape
            // sequence lands where it stood in the text. Comments and other node kinds are
            // skipped.
            if (element.Element(ESCAPE_SEQUENCE_XML_ELEMENT_NAME) != null)
            {
                var encodedValue = element
                    .Nodes()
                    .Where(node => node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.Element)
                    .Select(node => node.NodeType == XmlNodeType.Element
                        ? GetEscapedElementAttributeValue((XElement)node, encodingCharacters)
                        : GetTextValue((XText)node, fieldSeparator, encodingCharacters));
                return string.Concat(encodedValue);
            }

            // Value joins all descendant text before the delimiter characters in it are escaped.
            return ReplaceStructuralEscapeSequences(element.Value, fieldSeparator, encodingCharacters);
        }

        private string GetEscapedElementAttributeValue(XElement escapedElement, EncodingCharacters encodingCharacters)
        {
            var sequenceAttribute = escapedElement.Attribute(ESCAPE_SEQUENCE_VALUE_ATTRIBUTE);
            // An escape element with no V attribute contributes nothing to the output.
            if (sequenceAttribute == null || !escapedElement.Name.LocalName.Equals(ESCAPE_SEQUENCE_XML_ELEMENT_NAME))
            {
                return string.Empty;
            }
            // For example, V="H" with escape character "\" produces "\H\".
            return encodingCharacters.EscapeCharacter + sequenceAttribute.Value + encodingCharacters.EscapeCharacter;
        }

        private string GetTextValue(XText text, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            return ReplaceStructuralEscapeSequences(text.Value, fieldSeparator, encodingCharacters);
        }

        private bool IsGroup(XElement segmentOrGroup, string messageStructId)
        {
            // A group's name begins with the root element's name, for example ADT_A01.PROCEDURE
            // under ADT_A01.
            return segmentOrGroup.Name.LocalName.StartsWith(messageStructId);
        }

        /// <summary>
        /// Each delimiter found in the value is replaced by its escape sequence, so "a|b^c" with
        /// the default delimiters becomes "a\F\b\S\c".
        /// </summary>
        private string ReplaceStructuralEscapeSequences(string value, string fieldSeparator, EncodingCharacters encodingCharacters)
        {
            string escape = encodingCharacters.EscapeCharacter;
            value = value.Replace(fieldSeparator, HL7_ESCAPED_FIELD_SEPARATOR.Replace(@"\", escape));
            value = value.Replace(encodingCharacters.ComponentSeparator, HL7_ESCAPED_COMPONENT_SEPARATOR.Replace(@"\", escape));
            value = value.Replace(encodingCharacters.RepetitionSeparator, HL7_ESCAPED_REPETITION_SEPARATOR.Replace(@"\", escape));
            value = value.Replace(encodingCharacters.SubComponentSeparator, HL7_ESCAPED_SUB_COMPONENT_SEPARATOR.Replace(@"\", escape));
            return value;
        }
    }
}
