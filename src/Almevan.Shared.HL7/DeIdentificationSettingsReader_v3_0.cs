/*
 * Parses a de-identification settings element into DeIdentificationSettings. Each DataElement
 * child goes to ReadDeIdentificationField and each DataTypeElement child goes to
 * ReadDeIdentificationDataType. The two item readers copy their attributes (flags, segment, field,
 * component and sub-component positions, data type and generator format). They then add any nested
 * Variable elements, read by GeneratorReaderUtil.ReadVariable, to the item's generator. All three
 * methods share one XmlReader and advance it in step: each starts on its element and finishes past
 * its end tag, which lets the parent loop continue with the next sibling.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class DeIdentificationSettingsReader_v3_0 : IDeIdentificationSettingsReader
    {
        /// <summary>
        /// XML names compared against LocalName for elements and used as attribute keys on the
        /// start tag.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";
        public const string XML_ATTRIBUTE_FORMAT = "Format";
        public const string XML_ELEMENT_DATA_ELEMENT = "DataElement";
        public const string XML_ELEMENT_DATA_TYPE_ELEMENT = "DataTypeElement";
        public const string XML_ELEMENT_VARIABLE = "Variable";

        public DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
        {
            DeIdentificationSettings deIdentificationSettings = new DeIdentificationSettings();

            // At end of input or on a node that is not an element, nothing is consumed and an
            // unfilled settings object is returned.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Stops at the first node that is not an element after whitespace is skipped,
                    // normally the closing tag of the settings element.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DATA_ELEMENT)
                        {
                            deIdentificationSettings.Fields.Add(this.ReadDeIdentificationField(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_ELEMENT)
                        {
                            deIdentificationSettings.DataTypes.Add(this.ReadDeIdentificationDataType(reader));
                        }
                        else
                        {
                            // Unrecognised children are skipped together with their subtree, so
                            // known siblings that follow are still read.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationSettings;
        }

        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            DeIdentificationField deIdentificationField = new DeIdentificationField();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured first, since ReadStartElement moves the reader off the tag and the flag
                // can no longer be read. It decides whether there is content and an end tag to
                // consume.
                bool isEmptyElement = reader.IsEmptyElement;
                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // Positions are parsed with -1 as the fallback argument; the field provider uses
                // the same -1 value for its "-" entry. Field="5" gives 5.
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);
                deIdentificationField.Generator.Format = reader[XML_ATTRIBUTE_FORMAT];
                // Consumes the start tag. For <DataElement .../> this is the whole element, which
                // is why ReadEndElement below is guarded.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            Variable item = GeneratorReaderUtil.ReadVariable(reader);
                            deIdentificationField.Generator.Variables.Add(item);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationField;
        }

        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            DeIdentificationDataType deIdentificationDataType = new DeIdentificationDataType();
            // No element name check is made here, so a direct caller must first place the reader
            // on a DataTypeElement.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationDataType.Generator.Format = reader[XML_ATTRIBUTE_FORMAT];
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            // Each Variable is added to the generator's Variables in document
                            // order.
                            Variable item = GeneratorReaderUtil.ReadVariable(reader);
                            deIdentificationDataType.Generator.Variables.Add(item);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationDataType;
        }
    }
}
