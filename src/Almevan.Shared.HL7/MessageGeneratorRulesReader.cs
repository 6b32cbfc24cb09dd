/*
 * Reads message generator rules from XML by choosing a version-specific reader and letting it walk
 * the element tree. Only ReadMessageGeneratorRules looks at the "Version" attribute. The field and
 * data type entry points pass no reader to GetReader, so they always get the v3.6 reader. An
 * unrecognized version raises UnknownVersionReading. If no handler cancels, parsing still falls
 * back to the v3.6 layout; otherwise the static methods return null. The v3.6 reader walks the
 * root's child elements, hands FieldGenerator and DataTypeGenerator elements to its own methods,
 * and skips all others.
 */
using System;
using System.ComponentModel;
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    [Serializable]
    public class  MessageGeneratorRulesReaderUtil
    {
        /// <summary>
        /// Setting Cancel in a handler makes the static read methods return null instead of falling
        /// back to the v3.6 reader.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static MessageGeneratorRules ReadMessageGeneratorRules(XmlReader reader)
        {
            // The version comes from the reader's current node; if the reader is not yet on the
            // root element, the attribute reads as null and v3.6 is used.
            IMessageGeneratorRulesReader a_reader = GetReader(reader);
            if (a_reader != null)
                return a_reader.ReadMessageGeneratorRules(reader);
            return null;
        }


        public static FieldGenerator ReadFieldGenerator(XmlReader reader)
        {
            // No reader is passed, so the version check is bypassed and the v3.6 reader is always
            // returned.
            IMessageGeneratorRulesReader a_reader = GetReader();
            if (a_reader != null)
                return a_reader.ReadFieldGenerator(reader);
            return null;
        }


        public static DataTypeGenerator ReadDataTypeGenerator(XmlReader reader)
        {
            IMessageGeneratorRulesReader a_reader = GetReader();
            if (a_reader != null)
                return a_reader.ReadDataTypeGenerator(reader);
            return null;
        }


        protected static bool OnUnknownVersionReading()
        {
            // Cancel starts false, so with no subscribers this returns true and the fallback
            // proceeds.
            CancelEventArgs args = new CancelEventArgs();
            if (UnknownVersionReading != null)
                UnknownVersionReading(typeof(MessageGeneratorRulesReaderUtil), args);
            return !args.Cancel;
        }


        private static IMessageGeneratorRulesReader GetReader()
        {
            return GetReader(null);
        }


        private static IMessageGeneratorRulesReader GetReader(XmlReader reader)
        {
            // A missing attribute yields null, which the null case treats like "3.6".
            string version = reader != null ? reader["Version"] : string.Empty;

            switch (version)
            {
                case null:
                case "":
                case "3.6":
                    return new MessageGeneratorRulesReader_v3_6();
                default:
                    // For example, Version="4.0" raises the event and, unless canceled, is parsed
                    // as if it were 3.6.
                    if (OnUnknownVersionReading())
                        return new MessageGeneratorRulesReader_v3_6();
                    else
                        return null;
            }
        }
   }

    /// <summary>
    /// Each read method consumes exactly one element, including its end tag, so callers can loop
    /// over siblings.
    /// </summary>
    public class MessageGeneratorRulesReader_v3_6 : IMessageGeneratorRulesReader
    {
        #region XML Constants ----------------------------------------------------------------------
        private const string XML_ATTRIBUTE_ENABLED              = "Enabled";
        private const string XML_ATTRIBUTE_SEGMENT              = "Segment";
        private const string XML_ATTRIBUTE_SEGMENT_REPETITION   = "SegmentRepetition";
        private const string XML_ATTRIBUTE_FIELD                = "Field";
        private const string XML_ATTRIBUTE_FIELD_REPETITION     = "FieldRepetition";
        private const string XML_ATTRIBUTE_COMPONENT            = "Component";
        private const string XML_ATTRIBUTE_SUB_COMPONENT        = "SubComponent";
        private const string XML_ATTRIBUTE_DATA_TYPE            = "DataType";

        private const string XML_ELEMENT_FIELD_GENERATOR        = "FieldGenerator";
        private const string XML_ELEMENT_DATA_TYPE_GENERATOR    = "DataTypeGenerator";
        private const string XML_ELEMENT_GENERATOR              = "Generator";
        #endregion ----------------------------------------------------------------------
   
        #region IMessageGeneratorRulesReader members --------------------------------
        public MessageGeneratorRules ReadMessageGeneratorRules(XmlReader reader)
        {
            MessageGeneratorRules generator = new MessageGeneratorRules();
            // When there is no element left (for example at end of input), empty rules are
            // returned and nothing is consumed.
            if (reader.MoveToContent() != XmlNodeType.Element) return generator;

            // Captured before ReadStartElement moves off the element; a self-closing root has no
            // end tag, so ReadEndElement must be skipped for it.
            bool emptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!emptyElement)
            {
                // MoveToContent skips whitespace and comments. The loop stops at the parent's end
                // tag, and each branch must move past its child or the loop would never advance.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_FIELD_GENERATOR)
                    {
                        // ReadFieldGenerator consumes the whole child element, leaving the reader
                        // on the next sibling.
                        generator.Fields.Add(ReadFieldGenerator(reader));
                    }
                    else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_GENERATOR)
                    {
                        generator.DataTypes.Add(ReadDataTypeGenerator(reader));
                    }
                    else
                        reader.Skip();
                }
                reader.ReadEndElement();
            }
            return generator;
        }


        public FieldGenerator ReadFieldGenerator(XmlReader reader)
        {
            FieldGenerator generator = new FieldGenerator();
            if (reader.MoveToContent() != XmlNodeType.Element) return generator;

            bool emptyElement = reader.IsEmptyElement;

            // Attributes
            generator.Enabled       = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
            generator.Segment       = reader[XML_ATTRIBUTE_SEGMENT];
            generator.SegmentRepetition = FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_SEGMENT_REPETITION]);
            // Attributes are read before ReadStartElement leaves the element. Field falls back to
            // -1 when missing or unparsable, while the other positions become null.
            generator.Field         = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
            generator.FieldRepetition = FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
            generator.Component     = FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_COMPONENT]);
            generator.SubComponent  = FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_SUB_COMPONENT]);

            reader.ReadStartElement();
            if (!emptyElement)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_GENERATOR)
                    {
                        // The loop relies on ReadXml moving past the Generator element; repeated
                        // Generator elements are all read into the same object.
                        generator.Generator.ReadXml(reader);
                    }
                    else
                        reader.Skip();
                }
                // Consumes this element's end tag so the caller's loop sees the next sibling.
                reader.ReadEndElement();
            }
            return generator;
        }


        public DataTypeGenerator ReadDataTypeGenerator(XmlReader reader)
        {
            DataTypeGenerator generator = new DataTypeGenerator();
            if (reader.MoveToContent() != XmlNodeType.Element) return generator;

            bool emptyElement = reader.IsEmptyElement;

            // Attributes
            generator.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
            // Kept as the raw attribute string, null when absent.
            generator.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
            generator.Component = FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_COMPONENT]);

            reader.ReadStartElement();
            if (!emptyElement)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == XML_ELEMENT_GENERATOR)
                    {
                        generator.Generator.ReadXml(reader);
                    }
                    else
                        reader.Skip();
                }
                reader.ReadEndElement();
            }
            return generator;
        }
        #endregion ----------------------------------------------------------------------
    }
}
