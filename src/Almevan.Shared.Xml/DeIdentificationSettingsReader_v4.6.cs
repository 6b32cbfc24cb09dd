/*
 * Parses a de-identification settings element from an XmlReader into a DeIdentificationSettings
 * object. Each DeIdentificationField or DeIdentificationDataType child is read by its own method
 * and appended to the matching list, and other children are skipped. The child readers take their
 * attributes from the start tag and pass any Generator element to GeneratorReaderUtil. They leave
 * the reader after their own end tag, which lets the parent loop move on to the next sibling.
 */
using System;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationSettingsReader_v4_6 : IDeIdentificationSettingsReader {
        #region "Config"

        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_X_PATH = "XPath";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
        public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";
        public const string XML_ELEMENT_GENERATOR = "Generator";

        #endregion

        #region "Methods"

        public DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader) {
            DeIdentificationSettings settings = new DeIdentificationSettings();

            // If the current node is still not an element after skipping whitespace and comments,
            // nothing is consumed and an empty settings object comes back.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Must be read before ReadStartElement: a self-closing root has no end tag, so
                // ReadEndElement is only called when the element had content.
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    // Each pass relies on the called reader or Skip advancing past one whole
                    // child; the loop ends on the closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_FIELD) {
                            DeIdentificationField deIdentificationField = ReadDeIdentificationField(reader);
                            settings.Fields.Add(deIdentificationField);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE) {
                            DeIdentificationDataType deIdentificationDataType = ReadDeIdentificationDataType(reader);
                            settings.DataTypes.Add(deIdentificationDataType);
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    // Consumes the root's end tag, so the caller resumes after the whole settings
                    // element.
                    reader.ReadEndElement();
                }
            }

            return settings;
        }

        public DeIdentificationField ReadDeIdentificationField(XmlReader reader) {
            DeIdentificationField field = new DeIdentificationField();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmptyElement = reader.IsEmptyElement;

                field.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                // Surrounding whitespace is trimmed, e.g. " Patient " becomes "Patient". The
                // null-conditional keeps a missing Name attribute as null instead of throwing.
                field.Name = reader[XML_ATTRIBUTE_NAME]?.Trim();
                // XPath is stored exactly as written, without trimming.
                field.XPath = reader[XML_ATTRIBUTE_X_PATH];
                field.IsId = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_ID]);

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR) {
                            // A later Generator element replaces an earlier one.
                            field.Generator = GeneratorReaderUtil.ReadGenerator(reader);
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return field;
        }

        /// <summary>
        /// Reads Enabled, DataType and XPath from the start tag, then takes a Generator child. If
        /// the reader is not on an element, a default object is returned without consuming
        /// anything.
        /// </summary>
        public DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader) {
            DeIdentificationDataType dataType = new DeIdentificationDataType();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmptyElement = reader.IsEmptyElement;

                dataType.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                dataType.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                dataType.XPath = reader[XML_ATTRIBUTE_X_PATH];

                reader.ReadStartElement();

                if (!isEmptyElement) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_GENERATOR) {
                            dataType.Generator = GeneratorReaderUtil.ReadGenerator(reader);
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return dataType;
        }

        #endregion
    }
}
