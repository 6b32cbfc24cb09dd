/*
 * Reads de-identification settings from XML into a DeIdentificationSettings object, with one
 * reader class each for the 4.6, 3.5 and 3.1 formats. All three walk the document the same way.
 * ReadDeIdentificationSettings consumes the root element and passes each field or data-type child
 * to ReadDeIdentificationField or ReadDeIdentificationDataType. Those methods read their
 * attributes, hand any Generator child to the generator's own ReadXml, and leave the reader just
 * past their element. The formats differ only in two ways: 4.6 also reads a trimmed Name attribute
 * on fields, and 3.1 calls the child elements DataElement and DataTypeElement. Unknown elements
 * are skipped at every level.
 */
using System;
using System.Linq;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    #region DeIdentificationSettingsReader_v4_6

    /// <summary>
    /// Reader for the 4.6 format, the only one of the three that reads the Name attribute.
    /// </summary>
    public class DeIdentificationSettingsReader_v4_6 : IDeIdentificationSettingsReader
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
        public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";
        public const string XML_ELEMENT_GENERATOR = "Generator";

        /// <summary>
        /// If the first content node is not an element, an empty settings object is returned and
        /// the reader is not moved further. Children are appended in document order, so duplicate
        /// entries are all kept.
        /// </summary>
        public DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
        {
            var deIdentificationSettings = new DeIdentificationSettings();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because once the start tag is consumed the
                // flag describes the next node. A self-closing element has no end tag, so
                // ReadEndElement must be skipped for it.
                var wasEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    // MoveToContent skips whitespace, comments and processing instructions, so the
                    // loop normally ends at the parent's end tag. A text node among the children
                    // also ends it, and ReadEndElement then throws.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_FIELD)
                        {
                            deIdentificationSettings.Fields.Add(ReadDeIdentificationField(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE)
                        {
                            deIdentificationSettings.DataTypes.Add(ReadDeIdentificationDataType(reader));
                        }
                        else
                        {
                            // Skip moves past the whole unknown element, children included, so the
                            // loop always advances.
                            reader.Skip();
                        }
                    }

                    // Consumes the settings end tag, leaving the reader on whatever follows it.
                    reader.ReadEndElement();
                }
            }

            return deIdentificationSettings;
        }

        /// <summary>
        /// Does not check the element's name; the caller decides which elements reach it.
        /// Attributes must be read while the reader is still on the start tag, because
        /// ReadStartElement moves it off the element.
        /// </summary>
        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            var deIdentificationField = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                // The XmlReader indexer returns null for a missing attribute, so the
                // null-conditional leaves Name null instead of throwing. Only Name is trimmed;
                // Segment is stored as written.
                deIdentificationField.Name = reader[XML_ATTRIBUTE_NAME]?.Trim();
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                // -1 is passed as the fallback value for all three position attributes.
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // The generator reads its own element, and this loop relies on ReadXml
                            // leaving the reader past it. Several Generator children are all read
                            // into the same Generator object.
                            deIdentificationField.Generator.ReadXml(reader);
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

        /// <summary>
        /// Follows the same pattern as ReadDeIdentificationField for a data-type entry. Only
        /// Enabled, DataType and Component are read, with -1 passed as the fallback for Component.
        /// </summary>
        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            var deIdentificationDataType = new DeIdentificationDataType();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            deIdentificationDataType.Generator.ReadXml(reader);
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

    #endregion

    #region DeIdentificationSettingsReader_v3_5

    /// <summary>
    /// Uses the same element names and layout as the 4.6 reader, but fields carry no Name
    /// attribute, so Name is left unset.
    /// </summary>
    public class DeIdentificationSettingsReader_v3_5 : IDeIdentificationSettingsReader
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
        public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";
        public const string XML_ELEMENT_GENERATOR = "Generator";

        /// <summary>
        /// Walks the root and dispatches children exactly as the 4.6 reader does.
        /// </summary>
        public DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
        {
            var deIdentificationSettings = new DeIdentificationSettings();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_FIELD)
                        {
                            deIdentificationSettings.Fields.Add(ReadDeIdentificationField(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE)
                        {
                            deIdentificationSettings.DataTypes.Add(ReadDeIdentificationDataType(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationSettings;
        }

        /// <summary>
        /// Matches the 4.6 field reader except that Name is not read.
        /// </summary>
        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            var deIdentificationField = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            // Generator children are handled as in the 4.6 format, all going into
                            // the one Generator object.
                            deIdentificationField.Generator.ReadXml(reader);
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

        /// <summary>
        /// Matches the 4.6 data-type reader attribute for attribute.
        /// </summary>
        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            var deIdentificationDataType = new DeIdentificationDataType();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            deIdentificationDataType.Generator.ReadXml(reader);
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

    #endregion

    #region DeIdentificationSettingsReader_v3_1

    /// <summary>
    /// Reader for the 3.1 format, where fields and data types appear as DataElement and
    /// DataTypeElement. The attributes read from them match the 3.5 reader.
    /// </summary>
    public class DeIdentificationSettingsReader_v3_1 : IDeIdentificationSettingsReader
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_DATA_ELEMENT = "DataElement";
        public const string XML_ELEMENT_DATA_TYPE_ELEMENT = "DataTypeElement";
        public const string XML_ELEMENT_GENERATOR = "Generator";

        public DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
        {
            var deIdentificationSettings = new DeIdentificationSettings();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only these element names are recognized. A DeIdentificationField element
                        // in a 3.1 file is skipped like any other unknown element.
                        if (reader.LocalName == XML_ELEMENT_DATA_ELEMENT)
                        {
                            deIdentificationSettings.Fields.Add(ReadDeIdentificationField(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_ELEMENT)
                        {
                            deIdentificationSettings.DataTypes.Add(ReadDeIdentificationDataType(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return deIdentificationSettings;
        }

        /// <summary>
        /// Reads a DataElement with the same attributes as the 3.5 field reader.
        /// </summary>
        public DeIdentificationField ReadDeIdentificationField(XmlReader reader)
        {
            var deIdentificationField = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationField.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationField.Segment = reader[XML_ATTRIBUTE_SEGMENT];
                deIdentificationField.Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                deIdentificationField.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                deIdentificationField.SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
                deIdentificationField.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            deIdentificationField.Generator.ReadXml(reader);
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

        /// <summary>
        /// Reads a DataTypeElement with the same attributes as the later formats.
        /// </summary>
        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
        {
            var deIdentificationDataType = new DeIdentificationDataType();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                deIdentificationDataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                deIdentificationDataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                deIdentificationDataType.Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR)
                        {
                            deIdentificationDataType.Generator.ReadXml(reader);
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

    #endregion
}
