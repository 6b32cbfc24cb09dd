/*
 * Holds the settings for generating a message template from a message structure: which segments,
 * fields, components and sub-components are generated, and the date-time, string and table value
 * generators. In XML it is one element with four attributes for the ElementsToGenerate levels,
 * followed by three child elements into which each generator configuration writes its own content.
 * Reading is not parsed here but delegated to MessageTemplateConfigurationReader_v4_0, whose
 * result is copied onto this instance, so the read format is set by that reader and the written
 * format by WriteXml.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    /// <summary>
    /// How a message template is generated from a message structure: the elements generated and how their values are made.
    /// </summary>
    public class GenerateMessageTemplateConfiguration : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Names of the attributes and child elements that WriteXml emits; public so other code can
        /// use the same names.
        /// </summary>
        public const string XML_ATTRIBUTE_SEGMENTS_TO_GENERATE = "SegmentsToGenerate";
        public const string XML_ATTRIBUTE_FIELDS_TO_GENERATE = "FieldsToGenerate";
        public const string XML_ATTRIBUTE_COMPONENTS_TO_GENERATE = "ComponentsToGenerate";
        public const string XML_ATTRIBUTE_SUB_COMPONENTS_TO_GENERATE = "SubComponentsToGenerate";
        public const string XML_ELEMENT_DATE_TIME_GENERATOR_CONFIGURATION = "DateTimeGeneratorConfiguration";
        public const string XML_ELEMENT_STRING_GENERATOR_CONFIGURATION = "StringGeneratorConfiguration";
        public const string XML_ELEMENT_TABLE_GENERATOR_CONFIGURATION = "TableGeneratorConfiguration";

        #endregion

        #region Constructors

        /// <summary>
        /// Every level defaults to AllMandatory and each generator configuration is created, so a
        /// new instance can be written with WriteXml without null checks.
        /// </summary>
        public GenerateMessageTemplateConfiguration()
        {
            SegmentsToGenerate = ElementsToGenerate.AllMandatory;
            FieldsToGenerate = ElementsToGenerate.AllMandatory;
            ComponentsToGenerate = ElementsToGenerate.AllMandatory;
            SubComponentsToGenerate = ElementsToGenerate.AllMandatory;
            DateTimeGeneratorConfiguration = new DateTimeGeneratorConfiguration();
            StringGeneratorConfiguration = new StringGeneratorConfiguration();
            TableGeneratorConfiguration = new TableGeneratorConfiguration();
        }

        #endregion

        #region Properties

        public ElementsToGenerate SegmentsToGenerate { get; set; }
        public ElementsToGenerate FieldsToGenerate { get; set; }
        public ElementsToGenerate ComponentsToGenerate { get; set; }
        public ElementsToGenerate SubComponentsToGenerate { get; set; }
        public DateTimeGeneratorConfiguration DateTimeGeneratorConfiguration { get; set; }
        public StringGeneratorConfiguration StringGeneratorConfiguration { get; set; }
        public TableGeneratorConfiguration TableGeneratorConfiguration { get; set; }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads into a separate instance and then copies all seven properties, because
        /// XmlSerializer calls ReadXml on an object it has already created; the generator
        /// configurations are taken over as the reader's objects, not copied.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            GenerateMessageTemplateConfiguration read = new MessageTemplateConfigurationReader_v4_0().ReadGenerateMessageTemplateConfiguration(reader);
            SegmentsToGenerate = read.SegmentsToGenerate;
            FieldsToGenerate = read.FieldsToGenerate;
            ComponentsToGenerate = read.ComponentsToGenerate;
            SubComponentsToGenerate = read.SubComponentsToGenerate;
            DateTimeGeneratorConfiguration = read.DateTimeGeneratorConfiguration;
            StringGeneratorConfiguration = read.StringGeneratorConfiguration;
            TableGeneratorConfiguration = read.TableGeneratorConfiguration;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes go first because XmlWriter cannot add attributes to an element once a
            // child element has been started; enum ToString writes the member name, such as
            // AllMandatory.
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENTS_TO_GENERATE, SegmentsToGenerate.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELDS_TO_GENERATE, FieldsToGenerate.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENTS_TO_GENERATE, ComponentsToGenerate.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENTS_TO_GENERATE, SubComponentsToGenerate.ToString());

            // Each generator configuration writes into the child element just opened, so the
            // start, WriteXml and end calls must stay in this order; the three properties must not
            // be null here.
            writer.WriteStartElement(XML_ELEMENT_DATE_TIME_GENERATOR_CONFIGURATION);
            DateTimeGeneratorConfiguration.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_STRING_GENERATOR_CONFIGURATION);
            StringGeneratorConfiguration.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_TABLE_GENERATOR_CONFIGURATION);
            TableGeneratorConfiguration.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion
    }
}
