/*
 * Parses the comparison-configuration XML into a MessageComparisonConfiguration and also reads an
 * IgnoreWhiteSpace flag on the root element. The root reader takes its attributes, then dispatches
 * ReferenceSpecificationPath, MessageComparisonIdentification and MessageComparisonFilter
 * children. The last two call per-Field readers that fill their parents' Fields lists. Each method
 * reads attributes while still on its start tag, consumes its content and returns past its closing
 * tag, which is what lets the enclosing loops step from sibling to sibling. Unrecognised elements
 * are skipped.
 */
using System;
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    [Serializable]
    public class MessageComparisonConfigurationReader_v3_6_25 : IMessageComparisonConfigurationReader
    {
        #region XML Constants ----------------------------------------------------------------------
        /// <summary>
        /// Names are matched exactly as spelled, since XML is case-sensitive; an attribute with
        /// different casing counts as missing.
        /// </summary>
        private const string XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS                      = "IgnoreEmptyFields";
        private const string XML_ATTRIBUTE_IGNORE_WHITE_SPACE = "IgnoreWhiteSpace";
        private const string XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON                = "CaseSensitiveComparison";
        private const string XML_ATTRIBUTE_COMPARE_MESSAGE_BY                       = "CompareMessageBy";
        private const string XML_ATTRIBUTE_CONSIDER_ID_AS_NUMERIC                   = "ConsiderIdAsNumeric";
        private const string XML_ATTRIBUTE_SEGMENT                                  = "Segment";
        private const string XML_ATTRIBUTE_FIELD                                    = "Field";
        private const string XML_ATTRIBUTE_COMPONENT                                = "Component";
        private const string XML_ATTRIBUTE_SUB_COMPONENT                            = "SubComponent";
        private const string XML_ATTRIBUTE_TYPE                                     = "Type";
        private const string XML_ATTRIBUTE_ENABLED                                  = "Enabled";
        private const string XML_ATTRIBUTE_OPERATOR_TYPE                            = "OperatorType";
        private const string XML_ATTRIBUTE_OPENING_PARENTHESES                      = "OpeningParentheses";
        private const string XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE              = "HL7MessageDifferenceSide";
        private const string XML_ATTRIBUTE_ISTYPE                                   = "IsType";
        private const string XML_ATTRIBUTE_OPERATION_TYPE                           = "OperationType";
        private const string XML_ATTRIBUTE_CRITERIA                                 = "Criteria";
        private const string XML_ATTRIBUTE_CLOSING_PARENTHESES                      = "ClosingParentheses";

        private const string XML_ELEMENT_REFERENCE_SPECIFICATION_PATH               = "ReferenceSpecificationPath";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION          = "MessageComparisonIdentification";
        /// <summary>
        /// Both kinds of entry share the element name Field, so a Field element is read by
        /// whichever reader owns its parent.
        /// </summary>
        private const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD    = "Field";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_FILTER                  = "MessageComparisonFilter";
        private const string XML_ELEMENT_MESSAGE_COMPARISON_FILTER_ENTRY            = "Field";
        #endregion ----------------------------------------------------------------------

        #region IMessageComparisonConfigurationReader members ------------------------------------
        /// <summary>
        /// Returns a configuration built from the element at the reader's next content position;
        /// when no element is found there, a new configuration with its constructor defaults is
        /// returned.
        /// </summary>
        public MessageComparisonConfiguration ReadMessageComparisonConfiguration(XmlReader reader)
        {
            MessageComparisonConfiguration config = new MessageComparisonConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Sampled now because ReadStartElement moves the reader off this node; a
                // self-closing root has no end tag, so ReadEndElement must be skipped for it.
                bool emptyElement = reader.IsEmptyElement;

                // Read attributes
                config.IgnoreEmptyFields = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS], false);
                // IgnoreWhiteSpace is read with the other root flags, with false as its fallback.
                // All four attributes must be read before ReadStartElement leaves the start tag.
                config.IgnoreWhiteSpace = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IGNORE_WHITE_SPACE], false);
                config.CaseSensitiveComparison = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON], true);
                // Position is passed as the fallback for CompareMessageBy.
                config.CompareMessageBy = EnumUtil.TryParse<CompareMessageByType>(reader[XML_ATTRIBUTE_COMPARE_MESSAGE_BY], CompareMessageByType.Position);
                reader.ReadStartElement();

                if (!emptyElement)
                {
                    // Continues only while the next content node is an element. At the root's
                    // closing tag the loop stops and ReadEndElement consumes the tag. Loose text
                    // inside the root also stops the loop, and ReadEndElement then throws because
                    // the reader is not on an end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Read sub-elements
                        switch (reader.LocalName)
                        {
                            case XML_ELEMENT_REFERENCE_SPECIFICATION_PATH:
                                // Reads text-only content and advances past the closing tag;
                                // nested elements inside it cause an XmlException. If the element
                                // appears twice, the last value wins.
                                config.ReferenceSpecificationPath = reader.ReadElementString();
                                break;
                            case XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION:
                                // Each nested reader returns positioned after its own end tag, so
                                // no extra Read is needed before the next iteration; a repeated
                                // section replaces the earlier result.
                                config.MessageComparisonIdentification = ReadMessageComparisonIdentification(reader);
                                break;
                            case XML_ELEMENT_MESSAGE_COMPARISON_FILTER:
                                config.MessageComparisonFilter = ReadMessageComparisonFilter(reader);
                                break;
                            default:
                                // Discards an unrecognised element together with its whole
                                // subtree.
                                reader.Skip();
                                break;
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return config;
        }


        /// <summary>
        /// Builds the identification section from ConsiderIdAsNumeric and one entry per Field
        /// child, in document order; a self-closing element leaves Fields as constructed.
        /// </summary>
        public HL7MessageComparisonIdentification ReadMessageComparisonIdentification(XmlReader reader)
        {
            HL7MessageComparisonIdentification comparisonIdentification = new HL7MessageComparisonIdentification();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool emptyElement = reader.IsEmptyElement;

                // Read attributes
                comparisonIdentification.ConsiderIdAsNumeric = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CONSIDER_ID_AS_NUMERIC]);

                // ConsiderIdAsNumeric gets no fallback argument, unlike the other flags, so its
                // value for a missing attribute comes from that TryParseBool overload.
                reader.ReadStartElement();
                if (!emptyElement)
                {
                    // Children are matched through reader.Name, which includes any namespace
                    // prefix, so a prefixed Field is skipped, not read.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Read sub-elements
                        if (reader.Name == XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD)
                        {
                            comparisonIdentification.Fields.Add(ReadMessageComparisonIdentificationField(reader));
                        }
                        else
                            reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return comparisonIdentification;
        }


        /// <summary>
        /// Reads a single identification field from attributes only. For example, &lt;Field
        /// Segment="MSH" Field="10" Component="1"/&gt; gives Segment "MSH", Field 10, Component 1
        /// and SubComponent -1 from its fallback. With no Field attribute the fallback is 1.
        /// Segment stays null when absent.
        /// </summary>
        public HL7MessageComparisonIdentificationField ReadMessageComparisonIdentificationField(XmlReader reader)
        {
            HL7MessageComparisonIdentificationField comparisonIdentificationField = new HL7MessageComparisonIdentificationField();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool emptyElement = reader.IsEmptyElement;

                // Read attributes
                comparisonIdentificationField.Segment       = reader[XML_ATTRIBUTE_SEGMENT];
                comparisonIdentificationField.Field         = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], 1);
                comparisonIdentificationField.Component     = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                comparisonIdentificationField.SubComponent  = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);

                reader.ReadStartElement();
                // Nested content has no meaning here; it is skipped so that ReadEndElement finds
                // this element's closing tag.
                if (!emptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return comparisonIdentificationField;
        }


        /// <summary>
        /// Reads the filter section: Type, with Exclude as its fallback, then one entry per Field
        /// child, appended in document order.
        /// </summary>
        public HL7MessageComparisonFilter ReadMessageComparisonFilter(XmlReader reader)
        {
            HL7MessageComparisonFilter comparisonFilter = new HL7MessageComparisonFilter();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool emptyElement = reader.IsEmptyElement;

                // Read attributes
                comparisonFilter.Type = EnumUtil.TryParse<HL7MessageComparisonFilterType>(reader[XML_ATTRIBUTE_TYPE],
                    HL7MessageComparisonFilterType.Exclude);

                reader.ReadStartElement();
                if (!emptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Read sub-elements
                        if (reader.LocalName == XML_ELEMENT_MESSAGE_COMPARISON_FILTER_ENTRY)
                        {
                            // LocalName is used for this match, so a prefix on the Field element
                            // does not stop it from being read.
                            comparisonFilter.Fields.Add(ReadMessageComparisonFilterEntry(reader));
                        }
                        else
                            reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return comparisonFilter;
        }


        /// <summary>
        /// Reads one filter entry entirely from attributes. OpeningParentheses, Segment, Criteria
        /// and ClosingParentheses are raw strings, null when missing. The other values are parsed
        /// with the fallbacks Enabled true, And, Message1, Is and Like, and -1 for Field, Component
        /// and SubComponent. For example, &lt;Field Segment="OBX" Field="5" Criteria="abc"/&gt;
        /// yields Field 5, Component -1 and null parentheses.
        /// </summary>
        public HL7MessageComparisonFilterEntry ReadMessageComparisonFilterEntry(XmlReader reader)
        {
            HL7MessageComparisonFilterEntry comparisonFilterEntry = new HL7MessageComparisonFilterEntry();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool emptyElement = reader.IsEmptyElement;

                // Read attributes
                comparisonFilterEntry.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED], true);
                comparisonFilterEntry.OperatorType = EnumUtil.TryParse<OperatorType>(reader[XML_ATTRIBUTE_OPERATOR_TYPE], OperatorType.And);
                comparisonFilterEntry.OpeningParentheses = reader[XML_ATTRIBUTE_OPENING_PARENTHESES];
                comparisonFilterEntry.HL7MessageDifferenceSide = EnumUtil.TryParse<HL7MessageDifferenceSide>(reader[XML_ATTRIBUTE_HL7_MESSAGE_DIFFERENCE_SIDE], HL7MessageDifferenceSide.Message1);
                comparisonFilterEntry.Segment       = reader[XML_ATTRIBUTE_SEGMENT];
                comparisonFilterEntry.Field         = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                comparisonFilterEntry.Component     = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                comparisonFilterEntry.SubComponent  = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                comparisonFilterEntry.IsType        = EnumUtil.TryParse<FilterIsType>(reader[XML_ATTRIBUTE_ISTYPE], FilterIsType.Is);
                comparisonFilterEntry.OperationType = EnumUtil.TryParse<FilterOperationType>(reader[XML_ATTRIBUTE_OPERATION_TYPE], FilterOperationType.Like);
                comparisonFilterEntry.Criteria      = reader[XML_ATTRIBUTE_CRITERIA];
                comparisonFilterEntry.ClosingParentheses = reader[XML_ATTRIBUTE_CLOSING_PARENTHESES];

                reader.ReadStartElement();
                // As with identification fields, any children are consumed and ignored before the
                // closing tag is read.
                if (!emptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return comparisonFilterEntry;
        }
        #endregion --------------------------------------------------------------------------------
    }
}
