/*
 * Reads a message-template generation configuration from XML into
 * GenerateMessageTemplateConfiguration. The root element's attributes set which segments, fields,
 * components and subcomponents to generate. Its child elements are handed to three reader methods
 * for the date-time, string and table generator settings. Every method follows the same sequence:
 * move to the element, read attributes, remember whether it is empty, read the start tag, skip
 * children it does not handle, then read the end tag. That leaves the reader just after the
 * element, so the caller's loop continues at the next sibling. An attribute that is missing or
 * cannot be parsed keeps the value the new object started with.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public class MessageTemplateConfigurationReader_v4_0 : IMessageTemplateConfigurationReader
    {
        /// <summary>
        /// Attribute and element names are matched exactly as written, including case.
        /// </summary>
        private const string XML_ATTRIBUTE_SEGMENTS_TO_GENERATE = "SegmentsToGenerate";
        private const string XML_ATTRIBUTE_FIELDS_TO_GENERATE = "FieldsToGenerate";
        private const string XML_ATTRIBUTE_COMPONENTS_TO_GENERATE = "ComponentsToGenerate";
        private const string XML_ATTRIBUTE_SUB_COMPONENTS_TO_GENERATE = "SubComponentsToGenerate";
        private const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";
        private const string XML_ATTRIBUTE_DATE_TIME_FORMAT = "DateTimeFormat";
        private const string XML_ATTRIBUTE_DATE_FORMAT = "DateFormat";
        private const string XML_ATTRIBUTE_TIME_FORMAT = "TimeFormat";
        private const string XML_ATTRIBUTE_ENCLOSE_OPTIONAL_VALUE_WITH_SQUARE_BRACKETS = "EncloseOptionalValueWithSquareBrackets";

        private const string XML_ELEMENT_DATE_TIME_GENERATOR_CONFIGURATION = "DateTimeGeneratorConfiguration";
        private const string XML_ELEMENT_STRING_GENERATOR_CONFIGURATION = "StringGeneratorConfiguration";
        private const string XML_ELEMENT_TABLE_GENERATOR_CONFIGURATION = "TableGeneratorConfiguration";


        /// <summary>
        /// If the reader is not on an element after MoveToContent, the defaults come back and
        /// nothing is consumed.
        /// </summary>
        public GenerateMessageTemplateConfiguration ReadGenerateMessageTemplateConfiguration(XmlReader reader)
        {
            GenerateMessageTemplateConfiguration result = new GenerateMessageTemplateConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because an element such as <X/> has no end tag
                // and ReadEndElement must then be skipped.
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are read while the reader is still on the start tag. The object's
                // current value is passed to EnumUtil.TryParse as its second argument.
                result.SegmentsToGenerate = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SEGMENTS_TO_GENERATE], result.SegmentsToGenerate);
                result.FieldsToGenerate = EnumUtil.TryParse(reader[XML_ATTRIBUTE_FIELDS_TO_GENERATE], result.FieldsToGenerate);
                result.ComponentsToGenerate = EnumUtil.TryParse(reader[XML_ATTRIBUTE_COMPONENTS_TO_GENERATE], result.ComponentsToGenerate);
                result.SubComponentsToGenerate = EnumUtil.TryParse(reader[XML_ATTRIBUTE_SUB_COMPONENTS_TO_GENERATE], result.SubComponentsToGenerate);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // The loop stops once MoveToContent reaches something other than an element,
                    // such as the parent's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // LocalName ignores any namespace prefix. If a known child appears more
                        // than once, the last one wins.
                        switch (reader.LocalName)
                        {
                            case XML_ELEMENT_DATE_TIME_GENERATOR_CONFIGURATION:
                                result.DateTimeGeneratorConfiguration = ReadDateTimeGeneratorConfiguration(reader);
                                break;
                            case XML_ELEMENT_STRING_GENERATOR_CONFIGURATION:
                                result.StringGeneratorConfiguration = ReadStringGeneratorConfiguration(reader);
                                break;
                            case XML_ELEMENT_TABLE_GENERATOR_CONFIGURATION:
                                result.TableGeneratorConfiguration = ReadTableGeneratorConfiguration(reader);
                                break;
                            default:
                                // Unrecognized children are skipped together with everything
                                // inside them.
                                reader.Skip();
                                break;
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }


        public DateTimeGeneratorConfiguration ReadDateTimeGeneratorConfiguration(XmlReader reader)
        {
            DateTimeGeneratorConfiguration result = new DateTimeGeneratorConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                result.GeneratorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_GENERATOR_TYPE], result.GeneratorType);
                // The three format strings are stored as written, and the XmlReader indexer
                // returns null when an attribute is absent.
                result.DateTimeFormat = reader[XML_ATTRIBUTE_DATE_TIME_FORMAT];
                result.DateFormat = reader[XML_ATTRIBUTE_DATE_FORMAT];
                result.TimeFormat = reader[XML_ATTRIBUTE_TIME_FORMAT];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // This element's children carry nothing the reader uses, so each one is
                        // skipped whole.
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }


        public StringGeneratorConfiguration ReadStringGeneratorConfiguration(XmlReader reader)
        {
            StringGeneratorConfiguration result = new StringGeneratorConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                result.GeneratorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_GENERATOR_TYPE], result.GeneratorType);
                // The bool attribute is parsed with the object's current value passed as the
                // fallback argument.
                result.EncloseOptionalValueWithSquareBrackets = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENCLOSE_OPTIONAL_VALUE_WITH_SQUARE_BRACKETS], result.EncloseOptionalValueWithSquareBrackets);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }


        public TableGeneratorConfiguration ReadTableGeneratorConfiguration(XmlReader reader)
        {
            TableGeneratorConfiguration result = new TableGeneratorConfiguration();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // Only GeneratorType is read from this element.
                result.GeneratorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_GENERATOR_TYPE], result.GeneratorType);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }
    }
}
